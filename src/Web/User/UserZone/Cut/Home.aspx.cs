/*
 * Serves a logged-in user's screenshot home page. It lists the user's tabs in a repeater, shows
 * the clipped-page panels (M_Cut records) of the chosen tab, and shows a paged list of plugins.
 * Page_Load checks the UserState cookie and the login, creates a default tab when the user has
 * none, and runs any add, delete or rename action named by the act query value. It then rebinds
 * the tabs and loads the cuts whose menuid matches the menuid query value. A tab id left in
 * Session by HomeManage.aspx causes one redirect to that tab. The plugin list shows 20 rows at a
 * time and keeps its row range in ViewState between postbacks.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.Model;
using System.Collections.Generic;
using System.Linq;
using ZoomLa.BLL.User;
using System.Text;
using ZoomLa.Model.User;
using ZoomLa.BLL.Component;

/// <summary>
///得到信息截屏页面
/// </summary>
public partial class Pcut_pucut : System.Web.UI.Page
{
    protected HtmlHead Head1;
    protected Repeater R_menu;
    protected TextBox searchCon;
    protected Label lblCount;
    protected LinkButton lbUp;
    protected LinkButton lbDown;
    protected TextBox ass;
    protected TextBox assTitle;
    protected Button addbt;
    protected HtmlForm Form1;
    /// <summary>
    /// Cuts of the selected tab, ordered by VerticalCut; after a logged-in load it is never null,
    /// so the markup can iterate it even when nothing matched.
    /// </summary>
    public IList<M_Cut> Cuts;
    public M_Cut cut;
    /// <summary>
    /// PageType of the selected tab; stays 0 when the menu id is 0 or -1.
    /// </summary>
    public int Paget;
    public B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    public int showCount = 15;
    public string htmlText = "";
    M_PageSign ms = new M_PageSign();
    B_PageSign bp = new B_PageSign();
    B_Plugins bplugins = new B_Plugins();
    /// <summary>
    /// Current page of plugins with status 99; it is null at the start of each request, so
    /// Page_Load always binds the first page and a paging handler that runs afterwards replaces it.
    /// </summary>
    public DataTable dtPlug;
    /// <summary>
    /// Script text emitted by the markup; cleared on every load and set by the paging handlers so
    /// show_zjAdd reopens the add panel after a postback.
    /// </summary>
    public string writeScript = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.writeScript = "";
        if (HttpContext.Current.Request.Cookies["UserState"] != null)
        {

            //得到要添加的模块仓库
            int MyAddMenuId = -1;
            if (Request.QueryString["menuid"] != null)
            {
                int menuid;
                if (int.TryParse(Request.QueryString["menuid"], out menuid))
                {
                    MyAddMenuId = menuid;
                }
            }
            M_UserInfo muser = buser.GetLogin();
            if (muser != null)
            {
                // When IsExit reports false for this user, a default tab titled 个人主页 is created
                // and becomes the tab to show; AddMenuUserData yields -1 if no title was given.
                if (!bp.IsExit(muser.UserID))
                {
                    MyAddMenuId = this.AddMenuUserData(muser.UserID, "个人主页");
                }
                if (Request.QueryString["act"] != null)
                {
                    int mid = -1;
                    // Actions run before menuDataBind so the tab list bound below already reflects
                    // an added, deleted or renamed tab.
                    switch (Request.QueryString["act"].Trim())
                    {             
                        case "addmenu":
                            this.AddMenuData(muser.UserID);
                            break;
                        case "delemenu":
                            DeleMenuData(muser.UserID, out mid);
                            break;
                        case "updatemenu":
                            UpdateMenuData();
                            break;

                    }
                }
                this.menuDataBind(muser.UserID);
                // HomeManage.aspx leaves a new tab id in addPageSign; it is reset to -1 before
                // redirecting so the jump to that tab happens only once.
                if (Session["addPageSign"] != null && Convert.ToInt32(Session["addPageSign"]) != -1)
                {
                    MyAddMenuId = Convert.ToInt32(Session["addPageSign"]);
                    Session["addPageSign"] = -1;
                    Response.Redirect("Home.aspx?menuid=" + MyAddMenuId);

                }
                Cuts = bcut.SeachCutAll(muser.UserID, " and menuid=" + MyAddMenuId + " order by VerticalCut ");
                // Ids 0 and -1 skip the tab lookup. Otherwise the first matching tab supplies
                // Paget; if the lookup throws, for example when indexing an empty list at 0, the
                // user is sent to Home.aspx without a menuid.
                if (MyAddMenuId!=0&&MyAddMenuId != -1)
                {
                    try
                    {
                        IList<M_PageSign> ms = bp.SearchByIdType(MyAddMenuId);
                        Paget = ms[0].PageType;
                    }
                    catch
                    {
                        Response.Redirect("Home.aspx");
                    }
                }

                if (Cuts == null)
                {
                    Cuts = new List<M_Cut>();
                }
            }
            else
            {
                Response.Redirect("Default.aspx");
            }
        }
        else
        {
            Response.Redirect("Default.aspx");
        }
        // On a postback the ViewState range is left as it was. Page count is count/20+1, so 45
        // plugins give 2+1=3 pages, and Down is disabled when 20 or fewer exist.
        if (dtPlug == null)
        {
            if (!IsPostBack)
            {
                ViewState["begin"] = 0;
                ViewState["end"] = 20;
                lbUp.Enabled = false;
            }
            dtPlug = bplugins.GetTable(0, 20, " and status=99 order by updateTime desc");
            int count = bplugins.GetTable(" c.status=99").Rows.Count;
            if (count <= 20)
            {
                lbDown.Enabled = false;
            }
            lblCount.Text = "当前第1页共" + (count / 20 + 1) + "页";
        }
    }
    /// <summary>
    /// Moves the plugin window back 20 rows. Up is disabled when begin was 20 or less before the
    /// move: from begin 20 it goes to 0 and Up turns off, and from 40 it goes to 20 and Up stays
    /// on. begin is floored at 0 while end is lowered by 20, and Down is re-enabled while end is
    /// below the total.
    /// </summary>
    protected void lbUp_Click(object sender, EventArgs e)
    {
        int begin = Convert.ToInt32(ViewState["begin"]);
        int end = Convert.ToInt32(ViewState["end"]);
        if (begin <= 20)
        {
            lbUp.Enabled = false;
        }
        int sum = bplugins.GetTable(" c.status=99").Rows.Count;
        begin = begin - 20 > 0 ? begin - 20 : 0;
        end = end - 20;
        if (end < sum)
        {
            lbDown.Enabled = true;
        }

        ViewState["begin"] = begin;
        ViewState["end"] = end;
        dtPlug = bplugins.GetTable(begin, end, " and status=99 order by updateTime desc");
        lblCount.Text = "当前第" + (begin / 20 + 1) + "页共" + (sum / 20 + 1) + "页";
        this.writeScript = "<script>$(function(){ show_zjAdd();})</script>";
    }
    /// <summary>
    /// Moves the window forward 20 rows: begin 0 / end 20 become 20 / 40, and with 35 plugins end
    /// 40 &gt;= 35 disables Down. Up is enabled once begin reaches 20.
    /// </summary>
    protected void lbDown_Click(object sender, EventArgs e)
    {
        int begin = Convert.ToInt32(ViewState["begin"]);
        int end = Convert.ToInt32(ViewState["end"]);
        int sum = bplugins.GetTable(" c.status=99").Rows.Count;
        begin = begin + 20;
        end = end + 20;
        ViewState["begin"] = begin;
        ViewState["end"] = end;
        if (end >= sum)
        {
            lbDown.Enabled = false;
        }
        if (begin >= 20)
        {
            lbUp.Enabled = true;
        }
        dtPlug = bplugins.GetTable(begin, end, " and status=99 order by updateTime desc");
        lblCount.Text = "当前第" + (begin / 20 + 1) + "页共" + (sum / 20 + 1) + "页";
        this.writeScript = "<script>$(function(){ show_zjAdd();})</script>";
    }

    /// <summary>
    /// 处理截屏修改菜单名称操作
    /// </summary>
    protected void UpdateMenuData()
    {
        int psignId;
        if (Request.QueryString["id"] != null)
        {
            // The id must belong to one of the logged-in user's tabs; otherwise nothing is
            // renamed. The title is trimmed and HTML-encoded before it is stored.
            if (int.TryParse(Request.QueryString["id"], out psignId) && this.bp.SeachByUid(buser.GetLogin().UserID).Any(p => p.Id == psignId))
            {
                if (Request.QueryString["title"] != null && Request.QueryString["title"].Length > 0)
                {
                    string title = Server.HtmlEncode(Request.QueryString["title"].Trim());
                    //更新页签名称
                    B_PageSign bp = new B_PageSign();
                    bp.Update(psignId, title);
                }
            }
        }


    }

    /// <summary>
    /// 处理截屏删除菜单操作
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="mid"></param>
    protected void DeleMenuData(int uid, out int mid)
    {
        // mid is returned as 0 in every case.
        mid = 0;
        int id;
        if (Request.QueryString["id"] != null)
        {
            // Only a tab owned by uid is deleted; its cuts are removed first, then the tab record.
            if (int.TryParse(Request.QueryString["id"], out id) && this.bp.SeachByUid(uid).Any(p => p.Id == id))
            {
                B_PageSign bp = new B_PageSign();
                bcut.DeleteCutJQ(id);
                bp.DelPsign(id);
            }
        }


    }

    /// <summary>
    /// 处理截屏添加菜单操作
    /// </summary>
    /// <param name="uid"></param>
    protected void AddMenuData(int uid)
    {
        int addresh = -1;
        // Creates a type-0 tab from the title query value; the new id goes to ViewState addRefesh,
        // not to the tab shown on this request.
        if (Request.QueryString["title"] != null && Request.QueryString["title"].Length > 0)
        {
            string title = Server.HtmlEncode(Request.QueryString["title"]);
            M_PageSign ms = new M_PageSign();
            ms.PageSign = title;
            ms.Uid = uid;
            ms.PageType = 0;
            B_PageSign bp = new B_PageSign();
            addresh = bp.AddPsignID(ms);
            ViewState["addRefesh"] = addresh;
        }
    }
    /// <summary>
    /// Inserts a type-0 tab named by the HTML-encoded text and returns the id from AddPsignID, or
    /// -1 when the text is null or empty.
    /// </summary>
    protected int AddMenuUserData(int uid, string userName)
    {
        int addresh = -1;
        string title = userName;
        if (title != null && title.Length > 0)
        {
            string ss = Server.HtmlEncode(title);
            M_PageSign m = new M_PageSign();
            m.PageSign = ss;
            m.Uid = uid;
            m.PageType = 0;
            B_PageSign bp = new B_PageSign();
            addresh = bp.AddPsignID(m);
        }
        return addresh;
    }

    #region 前台调用方法
    /// <summary>
    /// Returns the list stored in Session under UserCut, or an empty list when nothing is stored; a
    /// stored value of another type comes back null through as.
    /// </summary>
    public List<M_Cut> GetHttpContext()
    {
        List<M_Cut> myCuts = new List<M_Cut>();
        if (Session["UserCut"] != null)
        {
            myCuts = Session["UserCut"] as List<M_Cut>;
        }
        return myCuts;
    }
    /// <summary>
    /// 没有内容的时候隐藏
    /// </summary>
    public string getClassName(M_Cut cut)
    {
        string rt = "aPic bgImg4";
        // IsVisble 0 hides the panel with divCutdno; any other value keeps aPic bgImg4.
        if (cut.IsVisble == 0)
        {
            rt = "divCutdno";
        }

        return rt;
    }
    /// <summary>
    /// Reads the page's cut field rather than a parameter: a positive IsVisble gives the collapse
    /// label with bgImg4, and 0 or below gives the expand label with bgImg5.
    /// </summary>
    public string[] getsh(int i)
    {
        string[] shs = new string[2];
        if (cut.IsVisble > 0)
        {
            shs[0] = "收起内容";
            shs[1] = "aPic bgImg4";
        }
        else
        {
            shs[0] = "展开内容";
            shs[1] = "aPic bgImg5";
        }

        return shs;
    }
    protected void menuDataBind(int uid)
    {
        B_PageSign bp = new B_PageSign();
        IList<M_PageSign> mg = bp.SeachByUid(uid);
        R_menu.DataSource = mg;
        R_menu.DataBind();
    }
    /// <summary>
    /// 得到截屏层
    /// </summary> 
    public string getCutDiv(int i, M_Cut cut)
    {
        // Builds one clipped panel: an outer div of the cut's height, an inner div of its width
        // and height with overflow hidden, and a 1024x1500 iframe shifted up and left by the
        // stored offsets. Example: top 300, left 100, width 400, height 200 shows the page area
        // from (100,300) to (500,500). i keeps the element ids unique per panel.
        StringBuilder sb = new StringBuilder();
        sb.Append(" <div id='divUrl");
        sb.Append(i); 
        // Widths above 570 use the divUrl class, all others divUrlno.
        if (cut.PositionWidth > 570)
        {
            sb.Append("' class='divUrl' style=' ");
        }
        else
        {
            sb.Append("' class='divUrlno' style='");
        }

        if (cut.IsVisble > 0)
        {
            sb.Append("display:block;");
        }
        else
        {
            sb.Append("display:none;");
        }
        sb.Append("height:");
        sb.Append(cut.PositionHeight);
        sb.Append("px;'>");

        sb.Append("<div  id='cuthidden");
        sb.Append(i);
        sb.Append("' style='");
        sb.Append("width:");
        sb.Append(cut.PositionWidth);
        sb.Append("px;");
        sb.Append("height:");
        sb.Append(cut.PositionHeight);
        sb.Append("px;overflow:hidden;margin: auto;'>");
        sb.Append("<iframe id='iframecut");
        sb.Append(i);
        sb.Append("' class='setiframe'  frameborder='0' scrolling='no' src='");
        sb.Append(ZoomLa.Common.function.UrlAttribute(cut.Url));
        sb.Append("'  style='width:1024px;height:1500px;margin-top:");
        sb.Append(-cut.PositionTop);
        sb.Append("px;");
        sb.Append("margin-left:");
        sb.Append(-cut.PositionLeft);
        sb.Append("px;");
        sb.Append("'></iframe>");
        sb.Append("</div>");
        sb.Append(" </div>");


        return sb.ToString();
    }

    /// <summary>
    /// 添加标签
    /// </summary> 
    protected void addbt_Click(object sender, EventArgs e)
    {
        // Tabs are capped at 10 per user; at the cap an alert is written and nothing is saved.
        M_UserInfo muInfo = this.buser.GetLogin();

        if (this.bp.SeachByUid(muInfo.UserID).Count >= 10)
        {
            Response.Write("<script type='text/javascript'>alert('您最多只能添加10个页签!');</script>");
            return;
        }
        //添加菜单
        int addresh = -1;

        string url = this.ass.Text;
        string tabTitle = this.assTitle.Text;
         
        // A type-1 tab is created only when both the address and the title are filled in;
        // otherwise addresh stays -1.
        if (url != null && url.Length > 0 && tabTitle != null && tabTitle.Length > 0)
        {
            string title = Server.HtmlEncode(tabTitle);
            M_PageSign ms = new M_PageSign();
            ms.PageSign = title;
            ms.Uid = muInfo.UserID;
            ms.PageType = 1;
            B_PageSign bp = new B_PageSign();
            addresh = bp.AddPsignID(ms);
        }

        // The cut is saved with zero position and size, visible, page id 1, under the new tab id
        // (or -1).
        int top = 0;
        int left = 0;
        int width = 0;
        int height = 0;
        int IsVisble = 1;
        int pageId = 1;//截屏页签
        int menuId = addresh;
        if (tabTitle != null && tabTitle != "" && url != null && url != "")
        {//存储截屏信息
            SaveAss(muInfo, tabTitle, url, top, left, width, height, IsVisble, pageId, menuId);
        }


        // With a tab id, the browser reloads the same path with only ?menuid=id. Otherwise it
        // reloads the current address.
        if (menuId > 0)
        {
            Response.Write("<script type='text/javascript'>window.location.href=window.location.href.substr(0,window.location.href.length-window.location.search.length)+'?menuid=" + menuId + "';</script>");
        }
        else
        {
            Response.Write("<script type='text/javascript'>window.location.href=window.location.href;</script>");
        }
    }

    /// <summary>
    /// Copies the arguments into a new M_Cut stamped with the current time. An empty title becomes
    /// the prompt text 请输入标题, a null uinfo leaves Uid at its default, and an empty url leaves Url
    /// unset.
    /// </summary>
    public bool SaveAss(M_UserInfo uinfo, string title, string url, int top, int left, int width, int height, int isVisble, int pageId, int menuID)
    {
        bool flag = false; 
        M_Cut m_cut = new M_Cut();
        if (uinfo != null)
        {
            m_cut.Uid = uinfo.UserID;
        }
        if (string.IsNullOrEmpty(title) || title.Length == 0)
        {
            m_cut.Title = "请输入标题";
        }
        else
        {
            m_cut.Title = title;
        }
        if (!string.IsNullOrEmpty(url))
        {
            m_cut.Url = url;
        }

        m_cut.PositionTop = top;
        m_cut.PositionLeft = left;
        m_cut.PositionWidth = width;
        m_cut.PositionHeight = height;
        m_cut.IsVisble = isVisble;
        m_cut.UpdateTime = DateTime.Now;
        m_cut.PageId = pageId;
        m_cut.MenuID = menuID;

        flag = SaveAssCut(m_cut);

        return flag;
    }

    /// <summary>
    /// Returns true only when AddCut reports a value above 0; a null cut returns false without
    /// calling AddCut.
    /// </summary>
    public bool SaveAssCut(M_Cut cut)
    {
        int result = 0;
        if (cut != null)
        {
            result = bcut.AddCut(cut);
        }
        if (result > 0)
        {
            return true;
        }
        return false;
    }
    #endregion
}
