/*
 * Lists users whose rows survive gettable, which drops each user for whom the tab check IsExit is
 * false, with paging links. BindDate loads all users, filters them and binds a PagedDataSource to
 * the repeater. The 1-based page number comes from the posted DropDownList1 value or the
 * Currentpage query value. The page size comes from the txtPage text box, then the query, then a
 * default of 40. The text and dropdown change events only rebind, and GetTime supplies each row's
 * last update time.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.BLL;
using ZoomLa.BLL.User;
using ZoomLa.Common;
using ZoomLa.Model.User;

public partial class User_UserZone_Cut_PortalList : System.Web.UI.Page
{
    protected Repeater repUserPortal;
    protected Label Allnum;
    protected Label Toppage;
    protected Label Nextpage;
    protected Label Downpage;
    protected Label Endpage;
    protected Label Nowpage;
    protected Label PageSize;
    protected TextBox txtPage;
    protected DropDownList DropDownList1;
    protected RangeValidator RangeValidator1;
    protected HtmlForm form1;
    /// <summary>
    /// Shown by the markup when no user remains.
    /// </summary>
    protected string message="";
    protected void Page_Load(object sender, EventArgs e)
    {
       
        this.BindDate();
    }

    public void BindDate()
    {
        B_User buser = new B_User();
        DataTable dt = buser.GetUserInfos();
        dt = gettable(dt);
        DataView dataView = dt.DefaultView;
        // With no rows an empty view is bound and the method returns before any paging control is
        // updated.
        if (dataView == null || dataView.Count == 0)
        {
            repUserPortal.DataSource = new DataView();
            repUserPortal.DataBind();
            message = "抱歉！暂无信息";
            return;
        }
   
     
        PagedDataSource pds = new PagedDataSource();
        pds.DataSource = dataView;
        // This index is replaced further down by currentPage - 1.
        if (!string.IsNullOrEmpty(Request.QueryString["currentPage"]))
        {
            pds.CurrentPageIndex = Convert.ToInt32(Request.QueryString["currentPage"]);
        }
        else
        {
            pds.CurrentPageIndex = 0;
        }
        //分页
        int currentPage;
        int requestedPage = 0;
        if (Request.Form["DropDownList1"] != null)
        {
            requestedPage = DataConverter.CLng(Request.Form["DropDownList1"]);
        }
        else 
        {
            requestedPage = DataConverter.CLng(Request.QueryString["Currentpage"]);
        }
        currentPage = requestedPage;
        // Page numbers are 1-based here; a value of 0 or below becomes page 1, so the first-page
        // link can pass Currentpage=0.
        if (currentPage <= 0)
            currentPage = 1;

        pds.PageSize = 40;
        // Page size priority: text box, then txtPage query value, then 40.
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            pds.PageSize = DataConverter.CLng(Request.QueryString["txtPage"]);
        }
        if (!string.IsNullOrEmpty(txtPage.Text))
        {
            pds.PageSize = DataConverter.CLng(txtPage.Text);

        }
        pds.AllowPaging = true;
        pds.CurrentPageIndex = currentPage - 1;
        //显示数据
        repUserPortal.DataSource = pds;
        repUserPortal.DataBind();
        //定义页差数
        int all, Cpage, NPage, Dpage, Ppage, intpages;
        all = pds.Count;
        Cpage = pds.CurrentPageIndex;
        NPage = currentPage - 1;
        Dpage = currentPage + 1;
        Ppage = pds.PageCount;
        intpages = Ppage;
        if (Ppage <= currentPage)
        {
            Dpage = Ppage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        if (NPage <= 0)
        {
            NPage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        Allnum.Text = all.ToString();
        Toppage.Text = "<a href=?txtPage=" + pds.PageSize + "&Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?txtPage=" + pds.PageSize + "&Currentpage=" + NPage.ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?txtPage=" + pds.PageSize + "&Currentpage=" + Dpage.ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?txtPage=" + pds.PageSize + "&Currentpage=" + intpages.ToString() + ">尾页</a>";
        Nowpage.Text = currentPage.ToString();
        txtPage.Text = pds.PageSize.ToString();
        PageSize.Text = Ppage.ToString();
        // The dropdown is rebuilt on every bind with one entry per page, 1 through PageCount.
        DropDownList1.Items.Clear();
        for (int i = 1; i <= Ppage; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
    }
    /// <summary>
    /// 去除没有页签的用户 
    /// </summary>
    public DataTable gettable(DataTable dt)
    {

        B_PageSign bps = new B_PageSign();
        List<DataRow> dr = new List<DataRow>();
        // Rows are collected first and removed after the loop, because removing from dt.Rows while
        // enumerating it would break the enumeration.
        foreach (DataRow item in dt.Rows)
        {
            int uid = Convert.ToInt32(item["UserID"]);
            if (!bps.IsExit(uid))
            {
                dr.Add(item);
            }
        
        }
        foreach (DataRow item in dr)
        {
            dt.Rows.Remove(item);
        }
        return dt;
    }
    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        this.BindDate();
    }
    protected void DropDownList1_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        this.BindDate();
    }

    public string GetTime(object userName)
    {
        string ss = "<span style='float:right;' title='没有记录' >暂无记录</span>";
        B_Cut bcut = new B_Cut();
        // Shows the UpdateTime of the first cut returned for the user name, formatted yyyy-MM-dd
        // HH:mm:ss, or a 暂无记录 placeholder when there is none.
        IList<M_Cut> cutlist = bcut.SeachCutByUserName(userName.ToString());
        if (cutlist != null && cutlist.Count > 0)
        {
            ss = "<span style='float:right;' title='最近更新' >" + cutlist[0].UpdateTime.ToString("yyyy-MM-dd HH:mm:ss") + "</span>";
        }
        return ss;
    }
  
}
