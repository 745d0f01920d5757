/*
 * Passes a selected screen region back to the window that opened this page. Page_Load reads top,
 * left, width, height and url from the query string. It writes a script calling
 * window.opener.gethtml with one comma-joined string in the order height, width, url, top, left.
 * The url is URL-decoded, then JavaScript-string-encoded.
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
using ZoomLa.Model;
using ZoomLa.BLL.Helper;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;
public partial class User_UserZone_Cut_ModulePgao : System.Web.UI.Page
{
    public bool flag;
    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    B_CutModule bcme = new B_CutModule();
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");
        int top = Convert.ToInt32(GetQueryString("top"));
        int left = Convert.ToInt32(GetQueryString("left"));
        int width = Convert.ToInt32(GetQueryString("width"));
        int height = Convert.ToInt32(GetQueryString("height"));
        string url = Server.UrlDecode(Request.QueryString["url"]);
        Response.Write("<script>window.opener.gethtml('" + height + "," + width + "," + HttpUtility.JavaScriptStringEncode(url) + "," + top + "," + left + "');</script>");
    }
    /**********************************************
     * 用来获得queryString中的value值
     **********************************************/
    public string GetQueryString(string name)
    {
        // Returns the named query value, or an empty string after writing an alert when the name
        // is absent.
        string result = "";
        if (Request.QueryString[name] != null)
        {
            result = Request.QueryString[name];
        }
        else 
        {
            Response.Write("<script>alert('参数有误');</script>");
        }
        return result;
    }
    /// <summary>
    /// Stores the module through AddBasic and reports success when the returned value is above 0;
    /// otherwise it writes an alert and returns false.
    /// </summary>
    public bool SaveCut(M_CutModule mcm)
    {
        int result = 0;
        if (mcm != null)
        {
            result = bcme.AddBasic(mcm);
        }
        if (result > 0)
        {
            return true;
        }
        Response.Write("<script>alert('添加失败');</script>");
        return false;
    }

    /// <summary>
    /// The message is placed inside alert() as is, so the caller must pass a JavaScript expression
    /// such as a quoted string.
    /// </summary>
    public void ErrorMessages(String message)
    {
        Response.Write("<script>alert(" + message + ")</script>");
    }
}
