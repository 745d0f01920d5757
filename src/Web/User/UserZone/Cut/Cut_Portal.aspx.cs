/*
 * Shows one user's cuts for one menu. Page_Load reads menuid (default 1) and Uid from the query
 * string, checks that the user exists, and looks up the menu's page type into Paget. On the first
 * request it sends users viewing their own ID back to Home.aspx, then calls BindData. BindData
 * loads the user name, binds the menu repeater, and fills Cuts ordered by VerticalCut. getCutDiv
 * turns one cut into an iframe window clipped to the saved rectangle, and getsh picks the toggle
 * label for the page-level cut field.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Common;
using ZoomLa.Model;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;
using System.Collections;
using System.Text;

public partial class User_UserZone_Cut_Portal : System.Web.UI.Page
{

    #region 控件
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Repeater R_menu;
    protected System.Web.UI.HtmlControls.HtmlForm Form1;
    #endregion

    #region 变量
    protected int Uid;//用户ID

    public IList<M_Cut> Cuts;//存储剪刀
    protected string userName = "";//用户姓名

    protected int menuid;
    public M_Cut cut;

    public int showCount = 15;//每页显示的剪刀数量
    public int Paget;      //页面类型
    private B_PageSign bp = new B_PageSign();
    #endregion

    #region 加载
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(Request.QueryString["menuid"]))//菜单Id
        {
            // Convert.ToInt32 throws on a non-numeric menuid. Only a missing or empty value gets
            // the default of 1.
            this.menuid = Convert.ToInt32(Request.QueryString["menuid"]);
        }
        else 
        {
            this.menuid = 1;
        }
        if (!string.IsNullOrEmpty(Request.QueryString["Uid"]))
            this.Uid = Convert.ToInt32(Request.QueryString["Uid"]);
        B_User buser = new B_User();
        if (!buser.IsExit(Uid))
        {
            function.WriteErrMsg("<li>抱歉！该用户不存在！</li>", "/User/UserZone/Cut/Home.aspx");
        }

        // menuid values 0 and -1 skip the page-type lookup, which leaves Paget at 0.
        if (menuid != 0 && menuid != -1)
        {
            try
            {
                //页面类型
                IList<M_PageSign> mp = bp.SearchByIdType(menuid);
                // An empty lookup result makes mp[0] throw. The catch turns that, and any other
                // lookup error, into a redirect to Home.aspx.
                Paget = mp[0].PageType;
            }
            catch
            {
                Response.Redirect("Home.aspx");
            }
        }
        if (IsPostBack == false)
        {
            // When the viewer's own ID matches Uid, the viewer is sent to Home.aspx before any
            // data is bound.
            if (buser.GetLogin().UserID == Uid)
            {
                this.Response.Redirect("Home.aspx");
            }
            BindData();
            // On postback BindData does not run, so Cuts stays null. After a first request it is
            // never null.
            if (Cuts == null)
                Cuts = new List<M_Cut>();
        }
    }
    //绑定数据
    public void BindData()
    {
        B_User buser = new B_User();
        userName = buser.GetUserByUserID(Uid).UserName;

        menuDataBind(Uid);//绑定菜单

        B_Cut bcut = new B_Cut();
        if (!bp.IsExit(Uid))
        {
            function.WriteErrMsg("<li>抱歉！该用户未开通网页剪刀功能！</li>", "/User/UserZone/Cut/Home.aspx");
        }
        // menuid is an int, so the appended filter clause contains only a number. Cuts come back
        // ordered by VerticalCut.
        Cuts = bcut.SeachCutAll(Uid, " and menuid=" + this.menuid + " order by VerticalCut ");
    }
    #endregion

    #region 设置菜单和剪刀
    //个性综合页菜单
    protected void menuDataBind(int uid)
    {
        R_menu.DataSource = bp.SeachByUid(uid);
        R_menu.DataBind();
    }
    //添加菜单数据
    protected int AddMenuUserData(int uid, string userName)
    {
        // Returns -1 without saving when the name is null or empty. Otherwise it HTML-encodes the
        // name, adds a page sign with PageType 0, and returns the AddPsignID result.
        int flag = -1;
        String PageSign = userName;
        if (PageSign != null && PageSign.Length > 0)
        {
            PageSign = Server.HtmlEncode(PageSign);
            M_PageSign mp = new M_PageSign();
            mp.PageSign = PageSign;
            mp.Uid = uid;
            mp.PageType = 0;
            flag = bp.AddPsignID(mp);
        }
        return flag;
    }
    /// <summary>
    /// 剪刀显示div
    /// 类型为1的高的表示无标签
    /// 类型为2的高的表示有标签
    /// </summary>
    /// <param name="i"></param>
    /// <param name="cut"></param>
    /// <returns></returns>
    public string getCutDiv(int i, M_Cut cut)
    {
        StringBuilder divhtml = new StringBuilder();
        divhtml.Append(" <div id='divUrl");
        divhtml.Append(i);
        // Widths over 570 get class divUrl and smaller ones get divUrlno. IsVisble above 0 shows
        // the block, and 0 or less hides it.
        if (cut.PositionWidth > 570)
        {
            divhtml.Append("' class='divUrl' style=' ");
        }
        else
        {
            divhtml.Append("' class='divUrlno' style='");
        }
        if (cut.IsVisble > 0)
        {
            divhtml.Append("display:block;");
        }
        else
        {
            divhtml.Append("display:none;");
        }

        divhtml.Append("height:");
        divhtml.Append(cut.PositionHeight);
        divhtml.Append("px;'>");
        divhtml.Append("<div  id='cuthidden");
        divhtml.Append(i);
        divhtml.Append("' style='");
        divhtml.Append("width:");
        divhtml.Append(cut.PositionWidth);
        divhtml.Append("px;");
        divhtml.Append("height:");
        divhtml.Append(cut.PositionHeight);
        // The inner div is exactly the saved width and height with overflow hidden. Only the
        // selected rectangle of the framed page shows through it.
        divhtml.Append("px;overflow:hidden;margin: auto;'>");
        divhtml.Append("<iframe id='iframecut");
        divhtml.Append(i);
        divhtml.Append("' class='setiframe'  frameborder='0' scrolling='no' src='");
        divhtml.Append(function.UrlAttribute(cut.Url));
        // The iframe is fixed at 1024×1500 and shifted by negative margins, so the saved top-left
        // point lands at the clip's corner. For example, PositionTop 200 and PositionLeft 50 give
        // margin-top:-200px and margin-left:-50px.
        divhtml.Append("'  style='width:1024px;height:1500px;margin-top:");
        divhtml.Append(-(cut.PositionTop));
        divhtml.Append("px;");
        divhtml.Append("margin-left:");
        divhtml.Append(-(cut.PositionLeft));
        divhtml.Append("px;");
        divhtml.Append("'></iframe>");
        divhtml.Append("</div>");
        divhtml.Append(" </div>");
        return divhtml.ToString();
    }
    /// <summary>
    /// 隐藏显示状态
    /// </summary>
    /// <param name="i"></param>
    /// <returns></returns>
    public string[] getsh(int i)
    {
        string[] str = new string[2];
        // The label and CSS class come from the page-level cut field, not from i, so cut must be
        // assigned before this call.
        if (cut.IsVisble > 0)
        {
            str[0] = "收起内容";
            str[1] = "aPic bgImg4";
        }
        else
        {
            str[0] = "展开内容";
            str[1] = "aPic bgImg5";
        }
        return str;
    }
    #endregion

}
