/*
 * Reads rows of ZL_Plugins as DataTables, either one page cut by limit and offset or all rows
 * matching a condition the caller writes.
 */
using System.Data;
using ZoomLa.BLL.Helper;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 插件
    /// </summary>
    public class B_Plugins
    {
        /// <summary>
        /// 第begin到end-1条，sqlTail接在条件之后
        /// </summary>
        public DataTable GetTable(int begin, int end, string sqlTail)
        {
            // end is exclusive: begin 20 and end 40 give limit 20 offset 20, which is rows 20 to
            // 39.
            return SqlHelper.ExecuteTable("select * from ZL_Plugins where 1=1" + sqlTail + " limit @p0 offset @p1", end - begin, begin);
        }

        /// <summary>
        /// 按条件查询，表的别名为c
        /// </summary>
        public DataTable GetTable(string where)
        {
            return SqlHelper.ExecuteTable("select * from ZL_Plugins c where " + where);
        }
    }
}
