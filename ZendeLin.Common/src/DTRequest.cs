/*
 * Reads query string and form values of the current HTTP request. Every method returns "" or a
 * default instead of null, so callers need no null checks. It must run inside a request, since it
 * uses HttpContext.Current.
 */
using System.Web;

namespace ZendeLin.Common
{
    /// <summary>
    /// Request操作类
    /// </summary>
    public static class DTRequest
    {
        /// <summary>
        /// 获得指定Url参数的值
        /// </summary>
        public static string GetQueryString(string strName)
        {
            // A parameter that is missing from the URL comes back as "".
            return HttpContext.Current.Request.QueryString[strName] ?? "";
        }

        /// <summary>
        /// 获得指定表单参数的值
        /// </summary>
        public static string GetFormString(string strName)
        {
            return HttpContext.Current.Request.Form[strName] ?? "";
        }

        /// <summary>
        /// 获得Url或表单参数的值, 先判断Url参数是否为空字符串, 如为空则返回表单参数的值
        /// </summary>
        public static string GetString(string strName)
        {
            string value = GetQueryString(strName);
            // A query parameter that is absent or empty falls back to the form value of the same
            // name.
            return value == "" ? GetFormString(strName) : value;
        }

        /// <summary>
        /// 获得指定Url参数的int类型值
        /// </summary>
        public static int GetQueryInt(string strName, int defValue = 0)
        {
            // Non-numeric or missing values give defValue; for example, ?page=abc with the default
            // 0 returns 0.
            return Utils.StrToInt(GetQueryString(strName), defValue);
        }
    }
}
