/*
 * Holds only the UserID and UserName columns that B_User selects from ZL_User.
 */
namespace ZoomLa.Model
{
    /// <summary>
    /// 用户
    /// </summary>
    public class M_UserInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
    }
}
