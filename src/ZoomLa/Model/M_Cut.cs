/*
 * A plain data class with no behavior: an Id and Uid, a title and URL, four position integers, a
 * visibility flag, UpdateTime, and several int links.
 */
using System;

namespace ZoomLa.Model.User
{
    /// <summary>
    /// 剪刀
    /// </summary>
    public class M_Cut
    {
        public int Id { get; set; }
        public int Uid { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        /// <summary>
        /// The four Position values are plain ints; nothing in this class limits their range.
        /// </summary>
        public int PositionTop { get; set; }
        public int PositionLeft { get; set; }
        public int PositionWidth { get; set; }
        public int PositionHeight { get; set; }
        /// <summary>1为显示，0为隐藏</summary>
        public int IsVisble { get; set; }
        public DateTime UpdateTime { get; set; }
        public int PageId { get; set; }
        /// <summary>页签ID</summary>
        public int MenuID { get; set; }
        public int LevelCut { get; set; }
        /// <summary>页签内的顺序</summary>
        public int VerticalCut { get; set; }
    }
}
