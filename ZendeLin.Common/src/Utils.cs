/*
 * General helpers for the site: type conversion, string handling, random codes, URL building and
 * page links, cookies, and paths and files. Conversions return a default instead of throwing on
 * bad input. Cookie values are URL-encoded by WriteCookie and decoded by GetCookie, so the two
 * must be used as a pair. Path helpers accept virtual paths and map them through GetMapPath, which
 * works both inside a web request and outside one. CombUrlTxt and OutPageList share the __id__
 * marker for page numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace ZendeLin.Common
{
    /// <summary>
    /// 常用工具
    /// </summary>
    public static class Utils
    {
        #region 类型转换
        /// <summary>
        /// 将字符串转换为Int32类型
        /// </summary>
        public static int StrToInt(string str, int defValue)
        {
            int result;
            // Null, empty, non-numeric or out-of-range text gives defValue; surrounding spaces are
            // trimmed, so " 12 " gives 12 but "12.5" gives defValue.
            if (string.IsNullOrEmpty(str) || !int.TryParse(str.Trim(), out result))
            {
                return defValue;
            }
            return result;
        }

        /// <summary>
        /// 将字符串转换为日期类型，失败返回当前时间
        /// </summary>
        public static DateTime StrToDateTime(string str)
        {
            DateTime result;
            // Parses with the current culture; on failure it returns DateTime.Now, so a failed
            // parse looks the same as a valid current time.
            if (!string.IsNullOrEmpty(str) && DateTime.TryParse(str, out result))
            {
                return result;
            }
            return DateTime.Now;
        }

        /// <summary>
        /// 将泛型集合转换为DataTable，列名为属性名
        /// </summary>
        public static DataTable ToDataTable<T>(IList<T> list)
        {
            DataTable dt = new DataTable();
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            foreach (PropertyDescriptor prop in props)
            {
                // A Nullable property becomes a column of its underlying type, because DataColumn
                // does not accept Nullable types.
                dt.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            foreach (T item in list)
            {
                DataRow row = dt.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    // Null property values are stored as DBNull.
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                dt.Rows.Add(row);
            }
            return dt;
        }
        #endregion

        #region 字符串处理
        /// <summary>
        /// 分割字符串
        /// </summary>
        public static string[] SplitString(string strContent, string strSplit)
        {
            // Null or empty input gives a zero-length array rather than one empty element.
            if (string.IsNullOrEmpty(strContent))
            {
                return new string[0];
            }
            // Empty entries are kept, so "a,,b" split on "," gives "a", "" and "b".
            return strContent.Split(new string[] { strSplit }, StringSplitOptions.None);
        }

        /// <summary>
        /// 生成指定长度的重复字符串
        /// </summary>
        public static string StringOfChar(int strLong, string str)
        {
            StringBuilder sb = new StringBuilder();
            // A count of 0 or less gives an empty string; StringOfChar(3, "ab") gives "ababab".
            for (int i = 0; i < strLong; i++)
            {
                sb.Append(str);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 比较两个字符串(不区分大小写)
        /// </summary>
        public static bool strCompare(string str1, string str2)
        {
            // Two nulls compare equal; null against any string is false.
            return string.Equals(str1, str2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 去除HTML标记
        /// </summary>
        public static string DropHTML(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return "";
            }
            // Script elements are removed together with their contents before the other tags are
            // removed. Any leftover < or > characters are then dropped, so "<b>x</b> <y" gives "x
            // y".
            text = Regex.Replace(text, @"<script[\s\S]*?</script>", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return text.Replace("<", "").Replace(">", "").Trim();
        }

        /// <summary>
        /// 取得正则表达式指定分组的内容
        /// </summary>
        public static string getTagContent(string input, Regex regex, int groupIndex)
        {
            // Null input is matched as ""; a failed match, or a group that did not take part in
            // the match, gives "".
            Match match = regex.Match(input ?? "");
            return match.Success ? match.Groups[groupIndex].Value : "";
        }

        /// <summary>
        /// 生成随机验证码(数字和字母)
        /// </summary>
        public static string GetCheckCode(int codeCount)
        {
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < codeCount; i++)
            {
                // Each character is picked from 36 digits and uppercase letters; a codeCount of 0
                // or less gives "".
                sb.Append(chars[random.Next(chars.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 生成随机编号(时间加随机数)
        /// </summary>
        public static string GetRamCode()
        {
            // An 18-digit time stamp, down to ten-thousandths of a second, followed by a 4-digit
            // random number from 1000 to 9999, gives 22 characters.
            return DateTime.Now.ToString("yyyyMMddHHmmssffff") + random.Next(1000, 10000);
        }

        /// <summary>
        /// One Random instance is shared by both code generators.
        /// </summary>
        private static readonly Random random = new Random();
        #endregion

        #region URL处理
        /// <summary>
        /// 组合URL参数
        /// </summary>
        /// <param name="url">页面地址</param>
        /// <param name="keys">参数格式，如 id={0}&amp;page={1}</param>
        /// <param name="values">参数值</param>
        public static string CombUrlTxt(string url, string keys, params string[] values)
        {
            string[] encoded = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // "__id__" is left unencoded so that PageLink can replace it later; other values
                // are URL-encoded, and null becomes "".
                encoded[i] = values[i] == "__id__" ? values[i] : HttpUtility.UrlEncode(values[i] ?? "");
            }
            // For example, url "list.aspx", keys "id={0}&page={1}" and values "5" and "__id__"
            // give "list.aspx?id=5&page=__id__".
            string query = string.Format(keys, encoded);
            if (string.IsNullOrEmpty(query))
            {
                return url;
            }
            // Uses & instead of ? when the url already has a query string; an empty formatted
            // query returns url unchanged.
            return url + (url.IndexOf('?') < 0 ? "?" : "&") + query;
        }

        /// <summary>
        /// 返回分页页码HTML
        /// </summary>
        /// <param name="pageSize">页面大小</param>
        /// <param name="page">当前页</param>
        /// <param name="totalCount">总记录数</param>
        /// <param name="linkUrl">链接地址，__id__代表页码</param>
        /// <param name="n">中间页码数量</param>
        public static string OutPageList(int pageSize, int page, int totalCount, string linkUrl, int n)
        {
            if (pageSize <= 0 || totalCount <= 0)
            {
                return "";
            }
            // Ceiling division: 45 records with pageSize 10 give 5 pages.
            int pageCount = (totalCount + pageSize - 1) / pageSize;
            if (pageCount <= 1)
            {
                return "";
            }
            // Out-of-range page numbers are clamped to between 1 and pageCount.
            page = Math.Max(1, Math.Min(page, pageCount));
            StringBuilder sb = new StringBuilder();
            if (page > 1)
            {
                sb.Append(PageLink(linkUrl, page - 1, "«上一页"));
            }
            // Centers a window of n numbers on the current page; pageCount 20, page 10 and n 5
            // give pages 8 to 12.
            int start = Math.Max(1, page - n / 2);
            int end = Math.Min(pageCount, start + n - 1);
            // Near the end the window is shifted back to keep n numbers: page 19 first gives 17 to
            // 20, and then start becomes 16.
            start = Math.Max(1, end - n + 1);
            // The first page link is added when the window does not start at 1, with an ellipsis
            // only if pages are skipped.
            if (start > 1)
            {
                sb.Append(PageLink(linkUrl, 1, "1"));
                if (start > 2) sb.Append("<span>...</span>");
            }
            for (int i = start; i <= end; i++)
            {
                sb.Append(i == page ? "<span class=\"current\">" + i + "</span>" : PageLink(linkUrl, i, i.ToString()));
            }
            // In the same way, the last page link follows the window, with an ellipsis when a gap
            // remains.
            if (end < pageCount)
            {
                if (end < pageCount - 1) sb.Append("<span>...</span>");
                sb.Append(PageLink(linkUrl, pageCount, pageCount.ToString()));
            }
            if (page < pageCount)
            {
                sb.Append(PageLink(linkUrl, page + 1, "下一页»"));
            }
            return sb.ToString();
        }

        private static string PageLink(string linkUrl, int page, string text)
        {
            // Every __id__ in the link is replaced by the page number.
            return "<a href=\"" + linkUrl.Replace("__id__", page.ToString()) + "\">" + text + "</a>";
        }
        #endregion

        #region Cookie
        /// <summary>
        /// 写cookie值
        /// </summary>
        public static void WriteCookie(string strName, string strValue)
        {
            WriteCookie(strName, strValue, 0);
        }

        /// <summary>
        /// 写cookie值
        /// </summary>
        /// <param name="expires">过期时间(分钟)，0为会话cookie</param>
        public static void WriteCookie(string strName, string strValue, int expires)
        {
            // Only name, value and expiry are set; with expires 0 or less no expiry is set, so the
            // cookie lasts for the browser session.
            HttpCookie cookie = new HttpCookie(strName, HttpUtility.UrlEncode(strValue));
            if (expires > 0)
            {
                cookie.Expires = DateTime.Now.AddMinutes(expires);
            }
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// 读cookie值
        /// </summary>
        public static string GetCookie(string strName)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[strName];
            // A missing cookie gives ""; otherwise the value is URL-decoded, matching WriteCookie.
            return cookie == null ? "" : HttpUtility.UrlDecode(cookie.Value);
        }
        #endregion

        #region 文件操作
        /// <summary>
        /// 获得当前绝对路径
        /// </summary>
        public static string GetMapPath(string strPath)
        {
            // Backslashes are turned into slashes first, so Windows-style virtual paths also map.
            strPath = strPath.Replace("\\", "/");
            string result;
            if (HttpContext.Current != null)
            {
                result = HttpContext.Current.Server.MapPath(strPath);
            }
            else //非web程序引用
            {
                // Outside a request the leading ~ and / are stripped and the path is joined to the
                // application base directory, so "~/templates/a" falls under BaseDirectory.
                result = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath.TrimStart('~', '/'));
            }
            // A trailing slash in the input is kept as a directory separator, so callers such as
            // PageTemplate.Write can append a file name directly.
            if (strPath.EndsWith("/") && !result.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                result += Path.DirectorySeparatorChar;
            }
            return result;
        }

        /// <summary>
        /// 文件是否存在(虚拟路径)
        /// </summary>
        public static bool FileExists(string filePath)
        {
            return File.Exists(GetMapPath(filePath));
        }

        /// <summary>
        /// 删除文件(虚拟路径)
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            string fullpath = GetMapPath(filePath);
            if (File.Exists(fullpath))
            {
                File.Delete(fullpath);
            }
        }

        /// <summary>
        /// 删除目录下的所有空目录
        /// </summary>
        public static void DeleteEmplyDirectories(string path)
        {
            // A path that does not exist is ignored.
            if (!Directory.Exists(path))
            {
                return;
            }
            foreach (string dir in Directory.GetDirectories(path))
            {
                // Children are handled first, so a folder whose subfolders are all empty is itself
                // deleted in the same pass; the starting folder is never deleted.
                DeleteEmplyDirectories(dir);
                if (Directory.GetFileSystemEntries(dir).Length == 0)
                {
                    Directory.Delete(dir);
                }
            }
        }

        /// <summary>
        /// 返回文件名(含扩展名)
        /// </summary>
        public static string GetFileName(string filePath)
        {
            // With no slash, LastIndexOf returns -1 and the whole string is returned.
            return filePath.Substring(filePath.Replace("\\", "/").LastIndexOf('/') + 1);
        }

        /// <summary>
        /// 返回文件扩展名(不含点)
        /// </summary>
        public static string GetFileExt(string filePath)
        {
            string name = GetFileName(filePath);
            int index = name.LastIndexOf('.');
            // Only the last dot counts, so "a.tar.gz" gives "gz"; a name without a dot gives "",
            // and dots in folder names are ignored.
            return index < 0 ? "" : name.Substring(index + 1);
        }

        /// <summary>
        /// 返回文件大小(字节)，文件不存在返回0
        /// </summary>
        public static int GetFileSize(string filePath)
        {
            string fullpath = GetMapPath(filePath);
            // A missing file gives 0 instead of an exception.
            return File.Exists(fullpath) ? (int)new FileInfo(fullpath).Length : 0;
        }
        #endregion
    }
}
