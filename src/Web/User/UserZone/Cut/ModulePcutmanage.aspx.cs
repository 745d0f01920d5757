/*
 * Saves a cut rectangle as a component for the logged-in user. Page_Load reads top, left, width,
 * height, title, url and ClassID. If the UserState cookie exists, it builds an M_CutModule with a
 * fixed widget image and HTML type, saves it through B_CutModule.AddBasic, and writes a redirect
 * to ModulePut.aspx. Without the cookie, only an alert asking the user to log in is written and
 * nothing is saved.
 */
using System;
using System.Web;
using System.Web.UI;
using ZoomLa.BLL;
using ZoomLa.Common;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;
using ZoomLa.Model;
using ZoomLa.Model.Component;
using ZoomLa.BLL.Component;

public partial class User_UserZone_Cut_ModulePcutmanage : System.Web.UI.Page
{

    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    B_CutModule bcme = new B_CutModule();
    public bool flag;

    #region 事件
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");//编码格式

        // GetQueryString gives "" plus an alert for a missing parameter, and Convert.ToInt32("")
        // then throws. The four coordinates and ClassID are all required.
        int top = Convert.ToInt32(GetQueryString("top"));
        int left = Convert.ToInt32(GetQueryString("left"));
        int width = Convert.ToInt32(GetQueryString("width"));
        int height = Convert.ToInt32(GetQueryString("height"));
        string title = Server.UrlDecode(Request.QueryString["title"]);//经过解码的标题
        string url = Server.UrlDecode(Request.QueryString["url"]);//经过解码的网页地址
        int ClassID = Convert.ToInt32(GetQueryString("ClassID"));//分类ID
        #region 判断是保存到Session还是数据库

        if (System.Web.HttpContext.Current.Request.Cookies["UserState"] != null)
        {
            M_UserInfo usr = buser.GetLogin();
            flag = true;
            string Img = "style/images/widget.gif";
            SaveCut(usr, title, url, top, left, width, height, Img, ClassID);
            // The redirect script is written whatever SaveCut returned, after any failure alert.
            Response.Write("<script>window.location.href='ModulePut.aspx';</script>");
        }
        else
        {
            ErrorMessages("请先登入！");
        }
        #endregion
    }
    #endregion

    #region 对数据库操作方法
    /// <summary>
    /// 获得传来的参数
    /// </summary>
    /// <param name="name">参数名字</param>
    /// <returns>返回当前参数的值</returns>
    public string GetQueryString(string name)
    {
        // Returns "" for an absent parameter and writes an alert script into the response.
        string retStr = "";
        if (Request.QueryString[name] != null)
            retStr = Request.QueryString[name];
        else
            Response.Write("<script>alert('参数有误');</script>");
        return retStr;
    }
    /// <summary>
    /// 保存剪刀到数据库
    /// </summary>
    /// <param name="uinfo">用户</param>
    /// <param name="title">标题</param>
    /// <param name="url">网页地址</param>
    /// <param name="top">Y坐标</param>
    /// <param name="left">X坐标</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="img">图片地址</param>
    /// <param name="classid">分类ID</param>
    /// <returns>成功：true；失败：false</returns>
    public bool SaveCut(M_UserInfo uinfo, string title, string url, int top, int left, int width, int height, string img, int classid)
    {
        //把获得的剪刀加入到数据库
        bool flag = false;
        M_CutModule cut = new M_CutModule();
        if (uinfo != null)
        {
            cut.ComUid = uinfo.UserID;
        }
        else
        {
            // A null user only writes an alert. The component is still built and sent to AddBasic
            // with ComUid unset.
            ErrorMessages("uinfo为null");
        }
        // A null or empty title becomes a placeholder title, as on the page that saves plain cuts.
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            cut.Comtitle = "请输入标题";
        }
        else
        {
            cut.Comtitle = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            cut.ComUrl = url;
        }
        else
        {
            ErrorMessages("url为null");
        }
        cut.PositionTop = top;
        cut.PositionLeft = left;
        cut.PositionWidth = width;
        cut.PositionHeight = height;
        cut.ComImg = img;
        // The stored class ID is the query value plus one. For example, ClassID=0 is saved as 1.
        cut.Comclassid = classid + 1;
        // Every component saved here gets the HTML-code type, whatever the url points to.
        cut.ComType = "HTML代码"; //默认为HTML组件
        cut.ComDateTitle = DateTime.Now;
        flag = SaveCut(cut);
        return flag;
    }
    /// <summary>
    /// 添加组件
    /// </summary>
    /// <param name="mcm"></param>
    /// <returns></returns>
    public bool SaveCut(M_CutModule mcm)
    {
        //把获得的剪刀加入到数据库
        int flag = 0;
        if (mcm != null)
        {
            // A positive result from AddBasic counts as success. A null component leaves the count
            // at 0 and takes the failure branch.
            flag = bcme.AddBasic(mcm);
        }
        if (flag > 0)
        {
            return true;
        }
        else
        {
            Response.Write("<script>alert('添加失败');</script>");
            return false;
        }
    }
    /// <summary>
    /// 错误弹出
    /// </summary>
    /// <param name="message"></param>
    public void ErrorMessages(string message)
    {
        // JavaScriptStringEncode keeps quotes in the message from ending the alert's string
        // literal.
        Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(message) + "')</script>");
    }

    #endregion
}
