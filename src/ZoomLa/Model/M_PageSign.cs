/*
 * Entity for ZL_PageSign rows; B_PageSign inserts it with Id as the key, so the database assigns
 * Id.
 */
namespace ZoomLa.Model.User
{
    /// <summary>
    /// 页签
    /// </summary>
    public class M_PageSign
    {
        public int Id { get; set; }
        public int Uid { get; set; }
        /// <summary>页签名称</summary>
        public string PageSign { get; set; }
        /// <summary>0为剪刀页签，1为截屏页签</summary>
        public int PageType { get; set; }
    }
}
