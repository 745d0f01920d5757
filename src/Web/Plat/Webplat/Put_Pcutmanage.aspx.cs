/*
 * Takes a cut rectangle (top, left, width, height), a title and a url from the query string,
 * stores them as an M_Cut, then writes a script that redirects the browser. When the UserState
 * cookie is present, the cut goes to the database through B_Cut under the logged-in user's ID, and
 * a numeric menuid is required. Otherwise the cut is added to the session list UserCut, which
 * holds at most 25 entries, and menuid defaults to 0. The SaveCut overloads share the same
 * defaults: a placeholder for an empty title and an alert for a missing url. They end in either
 * SaveCutToSession or SaveCut(M_Cut). Failures only write alert scripts and never stop the
 * request, so the redirect script follows in every case.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Collections.Generic;
using ZoomLa.BLL;
using ZoomLa.Common;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;
using ZoomLa.Model;


public partial class Put_Pcutmanage : System.Web.UI.Page
{

    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();

    #region 页面加载
    public bool flag;

    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");//编码格式

        // GetQueryString returns "" and writes an alert when a parameter is absent, and
        // Convert.ToInt32("") then throws FormatException. All four coordinates are therefore
        // required for the request to get past these lines.
        int top = Convert.ToInt32(GetQueryString("top"));
        int left = Convert.ToInt32(GetQueryString("left"));
        int width = Convert.ToInt32(GetQueryString("width"));
        int height = Convert.ToInt32(GetQueryString("height"));
        // Title and url are read directly instead of through GetQueryString. An empty title is
        // replaced in SaveCut, and an empty url only produces an alert there.
        string title = Server.UrlDecode(Request.QueryString["title"]);//经过解码的标题
        string url = Server.UrlDecode(Request.QueryString["url"]);//经过解码的网页地址
        int menuID;
        // isVisble defaults to 1 unless the query supplies it. pageId is fixed at 1 for every cut
        // saved by this page, because it is never read from the query.
        int isVisble = 1;
        int pageId = 1;
        if (Request.QueryString["isVisble"] != null)
        {
            isVisble = Convert.ToInt32(GetQueryString("isVisble"));
        }
        #region 判断是保存到Session还是数据库

        // Only the presence of the UserState cookie selects the database path. The user object
        // comes from GetLogin, and SaveCut checks it for null before using its UserID.
        if (System.Web.HttpContext.Current.Request.Cookies["UserState"] != null)
        {
            // On the logged-in path, a missing or non-numeric menuid throws. For example,
            // menuid=abc aborts the request before anything is saved.
            if (Request.QueryString["menuid"] == null || !int.TryParse(Request.QueryString["menuid"], out menuID))
            {
                throw new Exception("分类ID参数错误！");
            }
            M_UserInfo usr = buser.GetLogin();
            flag = true;
            SaveCut(usr, title, url, top, left, width, height, isVisble, pageId, menuID);
            // The redirect is written whatever SaveCut returned, so a failure alert and the
            // redirect script can appear in the same response.
            Response.Write("<script>window.location.href='/User/UserZone/Cut/Home.aspx?menuid=" + menuID.ToString() + "';</script>");
        }
        else
        {
            // The anonymous path accepts a missing or bad menuid and files the cut under menu 0.
            if (Request.QueryString["menuid"] == null || !int.TryParse(Request.QueryString["menuid"], out menuID))
            {
                menuID = 0;
            }
            flag = false;
            SaveCut(title, url, top, left, width, height, isVisble, menuID);
            Response.Write("<script>window.location.href='/User/UserZone/Cut/Default.aspx?menuid=" + menuID.ToString() + "';</script>");
        }
        #endregion
    }
    #endregion

    #region 对Session的操作方法
    /// <summary>
    /// 保存剪刀
    /// </summary>
    /// <param name="title">剪刀标题</param>
    /// <param name="url">网页地址</param>
    /// <param name="top">Y坐标</param>
    /// <param name="left">X坐标</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="isVisble">是否显示：0为隐藏：1为显示</param>
    /// <returns>成功：true；失败：false</returns>
    public bool SaveCut(string title, string url, int top, int left, int width, int height, int isVisble)
    {
        // Session overload without a menu ID. It fills the same fields as the eight-argument
        // version but leaves MenuID at its M_Cut default.
        bool flag = false;
        M_Cut cut = new M_Cut();
        // A null or empty title becomes a placeholder title, so a stored cut always has a title.
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            cut.Title = "请输入标题";
        }
        else
        {
            cut.Title = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            cut.Url = url;
        }
        else
        {
            // A missing url only writes an alert. Execution continues and the cut is still stored
            // with Url unset.
            ErrorMessages("url为null");
        }
        // Session cuts carry Uid 0 because no user is known on this path.
        cut.Uid = 0;
        cut.PositionTop = top;
        cut.PositionLeft = left;
        cut.PositionWidth = width;
        cut.PositionHeight = height;
        cut.IsVisble = isVisble;
        cut.UpdateTime = DateTime.Now;
        // The return value reports whether the session list had room. It is false once 25 cuts are
        // stored.
        flag = SaveCutToSession(cut);

        return flag;
    }
    /// <summary>
    /// 保存剪刀
    /// </summary>
    /// <param name="title">剪刀标题</param>
    /// <param name="url">网页地址</param>
    /// <param name="top">Y坐标</param>
    /// <param name="left">X坐标</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="isVisble">是否显示：0为隐藏：1为显示</param>
    /// <param name="menuID">菜单ID</param>
    /// <returns>成功：true；失败：false</returns>

    public bool SaveCut(string title, string url, int top, int left, int width, int height, int isVisble, int menuID)
    {
        // Same as the seven-argument session overload, except that MenuID is also set. Page_Load
        // uses this overload for visitors without the cookie.
        bool flag = false;
        M_Cut cut = new M_Cut();
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            cut.Title = "请输入标题";
        }
        else
        {
            cut.Title = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            cut.Url = url;
        }
        else
        {
            ErrorMessages("url为null");
        }
        cut.Uid = 0;
        cut.PositionTop = top;
        cut.PositionLeft = left;
        cut.PositionWidth = width;
        cut.PositionHeight = height;
        cut.IsVisble = isVisble;
        cut.UpdateTime = DateTime.Now;
        cut.MenuID = menuID;
        flag = SaveCutToSession(cut);

        return flag;
    }

    /// <summary>
    /// 对剪刀进行操作的功能（HttpContext）
    /// </summary>
    /// <param name="cut">剪刀</param>
    /// <returns></returns>
    public bool SaveCutToSession(M_Cut cut)
    {
        // Builds a new list with the new cut first and the earlier cuts after it in their old
        // order. That list then replaces the session value.
        bool flag = false;
        List<M_Cut> cuts = new List<M_Cut>();
        List<M_Cut> cutNo = new List<M_Cut>();
        if (Session["UserCut"] != null)//已有剪刀
        {
            cuts = GetHttpContext();
        }
        // When 25 cuts are already stored, the new cut is dropped, an alert asks the visitor to
        // log in, and false is returned.
        if (cuts.Count < 25)//未达到剪刀数量上限
        {
            // Id is the number of cuts stored before this one. With three stored cuts, the new cut
            // gets Id 3 and goes to the front of the list.
            cut.Id = cuts.Count;
            cutNo.Add(cut);
            for (int i = 0; i < cuts.Count; i++)
            {
                cutNo.Add(cuts[i]);
            }
            Session["UserCut"] = cutNo;
            flag = true;
        }
        else
        {
            Response.Write("<script>alert('您最多可添加25个组件，想存储更多组件请先登录！')</script>");
        }
        return flag;
    }
    /// <summary>
    /// 获取HttpContext中存储的剪刀
    /// </summary>
    /// <returns></returns>
    public List<M_Cut> GetHttpContext()
    {
        // Returns a new empty list when the session has no UserCut entry, so callers can read
        // Count without a null check for that case.
        List<M_Cut> cuts = new List<M_Cut>();
        if (Session["UserCut"] != null)
            cuts = Session["UserCut"] as List<M_Cut>;
        return cuts;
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
        // Returns "" for an absent parameter and writes an alert script. Callers that convert the
        // result to a number therefore throw on a missing parameter.
        string retStr = "";
        if (Request.QueryString[name] != null)
            retStr = Request.QueryString[name];
        else
            Response.Write("<script>alert('参数有误');</script>");
        return retStr;
    }
    /// <summary>
    /// 保存剪刀到数据库（新）
    /// </summary>
    /// <param name="uinfo">用户</param>
    /// <param name="title">标题</param>
    /// <param name="url">网页地址</param>
    /// <param name="top">Y坐标</param>
    /// <param name="left">X坐标</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="isVisble">是否显示：0为隐藏：1为显示</param>
    /// <param name="pageId">页面类型</param>
    /// <returns>成功：true；失败：false</returns>
    public bool SaveCut(M_UserInfo uinfo, string title, string url, int top, int left, int width, int height, int isVisble, int pageId)
    {
        //把获得的剪刀加入到数据库
        bool flag = false;
        // Database version of the session overloads: same title and url defaults, but Uid comes
        // from the user and PageId is set. The cut is then passed to SaveCut(M_Cut).
        M_Cut cut = new M_Cut();
        if (uinfo != null)
        {
            cut.Uid = uinfo.UserID;
        }
        else
        {
            // A null user only writes an alert. The cut is still built with Uid left unset and
            // still sent on to AddCut.
            ErrorMessages("uinfo为null");
        }
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            cut.Title = "请输入标题";
        }
        else
        {
            cut.Title = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            cut.Url = url;
        }
        else
        {
            ErrorMessages("url为null");
        }
        cut.PositionTop = top;
        cut.PositionLeft = left;
        cut.PositionWidth = width;
        cut.PositionHeight = height;
        cut.IsVisble = isVisble;
        cut.UpdateTime = DateTime.Now;
        cut.PageId = pageId;

        flag = SaveCut(cut);
        return flag;
    }

    /// <summary>
    /// 保存剪刀到数据库（新）
    /// </summary>
    /// <param name="uinfo">用户</param>
    /// <param name="title">标题</param>
    /// <param name="url">网页地址</param>
    /// <param name="top">Y坐标</param>
    /// <param name="left">X坐标</param>
    /// <param name="width">宽</param>
    /// <param name="height">高</param>
    /// <param name="isVisble">是否显示：0为隐藏：1为显示</param>
    /// <param name="pageId">页面类型</param>
    /// <param name="menuID">菜单ID</param>
    /// <returns>成功：true；失败：false</returns>
    public bool SaveCut(M_UserInfo uinfo, string title, string url, int top, int left, int width, int height, int isVisble, int pageId, int menuID)
    {
        //把获得的剪刀加入到数据库
        bool flag = false;
        // Same as the nine-argument overload plus MenuID. This is the overload Page_Load calls for
        // logged-in users.
        M_Cut cut = new M_Cut();
        if (uinfo != null)
        {
            cut.Uid = uinfo.UserID;
        }
        else
        {
            ErrorMessages("uinfo为null");
        }
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            cut.Title = "请输入标题";
        }
        else
        {
            cut.Title = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            cut.Url = url;
        }
        else
        {
            ErrorMessages("url为null");
        }
        cut.PositionTop = top;
        cut.PositionLeft = left;
        cut.PositionWidth = width;
        cut.PositionHeight = height;
        cut.IsVisble = isVisble;
        cut.UpdateTime = DateTime.Now;
        cut.PageId = pageId;
        cut.MenuID = menuID;

        flag = SaveCut(cut);
        return flag;
    }

    /// <summary>
    /// 保存剪刀到数据库（旧）
    /// </summary>
    /// <param name="cut">剪刀</param>
    /// <returns>成功：true；失败：false</returns>
    public bool SaveCut(M_Cut cut)
    {
        //把获得的剪刀加入到数据库
        int flag = 0;
        // A positive result from AddCut counts as success. A null cut leaves the count at 0, so it
        // takes the failure branch and writes the alert.
        if (cut != null)
        {
            flag = bcut.AddCut(cut);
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
        // JavaScriptStringEncode escapes quotes and backslashes in the message, so the text stays
        // inside the alert's string literal.
        Response.Write("<script>alert('" + HttpUtility.JavaScriptStringEncode(message) + "')</script>");
    }

    #endregion
}
