/*
 * Lists the signed-in user's cuts in a paged Repeater and lets them show, hide or delete cuts one
 * at a time or by checkbox selection. Page_Load stores the user id and binds the first list only
 * on first load. Every command handler writes through B_Cut and then calls Page_list again, so the
 * grid and pager show the change. Page_list takes the page number from the drop-down or the query
 * string and the page size from "txtPage", then rebuilds the pager links and the page list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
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

public partial class User_UserZone_Pcutlist : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    public IList<M_Cut> cuts;
    public int userid;
    protected void Page_Load(object sender, EventArgs e)
    {

        buser.CheckIsLogin();
        M_UserInfo mu = buser.GetLogin();
        if (mu != null)
        {
            // userid is set on every request, postbacks included, because the command handlers
            // rebind with it.
            userid = mu.UserID;
            if (cuts == null)
            {
                cuts = new List<M_Cut>();
            }
            if (!IsPostBack)
            {
                Page_list(userid);
            }

        }
    }

    protected void Repeater1_ItemCommand(object sender, RepeaterCommandEventArgs e)
    {
        // The command argument carries the cut id, and ids of 0 or less are ignored.
        int cutid = Convert.ToInt32(e.CommandArgument.ToString());
        if (cutid > 0)
        {
            M_Cut cut = bcut.SeachByID(cutid);
            if (e.CommandName == "Show")
            {
                // "Show" sets IsVisble to 1 and "Hiddle" sets it to 0, and each change is saved
                // before the list is rebound.
                cut.IsVisble = 1;
                bcut.Update(cut);
                Page_list(userid);
            }
            if (e.CommandName == "Hiddle")
            {
                cut.IsVisble = 0;
                bcut.Update(cut);
                Page_list(userid);
            }
            if (e.CommandName == "Del")
            {
                bcut.DeleteCut(cutid);
                Page_list(userid);
            }
        }
    }

    public string getIsVisble(object i)
    {
        string divSrt = "显示";
        // 0 maps to the hidden label and any other value maps to the shown label.
        if (Convert.ToInt32(i) == 0)
        {
            divSrt = "隐藏";
        }
        return divSrt;
    }

    public string getSubstring(int len, object obj)
    {
        // Text longer than len is cut and "..." is appended, e.g. len 5 and "abcdefgh" give
        // "abcde...", while shorter text is returned unchanged.
        string str = obj.ToString();
        if (str.Length > len)
        {
            str = str.Substring(0, len);
            str += "...";
        }
        return str;
    }

    protected void CheckBox2_CheckedChanged(object sender, EventArgs e)
    {
        
        // Copies the state of the header checkbox into every row's chkSel.
        for (int i = 0; i <= Repeater1.Items.Count - 1; i++)
        {
            CheckBox chk = (CheckBox)Repeater1.Items[i].FindControl("chkSel");
            if (CheckBox2.Checked)
            {
                chk.Checked = true;
            }
            else
            {
                chk.Checked = false;
            }
        }
    }
    private string GetIds()
    {
        // The leading space and the final trim build a space-padded comma list, e.g. checked ids 3
        // and 7 give " 3,7,", then " 3,7", then " 3,7 "; with nothing checked the trim removes the
        // space and " " is returned.
        string str = " ";
        TextBox txt = null;
        for (int i = 0; i <= Repeater1.Items.Count - 1; i++)
        {
            txt = (TextBox)Repeater1.Items[i].FindControl("txtID");
            CheckBox chk = (CheckBox)Repeater1.Items[i].FindControl("chkSel");
            if (chk.Checked)
            {
                str += txt.Text;
                str += ",";
            }
        }
        str = str.Substring(0, str.Length - 1);
        str += " ";
        return str;
    }

    protected void btnShow_Click(object sender, EventArgs e)
    {
        // A value of 1 shows all the selected cuts in one call, and btnHanddle passes 0 to hide
        // them.
        bcut.Update(1, GetIds());
        Page_list(userid);
    }

    protected void btnHanddle_Click(object sender, EventArgs e)
    {
        bcut.Update(0, GetIds());
        Page_list(userid);
    }

    protected void btnDal_Click(object sender, EventArgs e)
    {
        bcut.DeleteCut(GetIds());
        Page_list(userid);
    }

    #region 分页列表
    public void Page_list(int uid)
    {
        cuts = bcut.SeachCutAll(uid, " ");
        int currentPage;

        int tmpCurrentpage = 0;

        // A posted drop-down value wins over the "CurrentPage" query value, and anything that
        // gives 0 or less is clamped to page 1.
        if (Request.Form["DropDownList1"] != null)
        {
            tmpCurrentpage = ZoomLa.Common.DataConverter.CLng(Request.Form["DropDownList1"]);
        }
        else
        {
            tmpCurrentpage = ZoomLa.Common.DataConverter.CLng(Request.QueryString["CurrentPage"]);
        }

        currentPage = tmpCurrentpage;
        if (currentPage <= 0)
        {
            currentPage = 1;
        }

        PagedDataSource PDS = new PagedDataSource();

        if (cuts != null && cuts.Count > 0)
        {
            PDS.DataSource = cuts;
        }
        else
        {
            // An empty result binds an empty list and returns early, so the pager controls keep
            // their earlier values.
            cuts = new List<M_Cut>();
            Repeater1.DataSource = cuts;
            Repeater1.DataBind();
            return;
        }

        PDS.PageSize = 20;
        //---这里做一调整，看看顶面有没有传其他值过来
        if (Request.QueryString["txtPage"] != null && Request.QueryString["txtPage"] != "")
        {
            PDS.PageSize = ZoomLa.Common.DataConverter.CLng(Request.QueryString["txtPage"]);
        }
        // A posted txtPage value overrides the query-string page size, which overrides the default
        // of 20.
        if (Request.Form["txtPage"] != null && Request.Form["txtPage"] != "")
        {
            PDS.PageSize = ZoomLa.Common.DataConverter.CLng(Request.Form["txtPage"]);
        }
        PDS.AllowPaging = true;
        PDS.CurrentPageIndex = currentPage - 1;
        Repeater1.DataSource = PDS;
        Repeater1.DataBind();
        Allnum.Text = cuts.Count.ToString();
        int Totalpage = PDS.PageCount;   //取总页数 
        int T_Currentpage = currentPage - 1;
        int N_Currentpage = currentPage + 1;

        int L_Currentpage = Totalpage;//取 最后一页
        // Downpage is disabled on the last page, e.g. 45 cuts at 20 per page gives PageCount 3, so
        // on page 3 the next-page target stays 3.
        if (Totalpage <= currentPage)
        {
            N_Currentpage = Totalpage;
            Downpage.Enabled = false;
        }
        else
        {
            Downpage.Enabled = true;
        }
        // Nextpage is the previous-page link, and it is disabled on page 1 because T_Currentpage
        // drops to 0.
        if (T_Currentpage <= 0)
        {
            T_Currentpage = 0;
            Nextpage.Enabled = false;
        }
        else
        {
            Nextpage.Enabled = true;
        }
        // The first-page link passes Currentpage=0, which the clamp above turns into page 1.
        Toppage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=0>首页</a>";
        Nextpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + T_Currentpage.ToString() + ">上一页</a>";
        Downpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + N_Currentpage.ToString() + ">下一页</a>";
        Endpage.Text = "<a href=?txtPage=" + txtPage.Text + "&Currentpage=" + L_Currentpage.ToString() + ">尾页</a>";
        Nowpage.Text = currentPage.ToString();
        txtPage.Text = PDS.PageSize.ToString();
        PageSize.Text = Totalpage.ToString();
        DropDownList1.Items.Clear();
        // The drop-down is refilled with one entry per page, numbered from 1 to the page count.
        for (int i = 1; i <= Totalpage; i++)
        {
            DropDownList1.Items.Add(i.ToString());
        }
    }
    #endregion

    protected bool GetEnabled(string str)
    {
        // Only the exact string "1" gives true.
        if (str == "1")
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    protected void txtPage_TextChanged(object sender, EventArgs e)
    {
        // Changing the page size rebinds the list right away using the new txtPage value.
        this.ViewState["page"] = "1";
        Page_list(userid);
    }
}
