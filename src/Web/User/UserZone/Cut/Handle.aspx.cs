/*
 * Keeps a list of page signs in session state, driven by the query string. The handle value add,
 * del, update or select picks the method to run. Each method reads the list through getSession,
 * changes it and writes it back under pageSign. select writes the list out as an XML document. A
 * missing handle or any other handle value does nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using ZoomLa.Model.User;
using ZoomLa.BLL.User;

public partial class User_UserZone_Cut_Handle : System.Web.UI.Page
{
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The defaults are single spaces, so an add or update without a title stores " " as the
        // name.
        string Handle = " ";
        int id = 0;
        int type = 0;
        string title = " ";
        if (Request.QueryString["handle"] != null)
        {
            Handle = Request.QueryString["handle"];
            if (Request.QueryString["id"] != null)
            {
                // Convert.ToInt32 throws on a non-numeric id or type, which aborts the whole
                // request.
                id = Convert.ToInt32(Request.QueryString["id"]);//页面的ID
            }
            if (Request.QueryString["title"] != null)
            {
                title = Request.QueryString["title"];//页面的标题
            }
            if (Request.QueryString["type"] != null)
            {
                type = Convert.ToInt32(Request.QueryString["type"]);//页面的类型
            }
            switch (Handle)
            {
                case "add":
                    AddPageSign(id, title, type);
                    break;
                case "del":
                    DelPageSign(id);
                    break;
                case "update":
                    UpdatePageSign(id, title, type);
                    break;
                case "select":
                    SelectPageSign();
                    break;
            }
        }
    }

    #region  保存页面标识的操作
    /// <summary>
    /// The getter returns a new empty list when nothing is stored. Writing the list back through
    /// the setter is what first creates the session entry.
    /// </summary>
    public List<M_PageSign> getSession
    {
        get
        {
            if (Session["pageSign"] != null)
            {
                return (List<M_PageSign>)Session["pageSign"];
            }
            else
            {
                return new List<M_PageSign>();
            }
        }
        set
        {
            Session["pageSign"] = value;
        }
    }
    /// <summary>
    /// 添加页面标识 暂没有数据库
    /// </summary>
    /// <param name="id">页面标识的ID</param>
    /// <param name="title">页面标识的名字</param>
    /// <param name="type">页面标识的类型</param>
    public void AddPageSign(int id, string title, int type)
    {
        // No check for an existing Id is made. Adding the same id twice gives two entries, and
        // update and delete then act only on the first one.
        List<M_PageSign> lists = getSession;
        M_PageSign sign = new M_PageSign();
        sign.Id = id;
        sign.PageSign = title;
        sign.PageType = type;
        lists.Add(sign);
        getSession = lists;
    }
    public void UpdatePageSign(int id, string title, int type)
    {
        List<M_PageSign> lists = getSession;
        // Only the first entry with a matching Id is changed. An unknown id leaves the list as it
        // was.
        foreach (M_PageSign sign in lists)
        {
            if (sign.Id == id)
            {
                sign.PageSign = title;
                sign.PageType = type;
                break;
            }
        }
        getSession = lists;
    }
    public void DelPageSign(int id)
    {
        List<M_PageSign> lists = getSession;
        // removedIndex stays 0 when no entry matches. The loop below then renumbers the whole
        // list.
        int removedIndex = 0;
        for (int i = 0; i < lists.Count; i++)
        {
            if (lists[i].Id == id)
            {
                removedIndex = i;
                lists.Remove(lists[i]);
                break;
            }
        }
        for (int j = 0; j < lists.Count; j++)
        {
            // Every entry from the removed position on gets Id = index + 2, keeping Ids contiguous
            // from 2. For example, Ids 2,3,4,5 with 3 deleted leave 2,4,5, which become 2,3,4. Ids
            // 2,5 with an unknown id become 2,3.
            if (j >= removedIndex)
            {
                lists[j].Id = j + 2;
            }
        }
        getSession = lists;
    }
    public void SelectPageSign()
    {
        List<M_PageSign> lists = getSession;
        Response.ContentType = "text/xml";
        Response.Write("<?xml version='1.0' encoding='utf-8' standalone='yes' ?>");
        Response.Write("<PageSigns>");
        foreach (M_PageSign sign in lists)
        {
            Response.Write("<PageSign>");
            Response.Write("<ID>");
            Response.Write(sign.Id);
            Response.Write("</ID>");
            Response.Write("<PageName>");
            // The name is HTML-encoded so characters like < and & don't break the XML. Id and
            // PageType are integers and are written as they are.
            Response.Write(Server.HtmlEncode(sign.PageSign));
            Response.Write("</PageName>");
            Response.Write("<PageType>");
            Response.Write(sign.PageType);
            Response.Write("</PageType>");
            Response.Write("</PageSign>");
        }
        Response.Write("</PageSigns>");
    }
    #endregion
}
