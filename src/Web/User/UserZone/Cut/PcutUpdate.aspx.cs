/*
 * Applies one change to a stored cut, chosen by the query parameters type and Id: 1 toggles
 * visibility, 2 renames, 3 deletes, 5 moves. With the UserState cookie the change goes to the
 * database through B_Cut, but only after checking that the cut belongs to the logged-in user.
 * Without the cookie, operations 1–3 act on the session list UserCut. A move saves the cut's new
 * coordinates and shifts the VerticalCut order of the cuts named in two id lists. Nothing is
 * written to the response body, so callers get no result back.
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
using ZoomLa.Model.Component;
using ZoomLa.BLL.Component;
using System.Text;

public partial class Pcut_PcutUpdate : System.Web.UI.Page
{

    B_User buser = new B_User();
    B_Cut bcut = new B_Cut();
    B_PageSign bps = new B_PageSign();

    /// <summary>
    /// Values outside 0–6 are stored as 0, which matches no case. For example, type=9 changes
    /// nothing.
    /// </summary>
    public int Type//操作类型
    {
        get { return type; }
        set
        {
            if (value >= 0 && value <= 6)
            {
                type = value;
            }
            else
            {
                type = 0;
            }
        }
    }

    private int type;
    /// <summary>
    /// 页面加载
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Response.ContentEncoding = System.Text.Encoding.GetEncoding("UTF-8");//编码格式
        int isvisble = 1;
        int lx = 0;
        int ly = 0;
        string bLastID = "";
        string lLastID = "";
        if (Request.QueryString["type"] != null)
        {
            // The key was checked as present, so GetQueryString returns its text here. A
            // non-numeric value makes Convert.ToInt32 throw.
            Type = Convert.ToInt32(GetQueryString("type"));
            string title = "";
            if (Request.QueryString["title"] != null)
            {
                title = Server.UrlDecode(Request.QueryString["title"]);//经过解码的标题
            }
            int id = 0;
            if (Request.QueryString["isVisble"] != null)
            {
                isvisble = Convert.ToInt32(Request.QueryString["isVisble"]);
            }
            if (Request.QueryString["Id"] != null)
            {
                id = Convert.ToInt32(GetQueryString("Id"));//需修改的剪刀ID
            }
            if (Request.QueryString["pageId"] != null)
            {
                int pageid = Convert.ToInt32(GetQueryString("pageId"));
            }
            if (Request.QueryString["lx"] != null)
            {
                lx = Convert.ToInt32(Request.QueryString["lx"]);
            }
            if (Request.QueryString["ly"] != null)
            {
                ly = Convert.ToInt32(Request.QueryString["ly"]);
            }
            // Both id lists are passed to UpdateIds unchanged as raw strings.
            if (Request.QueryString["bLastIDs"] != null)
            {
                bLastID = Request.QueryString["bLastIDs"];
            }
            if (Request.QueryString["lLastIDs"] != null)
            {
                lLastID = Request.QueryString["lLastIDs"];
            }

            #region 判断是保存到数据库还是Session
            if (System.Web.HttpContext.Current.Request.Cookies["UserState"] != null)
            {
                M_UserInfo usr = buser.GetLogin();
                M_Cut mine = bcut.SeachByID(id);
                // Returns silently when there is no login, the cut id is unknown, or the cut's Uid
                // is not the user's. Only the owner's own cuts reach the updates below.
                if (usr == null || mine == null || mine.Uid != usr.UserID)
                {
                    return;//未登录或不是自己的剪刀
                }
                // The backing field holds the clamped value, so this equals Type. Only a move uses
                // the lx and ly coordinates.
                if (type == 5)//剪刀移动
                {
                    UpMove(id, lx, ly, bLastID, lLastID);
                }
                else
                {
                    UpdateDB(Type, id, title, isvisble);//保存到数据库
                }
            }
            else
            {
                // On the session path only types 1–3 do anything, because UpdateSn has no other
                // cases. lx, ly and the id lists are ignored.
                UpdateSn(Type, id, title, isvisble);//保存到Session
            }
            #endregion
        }
    }

    #region 对剪刀的添加、修改、删除操作到数据库
    /// <summary>
    /// 对剪刀进行操作的功能（数据库）
    /// </summary>
    /// <param name="Type"></param>操作类型
    /// <param name="id"></param>操作ID
    /// <param name="title"></param>传过来的标题
    /// <param name="isVisble"></param>是否隐藏
    /// <returns></returns>
    public bool UpdateDB(int Type, int id, string title, int isVisble)
    {
        bool x = false;
        // Types 4 and 6 return false with no change. Type 5 only reaches here if UpMove was
        // bypassed, and it also returns false.
        switch (Type)
        {
            case 1://显示和影藏
                x = UpDB(id, isVisble);
                break;
            case 2://修改标题
                x = UpDB(id, title);
                break;
            case 3://删除剪刀
                x = DelDB(id);
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
        }
        return x;
    }

    /// <summary>
    /// 删除剪刀
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool DelDB(int id)
    {
        bool x = false;
        // A positive row count from DeleteCut counts as success.
        if (bcut.DeleteCut(id) > 0)
        {
            x = true;
        }
        return x;
    }

    /// <summary>
    /// 更改剪刀显示隐藏状态
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isVisble"></param>
    /// <returns></returns>
    public bool UpDB(int id, int isVisble)
    {
        bool x = false;
        // Read-modify-write: the whole record is loaded, one field is changed, and the entire
        // object goes back to Update. An unknown id returns false.
        M_Cut cut = bcut.SeachByID(id);
        if (cut != null)
        {
            cut.IsVisble = isVisble;
            if (bcut.Update(cut) > 0)
            {
                x = true;
            }
        }
        return x;
    }
    /// <summary>
    /// 更改剪刀标题
    /// </summary>
    /// <param name="id"></param>
    /// <param name="title"></param>
    /// <returns></returns>
    public bool UpDB(int id, string title)
    {
        bool x = false;
        M_Cut cut = bcut.SeachByID(id);
        if (cut != null)
        {
            cut.Title = title;
            if (bcut.Update(cut) > 0)
            {
                x = true;
            }
        }
        return x;
    }

    /// <summary>
    /// 更改剪刀类型
    /// </summary>
    /// <param name="id"></param>
    /// <param name="levelCut"></param>
    /// <param name="VerticalCut"></param>
    /// <returns></returns>
    public bool UpType(int id, int levelCut, int VerticalCut)
    {
        // Sets LevelCut and VerticalCut together in a single Update call.
        bool x = false;
        M_Cut cut = bcut.SeachByID(id);
        if (cut != null)
        {
            cut.LevelCut = levelCut;
            cut.VerticalCut = VerticalCut;
            if (bcut.Update(cut) > 0)
            {
                x = true;
            }
        }
        return x;
    }

    public bool UpId(int id)
    {
        bool x = false;
        M_Cut cut = bcut.SeachByID(id);
        if (cut != null)
        {
            // Moves the cut one place earlier in VerticalCut order, so 4 becomes 3. There is no
            // lower bound, so 0 becomes -1.
            cut.VerticalCut = cut.VerticalCut - 1;
            if (bcut.Update(cut) > 0)
            {
                x = true;
            }
        }
        return x;
    }
    public bool UpIdJ(int id)
    {
        bool x = false;
        M_Cut cut = bcut.SeachByID(id);
        if (cut != null)
        {
            // The reverse of UpId: VerticalCut goes up by one, for example from 3 to 4.
            cut.VerticalCut = cut.VerticalCut + 1;
            if (bcut.Update(cut) > 0)
            {
                x = true;
            }
        }
        return x;
    }

    /// <summary>
    /// 移动剪刀位置
    /// </summary>
    /// <param name="id"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="ids1">移动后面剪刀的ID</param>
    /// <param name="ids2">移动前面剪刀的ID</param>
    /// <returns></returns>
    public bool UpMove(int id, int x, int y, string ids1, string ids2)
    {
        bool flag = false;
        // The cut must exist. Its Uid then limits UpdateIds to that user's cuts.
        if (bcut.IsExist(id))
        {
            int uid = bcut.SeachByID(id).Uid;
            int i = bcut.UpdateMove(id, x, y);
            // Per the parameter notes, cuts after the moved one shift by -1 and cuts before it by
            // +1.
            i += bcut.UpdateIds(ids1, -1, uid);
            i += bcut.UpdateIds(ids2, 1, uid);
            // i sums the rows changed by all three calls. Even if the move itself updates nothing,
            // two shifted neighbours give i = 2 and the result is true.
            if (i > 0)
            {
                flag = true;
            }
        }
        return flag;
    }
    #endregion

    #region 对剪刀的添加、修改、删除操作到HttpContext
    /// <summary>
    /// 对剪刀进行操作的功能（HttpContext）
    /// </summary>
    /// <param name="Type"></param>操作类型
    /// <param name="id"></param>操作ID
    /// <param name="title"></param>传过来的标题
    /// <param name="isVisble"></param>是否隐藏
    /// <returns></returns>
    public bool UpdateSn(int Type, int id, string title, int isVisble)
    {
        bool x = false;
        switch (Type)
        {
            case 1://显示和影藏
                x = UpSession(id, isVisble);
                break;
            case 2://修改标题
                x = UpSession(id, title);
                break;
            case 3://删除剪刀
                x = DelSession(id);
                break;
        }
        return x;
    }

    /// <summary>
    /// 删除剪刀HttpContext
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool DelSession(int id)
    {
        bool x = false;
        List<M_Cut> cuts = GetHttpContext();
        // s stays -1 when no cut has the id, and then false is returned with the list unchanged.
        int s = -1;
        if (cuts != null)
        {
            for (int i = 0; i < cuts.Count; i++)
            {
                if (cuts[i].Id == id)
                {
                    s = i;//短边记录循环次数
                    break;
                }
            }
            if (s >= 0)
            {
                cuts.RemoveAt(s);//删除已记录的短边的数据
                x = true;
            }
        }
        return x;
    }
    /// <summary>
    /// 更改标题Session
    /// </summary>
    /// <param name="id"></param>
    /// <param name="title"></param>
    /// <returns></returns>
    public bool UpSession(int id, string title)
    {
        bool x = false;
        List<M_Cut> cuts = GetHttpContext();
        if (cuts != null)
        {
            for (int i = 0; i < cuts.Count; i++)
            {
                if (cuts[i].Id == id)
                {
                    // Only the first cut with a matching Id is renamed.
                    cuts[i].Title = title;
                    x = true;
                    break;
                }
            }
        }
        return x;
    }
    /// <summary>
    /// 更改是否隐藏Session
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isVisble"></param>
    /// <returns></returns>
    public bool UpSession(int id, int isVisble)
    {
        bool x = false;
        List<M_Cut> cuts = GetHttpContext();
        if (cuts != null)
        {
            for (int i = 0; i < cuts.Count; i++)
            {
                if (cuts[i].Id == id)
                {
                    // Only the first cut with a matching Id changes visibility.
                    cuts[i].IsVisble = isVisble;
                    x = true;
                    break;
                }
            }
        }
        return x;
    }
    #endregion

    #region 公用函数
    /// <summary>
    /// 获取HttpContext中存储的剪刀
    /// </summary>
    /// <returns></returns>
    public List<M_Cut> GetHttpContext()
    {
        // Returns a new empty list when the session has no UserCut entry.
        List<M_Cut> cuts = new List<M_Cut>();
        if (Session["UserCut"] != null)
            cuts = Session["UserCut"] as List<M_Cut>;
        return cuts;
    }

    /// <summary>
    /// 获得传来的参数
    /// </summary>
    /// <param name="name">参数名字</param>
    /// <returns>返回当前参数的值</returns>
    public string GetQueryString(string name)
    {
        // Unlike the save pages, this version returns "" for an absent parameter without writing
        // an alert.
        string retStr = "";
        if (Request.QueryString[name] != null)
            retStr = Request.QueryString[name];
        return retStr;
    }
    #endregion
}
