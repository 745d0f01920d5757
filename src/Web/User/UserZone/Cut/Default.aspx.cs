/*
 * Displays the page regions saved in the session under "UserCut", each as a cropped window onto
 * another web page, unless a "UserState" cookie sends the browser to Home.aspx first. Page_Load
 * reads menuid and then fills Cuts, and the markup helpers read menuid, so they depend on
 * Page_Load having run. getWidth and getClass choose class names from menuid. getClassName, getsh
 * and getCutDiv turn a cut's visibility flag, size and offsets into CSS classes and HTML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZoomLa.Model;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;
using ZoomLa.BLL;
using ZoomLa.Common;
using System.Text;

public partial class User_UserZone_Pcut : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    public IList<M_Cut> Cuts;
    public int showCount = 5;
    public M_Cut cut;
    public string htmlText = "";
    public int menuid;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["menuid"] != null)
        {
            // Convert.ToInt32 throws on a non-numeric menuid; a missing value falls through to 0.
            menuid = Convert.ToInt32(Request.QueryString["menuid"]);
        }
        else
        {
            menuid = 0;
        }
        if (System.Web.HttpContext.Current.Request.Cookies["UserState"] != null)
        {
            // The redirect is done by script in the response body, and the early return leaves
            // Cuts null for this request.
            Response.Write("<script>window.location.href='Home.aspx'</script>");
            return;
        }
        Cuts = GetHttpContext();
    }
    public List<M_Cut> GetHttpContext()
    {
        List<M_Cut> cuts = new List<M_Cut>();
        if (Session["UserCut"] != null)
        {
            // If the session holds an object that is not a List<M_Cut>, the "as" cast yields null,
            // so callers can get null rather than an empty list.
            cuts = Session["UserCut"] as List<M_Cut>;
        }
        return cuts;
    }

    public string[] getWidth()
    {
        string[] b = new string[3];
        // menuid 0 selects the "home0/1/2" set; any other value, even a negative one, selects
        // "home00/01/02".
        if (menuid == 0)
        {
            b[0] = "home0"; b[1] = "home1"; b[2] = "home2";
        }
        else
        {
            b[0] = "home00"; b[1] = "home01"; b[2] = "home02";
        }
        return b;
    }

    public string[] getClass()
    {
        string[] b = new string[4];
        if (menuid == 0)
        {
            b[0] = "dss"; b[1] = "dtt"; b[2] = "dyd"; b[3] = "dclo";
        }
        else
        {
            b[0] = "ss"; b[1] = "tt"; b[2] = "yd"; b[3] = "clo";
        }
        return b;
    }

    #region 获取显示的效果

    public string getClassName(M_Cut cut)
    {
        string divSrt = "aPic bgImg4";
        // Only IsVisble equal to 0 counts as hidden here, so any other value keeps the image
        // classes.
        if (cut.IsVisble == 0)
        {
            divSrt = "divCutdno";
        }
        return divSrt;
    }
    public string[] getsh(int i)
    {
        string[] show = new string[2];
        if (cut.IsVisble > 0)
        {
            show[0] = "收起内容";
            show[1] = "aPic bgImg4";
        }
        else
        {
            show[0] = "展开内容";
            show[1] = "aPic bgImg5";
        }
        return show;
    }
    public string getCutDiv(int i, M_Cut cut)
    {
        StringBuilder str = new StringBuilder();
        str.Append(" <div id='divUrl");
        str.Append(i);
        // Cuts wider than 570px get the "divUrl" class and narrower ones get "divUrlno".
        if (cut.PositionWidth > 570)
        {
            str.Append("' class='divUrl' style=' ");
        }
        else
        {
            str.Append("' class='divUrlno' style='");
        }
        if (cut.IsVisble > 0)
        {
            str.Append("display:block;");
        }
        else
        {
            str.Append("display:none;");
        }
        str.Append("height:");
        str.Append(cut.PositionHeight);
        str.Append("px;'>");
        str.Append("<div  id='cuthidden");
        str.Append(i);
        str.Append("' style='");
        str.Append("width:");
        str.Append(cut.PositionWidth);
        str.Append("px;");
        str.Append("height:");
        str.Append(cut.PositionHeight);
        // The inner div is sized to the cut and hides overflow, so it works as the viewing window
        // onto the iframe.
        str.Append("px;overflow:hidden;margin: auto;'>");
        str.Append("<iframe id='iframecut");
        str.Append(i);
        str.Append("'  frameborder='0' scrolling='no' src='");
        str.Append(function.UrlAttribute(cut.Url));
        // The iframe is a fixed 1024x1500 and is shifted by negative margins so the cut's corner
        // lands at the window's top-left, e.g. PositionLeft 100, PositionTop 200, width 300,
        // height 150 shows page area x 100–400, y 200–350.
        str.Append("'  style='width:1024px;height:1500px;margin-top: ");
        str.Append(-cut.PositionTop);
        str.Append("px;");
        str.Append("margin-left:");
        str.Append(-cut.PositionLeft);
        str.Append("px;");
        str.Append("'></iframe>");
        str.Append("</div>");
        str.Append(" </div>");
        return str.ToString();
    }
    #endregion

    protected void addbt_Click(object sender, EventArgs e)
    {

    }
}
