/*
 * Wraps Mono.Data.Sqlite for the BLL classes. Each query opens its own connection to the file
 * named by the DbPath app setting (mapped with HostingEnvironment.MapPath), runs one command, and
 * closes the connection. Arguments bind by position to @p0, @p1 and so on. ExecuteTable feeds
 * ToList, which fills entities by matching column names to property names, and First takes
 * ToList's first item. Insert and Update build their SQL from the model's public properties.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Web.Configuration;
using System.Web.Hosting;
using Mono.Data.Sqlite;

namespace ZoomLa.BLL.Helper
{
    /// <summary>
    /// 数据库操作，库文件由web.config的DbPath指定，参数依次为@p0、@p1……
    /// </summary>
    public static class SqlHelper
    {
        private static SqliteConnection Open()
        {
            SqliteConnection conn = new SqliteConnection("Data Source=" + HostingEnvironment.MapPath(WebConfigurationManager.AppSettings["DbPath"]));
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            for (int i = 0; i < args.Length; i++)
            {
                // Names follow argument position, so the SQL must use @p0 for args[0] and @p1 for
                // args[1]; for example, First(sql, "a", "b") binds "a" to @p0 and "b" to @p1.
                cmd.Parameters.AddWithValue("@p" + i, args[i]);
            }
            return cmd;
        }

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            {
                return Command(conn, sql, args).ExecuteScalar();
            }
        }

        public static DataTable ExecuteTable(string sql, params object[] args)
        {
            using (SqliteConnection conn = Open())
            {
                DataTable dt = new DataTable();
                // The reader is fully loaded while the connection is still open, so the returned
                // DataTable stays usable after the using block disposes the connection.
                dt.Load(Command(conn, sql, args).ExecuteReader());
                return dt;
            }
        }

        /// <summary>
        /// 查询结果按列名填入实体
        /// </summary>
        public static List<T> ToList<T>(string sql, params object[] args) where T : new()
        {
            List<T> list = new List<T>();
            foreach (DataRow row in ExecuteTable(sql, args).Rows)
            {
                T model = new T();
                foreach (DataColumn col in row.Table.Columns)
                {
                    // IgnoreCase lets a column named userid fill the property UserID; a column
                    // with no matching property is skipped.
                    PropertyInfo prop = typeof(T).GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    // DBNull values are skipped, so the property keeps the default value it got
                    // from new T().
                    if (prop != null && row[col] != DBNull.Value)
                    {
                        // ChangeType converts the stored value to the property's type, for
                        // instance a long to an int; a value it cannot convert throws.
                        prop.SetValue(model, Convert.ChangeType(row[col], prop.PropertyType), null);
                    }
                }
                list.Add(model);
            }
            return list;
        }

        /// <summary>
        /// 第一条记录，没有则为null
        /// </summary>
        public static T First<T>(string sql, params object[] args) where T : class, new()
        {
            return ToList<T>(sql, args).FirstOrDefault();
        }

        /// <summary>
        /// 插入实体（主键除外），返回新记录的ID
        /// </summary>
        public static int Insert(string table, string key, object model)
        {
            // Every public property except the key becomes a column. The comparison with key is
            // case-sensitive.
            PropertyInfo[] props = model.GetType().GetProperties().Where(p => p.Name != key).ToArray();
            // Both lists come from the same props array, so column i always pairs with @pi; with
            // Uid, PageSign and PageType this gives "(Uid,PageSign,PageType) values
            // (@p0,@p1,@p2)".
            string sql = "insert into " + table + " (" + string.Join(",", props.Select(p => p.Name)) + ") values ("
                + string.Join(",", props.Select((p, i) => "@p" + i)) + "); select last_insert_rowid();";
            // The select runs on the same connection right after the insert, so last_insert_rowid
            // gives this row's id.
            return Convert.ToInt32(ExecuteScalar(sql, props.Select(p => p.GetValue(model, null)).ToArray()));
        }

        /// <summary>
        /// 按主键更新实体，返回受影响的行数
        /// </summary>
        public static int Update(string table, string key, object model)
        {
            PropertyInfo[] props = model.GetType().GetProperties().Where(p => p.Name != key).ToArray();
            // The key is bound last as @pN, where N is the number of non-key properties; three
            // non-key properties give "where Id=@p3".
            string sql = "update " + table + " set " + string.Join(",", props.Select((p, i) => p.Name + "=@p" + i)) + " where " + key + "=@p" + props.Length;
            return ExecuteNonQuery(sql, props.Select(p => p.GetValue(model, null)).Concat(new[] { model.GetType().GetProperty(key).GetValue(model, null) }).ToArray());
        }

        /// <summary>
        /// 逗号分隔的ID串，只留下其中的数字
        /// </summary>
        public static string IdList(string ids)
        {
            // Each trimmed, non-empty piece goes through CLng, so " 3, x,,7" becomes "3,0,7", and
            // null gives an empty string.
            return string.Join(",", (ids ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).Select(s => ZoomLa.Common.DataConverter.CLng(s)));
        }
    }
}
