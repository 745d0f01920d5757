/*
 * Static page helpers: one writes an error list with a back link and stops the response, the other
 * lets only http and https URLs into an HTML attribute.
 */
using System.Text.RegularExpressions;
using System.Web;

namespace ZoomLa.Common
{
    public static class function
    {
        /// <summary>
        /// 输出错误信息和返回链接，并结束页面
        /// </summary>
        public static void WriteErrMsg(string msg, string returnUrl)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Write("<ul>" + msg + "</ul><a href='" + returnUrl + "'>返回</a>");
            response.End();
        }

        /// <summary>
        /// 写入HTML属性的网址：http、https网址编码后返回，其他（如javascript:）为空串
        /// </summary>
        public static string UrlAttribute(string url)
        {
            // Null is treated as no match; for example, javascript:void(0) gives an empty string.
            return Regex.IsMatch(url ?? "", "^https?://", RegexOptions.IgnoreCase) ? HttpUtility.HtmlAttributeEncode(url) : "";
        }
    }
}
