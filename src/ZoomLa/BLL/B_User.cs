/*
 * Looks up users in ZL_User through SqlHelper and reads only UserID and UserName into M_UserInfo.
 * The login check matches the UserState cookie's LoginName and Password values against UserName
 * and UserPwd. CheckIsLogin relies on that check and redirects to the LoginUrl app setting when no
 * row matches.
 */
using System.Data;
using System.Web;
using System.Web.Configuration;
using ZoomLa.BLL.Helper;
using ZoomLa.Model;

namespace ZoomLa.BLL
{
    /// <summary>
    /// 用户
    /// </summary>
    public class B_User
    {
        /// <summary>
        /// 当前登录用户：Cookie UserState的LoginName、Password与用户表相符，否则为null
        /// </summary>
        public M_UserInfo GetLogin()
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies["UserState"];
            // With no UserState cookie there is nothing to match, so the result is null and no
            // query runs.
            if (cookie == null)
            {
                return null;
            }
            return SqlHelper.First<M_UserInfo>("select UserID, UserName from ZL_User where UserName=@p0 and UserPwd=@p1", cookie["LoginName"], cookie["Password"]);
        }

        /// <summary>
        /// 未登录时转到登录页
        /// </summary>
        public void CheckIsLogin()
        {
            if (GetLogin() == null)
            {
                HttpContext.Current.Response.Redirect(WebConfigurationManager.AppSettings["LoginUrl"]);
            }
        }

        public M_UserInfo GetUserByUserID(int id)
        {
            return SqlHelper.First<M_UserInfo>("select UserID, UserName from ZL_User where UserID=@p0", id);
        }

        /// <summary>
        /// True when GetUserByUserID finds a row, because SqlHelper.First returns null when nothing
        /// matches.
        /// </summary>
        public bool IsExit(int id)
        {
            return GetUserByUserID(id) != null;
        }

        public DataTable GetUserInfos()
        {
            return SqlHelper.ExecuteTable("select UserID, UserName from ZL_User order by UserID");
        }
    }
}
