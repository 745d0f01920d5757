/*
 * Code-behind whose Page_Load does nothing, so the page runs no server-side logic of its own when
 * it loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL.Component;
using ZoomLa.Model.Component;
using ZoomLa.BLL;
using ZoomLa.Model;
using ZoomLa.Common;
using ZoomLa.Model.User;

public partial class User_UserZone_Cut_ModuleTerrace : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
