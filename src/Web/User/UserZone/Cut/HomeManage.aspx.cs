/*
 * Handles a request that creates an ordinary (type 0) tab for the logged-in user. When act is
 * present and title is non-empty, the HTML-encoded title is stored. The new id is written to the
 * response and also left in Session addPageSign, which Home.aspx reads on its next load to
 * redirect once to that tab.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Model.Component;
using ZoomLa.BLL;
using ZoomLa.BLL.Component;
using System.Text;
using ZoomLa.Model;
using ZoomLa.BLL.Helper;
using ZoomLa.Common;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;

public partial class User_UserZone_Cut_HomeManage : System.Web.UI.Page
{
    B_User buser = new B_User();
    protected void Page_Load(object sender, EventArgs e)
    {
        
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");
        M_UserInfo mu = buser.GetLogin();
        // Any act value triggers the add; only the title is checked for content.
        if (Request.QueryString["act"] != null)
        {
            int addresh = -1;
            if (Request.QueryString["title"] != null && Request.QueryString["title"].Length > 0)
            {
                string title = Server.HtmlEncode(Request.QueryString["title"]);
                M_PageSign ms = new M_PageSign();
                ms.PageSign = title;
                ms.Uid = mu.UserID;
                ms.PageType = 0;
                B_PageSign bp = new B_PageSign();
                addresh = bp.AddPsignID(ms);
                if (addresh > -1)
                {
                    Session["addPageSign"] = addresh;
                    Response.Write(addresh);
                }
            }
        }

    }
   
    }
