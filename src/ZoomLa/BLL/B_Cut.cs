/*
 * Stores a user's clips in the ZL_Cut table through SqlHelper. Each clip belongs to a user (Uid)
 * and a tab (MenuID), and is placed by a column (LevelCut) and a row order (VerticalCut). AddCut
 * appends a clip at the end of its tab, and UpdateMove and UpdateIds reorder clips. The batch
 * update and delete methods take comma-separated id strings, and all of them pass through
 * ExecuteForIds.
 */
using System;
using System.Collections.Generic;
using ZoomLa.BLL.Helper;
using ZoomLa.Model.User;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 剪刀
    /// </summary>
    public class B_Cut
    {
        /// <summary>
        /// 添加剪刀，排在其页签的最后
        /// </summary>
        public int AddCut(M_Cut cut)
        {
            // The next row order is one past the largest in this user's tab, or 0 for the tab's
            // first clip; for example, existing orders 0, 1 and 2 give 3. It is set on the object
            // before Insert so the saved row carries it.
            cut.VerticalCut = Convert.ToInt32(SqlHelper.ExecuteScalar("select ifnull(max(VerticalCut) + 1, 0) from ZL_Cut where Uid=@p0 and MenuID=@p1", cut.Uid, cut.MenuID));
            return SqlHelper.Insert("ZL_Cut", "Id", cut);
        }

        /// <summary>
        /// 用户的剪刀，sqlTail接在条件之后
        /// </summary>
        public IList<M_Cut> SeachCutAll(int uid, string sqlTail)
        {
            return SqlHelper.ToList<M_Cut>("select * from ZL_Cut where Uid=@p0" + sqlTail, uid);
        }

        public M_Cut SeachByID(int id)
        {
            return SqlHelper.First<M_Cut>("select * from ZL_Cut where Id=@p0", id);
        }

        /// <summary>
        /// 用户的剪刀，最近更新的在前
        /// </summary>
        public IList<M_Cut> SeachCutByUserName(string userName)
        {
            return SqlHelper.ToList<M_Cut>("select c.* from ZL_Cut c join ZL_User u on c.Uid=u.UserID where u.UserName=@p0 order by c.UpdateTime desc", userName);
        }

        public int Update(M_Cut cut)
        {
            return SqlHelper.Update("ZL_Cut", "Id", cut);
        }

        /// <summary>
        /// 批量显示或隐藏，ids以逗号分隔
        /// </summary>
        public int Update(int isVisble, string ids)
        {
            return ExecuteForIds("update ZL_Cut set IsVisble=@p0 where Id in ", ids, isVisble);
        }

        /// <summary>
        /// 批量删除，ids以逗号分隔
        /// </summary>
        public int DeleteCut(string ids)
        {
            return ExecuteForIds("delete from ZL_Cut where Id in ", ids);
        }

        public int DeleteCut(int id)
        {
            return SqlHelper.ExecuteNonQuery("delete from ZL_Cut where Id=@p0", id);
        }

        /// <summary>
        /// 删除页签的剪刀
        /// </summary>
        public int DeleteCutJQ(int menuId)
        {
            return SqlHelper.ExecuteNonQuery("delete from ZL_Cut where MenuID=@p0", menuId);
        }

        public bool IsExist(int id)
        {
            return SeachByID(id) != null;
        }

        /// <summary>
        /// 移动剪刀到x列y行
        /// </summary>
        public int UpdateMove(int id, int x, int y)
        {
            return SqlHelper.ExecuteNonQuery("update ZL_Cut set LevelCut=@p0, VerticalCut=@p1 where Id=@p2", x, y, id);
        }

        /// <summary>
        /// ids中用户uid的剪刀顺序加n
        /// </summary>
        public int UpdateIds(string ids, int n, int uid)
        {
            // The Uid condition limits the shift to clips that user owns, whatever ids lists.
            return ExecuteForIds("update ZL_Cut set VerticalCut=VerticalCut+@p0 where Uid=@p1 and Id in ", ids, n, uid);
        }

        private int ExecuteForIds(string sql, string ids, params object[] args)
        {
            string list = SqlHelper.IdList(ids);
            // When IdList yields nothing, no statement runs and 0 is returned, so an empty id
            // string never produces an empty "in ()" clause.
            if (list.Length == 0)
            {
                return 0;
            }
            return SqlHelper.ExecuteNonQuery(sql + "(" + list + ")", args);
        }
    }
}
