/*
 * Lists the cut modules owned by the signed-in user and renders each one as a thumbnail entry that
 * links to ModuleShow.aspx. Page_Load requires a login and then loads the list. GetDiv is called
 * per module from the markup.
 */
using System;
using System.Collections;
using System.Linq;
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
using System.Collections.Generic;
using System.Text;
using ZoomLa.Common;

public partial class User_UserZone_Cut_ModulePut : System.Web.UI.Page
{
    public IList<M_CutModule> Mcme;
    public M_CutModule mcm;
    public int showCount = 16;
    public B_CutModule bcm = new B_CutModule();
    protected void Page_Load(object sender, EventArgs e)
    {
        B_User buser = new B_User();
        buser.CheckIsLogin();
        var model = buser.GetLogin();
        // A null result is replaced with an empty list, so the markup can enumerate Mcme without a
        // null check.
        Mcme = bcm.SelectAllByUiD(model.UserID);
        if (Mcme == null)
        {
            Mcme = new List<M_CutModule>();
        }
    }
    public string GetDiv(M_CutModule mcm)
    {
        StringBuilder str = new StringBuilder();
        // Both links pass Comid as ComID and open in a new window, and the 75x75 image uses the
        // pic75 box.
        str.Append("\t<dl> <dt class='pic pic75'> <a class=corner href='ModuleShow.aspx?ComID=");
        str.Append(mcm.Comid);
        str.Append("' target=_blank><img alt='");
        // The title is HTML-encoded for alt text and link text, and the image path is
        // attribute-encoded because it sits inside a quoted src.
        str.Append(HttpUtility.HtmlEncode(mcm.Comtitle));
        str.Append("' src='");
        str.Append(HttpUtility.HtmlAttributeEncode(mcm.ComImg));
        str.Append("' width='75' height='75'></a></dt><dd><a href='ModuleShow.aspx?ComID=");
        str.Append(mcm.Comid);
        str.Append("' target=_blank>");
        str.Append(HttpUtility.HtmlEncode(mcm.Comtitle));
        str.Append("</a></dd><dd class='share'></dd></dl>");
        return str.ToString();
    }
}
