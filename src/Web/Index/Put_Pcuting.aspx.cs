/*
 * Reads the address and page type for the cut page from the query string into public fields that
 * the page can use. A missing url falls back to a fixed default address, and a missing pageId
 * leaves the value at 1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;

public partial class Put_Pcuting : System.Web.UI.Page
{
    B_User buser = new B_User();
    public string url = "";//链接地址
    public int pageId = 1;//用来判断剪刀是首页剪刀还是人脉剪刀，1为首页，2为人脉
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Request.QueryString["url"] != null)
        {
            url = Request.QueryString["url"];//设置地址
        }
        else
        {
            url = "http://www.cms.example/";//默认地址
        }
        if (Request.QueryString["pageId"] != null)
        {
            // Convert.ToInt32 throws FormatException on a non-numeric or empty pageId, so a bad
            // value fails the request instead of keeping the default.
            pageId = Convert.ToInt32(Request.QueryString["pageId"]);//获得那个类型的页面
        }
    }
}
