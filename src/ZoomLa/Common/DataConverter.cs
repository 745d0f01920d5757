/*
 * Converts loose input to int, with 0 as the fallback.
 */
namespace ZoomLa.Common
{
    /// <summary>
    /// 数据转换
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// 转为整数，为空或不是数字时为0
        /// </summary>
        public static int CLng(object input)
        {
            int result;
            // The text is trimmed first, so " 42 " gives 42, while "abc", an empty string, or a
            // number beyond int range gives 0.
            if (input == null || !int.TryParse(input.ToString().Trim(), out result))
            {
                return 0;
            }
            return result;
        }
    }
}
