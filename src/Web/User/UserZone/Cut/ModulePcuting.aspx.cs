/*
 * Takes the page address to cut from the "url" query value and falls back to a default address
 * when it is absent, exposing it as a public field for the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZoomLa.Model;
using ZoomLa.Model.Component;
using ZoomLa.BLL.Component;
using ZoomLa.BLL;

public partial class User_UserZone_Cut_ModulePcuting : System.Web.UI.Page
{
    B_User buser = new B_User();
    public string url = "";
    public int pageId = 1;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["url"] != null)
        {
            url = Request.QueryString["url"];
        }
        else
        {
            url = "http://www.cutportal.example/";
        }
    }
}
