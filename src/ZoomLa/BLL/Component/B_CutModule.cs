/*
 * Reads and adds ZL_CutModule rows, which SqlHelper maps to M_CutModule, and reads class titles
 * from ZL_CutModuleClass.
 */
using System;
using System.Collections.Generic;
using ZoomLa.BLL.Helper;
using ZoomLa.Model.Component;

namespace ZoomLa.BLL.Component
{
    /// <summary>
    /// 剪刀组件
    /// </summary>
    public class B_CutModule
    {
        public int AddBasic(M_CutModule mcm)
        {
            // Comid is the key, so it is left out of the insert columns; the return value is the
            // new row's id from last_insert_rowid.
            return SqlHelper.Insert("ZL_CutModule", "Comid", mcm);
        }

        public IList<M_CutModule> SelectAllByUiD(int uid)
        {
            return SqlHelper.ToList<M_CutModule>("select * from ZL_CutModule where ComUid=@p0 order by Comid", uid);
        }

        public M_CutModule SelectAllByCID(int comid)
        {
            return SqlHelper.First<M_CutModule>("select * from ZL_CutModule where Comid=@p0", comid);
        }

        public bool IsExist(int comid)
        {
            return SelectAllByCID(comid) != null;
        }

        /// <summary>
        /// 分类名称，没有该分类时为空串
        /// </summary>
        public string SelectClassTitle(int classId)
        {
            // When no ClassID matches, ExecuteScalar gives null, and Convert.ToString turns it
            // into an empty string; a NULL title (DBNull) also becomes an empty string.
            return Convert.ToString(SqlHelper.ExecuteScalar("select ClassTitle from ZL_CutModuleClass where ClassID=@p0", classId));
        }
    }
}
