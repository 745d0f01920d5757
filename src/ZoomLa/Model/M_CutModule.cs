/*
 * B_CutModule reads and writes this entity, and SqlHelper.Insert uses each public property except
 * Comid as a column name, so every name must match a ZL_CutModule column.
 */
using System;

namespace ZoomLa.Model.Component
{
    /// <summary>
    /// 剪刀组件
    /// </summary>
    public class M_CutModule
    {
        /// <summary>
        /// Comid is the key, and the database assigns it on insert.
        /// </summary>
        public int Comid { get; set; }
        public int ComUid { get; set; }
        public string Comtitle { get; set; }
        public string ComUrl { get; set; }
        public string ComImg { get; set; }
        public int Comclassid { get; set; }
        public string ComType { get; set; }
        public DateTime ComDateTitle { get; set; }
        public int PositionTop { get; set; }
        public int PositionLeft { get; set; }
        public int PositionWidth { get; set; }
        public int PositionHeight { get; set; }
    }
}
