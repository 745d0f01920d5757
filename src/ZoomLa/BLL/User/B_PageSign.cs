/*
 * Manages a user's ZL_PageSign rows through SqlHelper. It adds rows with Insert, counts and lists
 * them by Uid or Id, renames a row's PageSign by Id, and deletes by Id.
 */
using System;
using System.Collections.Generic;
using ZoomLa.BLL.Helper;
using ZoomLa.Model.User;

namespace ZoomLa.BLL.User
{
    /// <summary>
    /// 页签
    /// </summary>
    public class B_PageSign
    {
        /// <summary>
        /// 添加页签，返回其ID
        /// </summary>
        public int AddPsignID(M_PageSign ms)
        {
            // Id is the key, so it is not inserted; the returned int is the id that the database
            // assigned.
            return SqlHelper.Insert("ZL_PageSign", "Id", ms);
        }

        /// <summary>
        /// 用户是否有页签
        /// </summary>
        public bool IsExit(int uid)
        {
            // The argument is matched against Uid, so this counts the user's rows; any count above
            // zero gives true.
            return Convert.ToInt32(SqlHelper.ExecuteScalar("select count(*) from ZL_PageSign where Uid=@p0", uid)) > 0;
        }

        public IList<M_PageSign> SeachByUid(int uid)
        {
            return SqlHelper.ToList<M_PageSign>("select * from ZL_PageSign where Uid=@p0 order by Id", uid);
        }

        public IList<M_PageSign> SearchByIdType(int id)
        {
            // Returns an empty list when no row has this Id.
            return SqlHelper.ToList<M_PageSign>("select * from ZL_PageSign where Id=@p0", id);
        }

        public int Update(int id, string title)
        {
            // Returns the number of affected rows, which is 0 when no row has that Id.
            return SqlHelper.ExecuteNonQuery("update ZL_PageSign set PageSign=@p0 where Id=@p1", title, id);
        }

        public int DelPsign(int id)
        {
            // Returns the number of deleted rows, which is 0 when no row has that Id.
            return SqlHelper.ExecuteNonQuery("delete from ZL_PageSign where Id=@p0", id);
        }
    }
}
