/*
 * Issues, checks and clears forms-authentication login state for the current HTTP request.
 * SignLogin puts a user name and a data string into an encrypted ticket in the forms cookie.
 * getUserInfo decrypts that cookie and reads the role type and then the user id from the
 * comma-separated data, so callers must write the data in that order.
 */
using System;
using System.Web;
using System.Web.Security;
using ZendeLin.Web.UI;
using ZendeLin.Common;

namespace ZendeLin.Web.UI
{
    public class LoginInfo
    {
        /// <summary>
        /// Default ticket lifetime, used when SignLogin receives an expires of 0.
        /// </summary>
        private const int _SEVEN_DAY_MINUTES = 7 * 24 * 60;   //7天换算成分钟

        public static void SignLogin(string UserName, string UserInfo, int expires = 0)
        {
            //创建Cookie
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, UserName, DateTime.Now, DateTime.Now.AddMinutes(expires == 0 ? _SEVEN_DAY_MINUTES : expires), true, UserInfo);
            // With expires 0 the persistent ticket lasts 10080 minutes; otherwise it lasts expires
            // minutes.
            string cookieValue = FormsAuthentication.Encrypt(ticket);
            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, cookieValue);
            // At 0 the cookie has no Expires and ends with the browser session, even though the
            // ticket inside allows seven days.
            if (expires > 0) //会话Cookie无需设置过期时间
            {
                cookie.Expires = DateTime.Now.AddMinutes(expires);
            }
            // HttpOnly keeps the ticket cookie away from client-side script.
            cookie.HttpOnly = true;
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public static bool IsAdminLogin()
        {
            HttpContext contex = HttpContext.Current;
            if (contex != null)
            {
                return contex.User.Identity.IsAuthenticated;
            }
            else
            {
                Log.Error("HttpContext.Current:" + contex);
                return false;
            }
        }

        public static string CurrentUserName()
        {
            HttpContext context = HttpContext.Current;
            return context.User.Identity.Name;
        }

        /// <summary>
        /// 退出登录
        /// </summary>
        public static void Logout()
        {
            FormsAuthentication.SignOut();
        }

        /// <summary>
        /// Returns null when the user is not authenticated. For example, data "2,15" gives
        /// role_type 2 and user_id 15. With fewer than two parts, both fields stay 0. int.Parse
        /// throws on a part that is not numeric.
        /// </summary>
        public static UserInfo getUserInfo()
        {
            UserInfo info = null;
            if (IsAdminLogin()) 
            {
                info = new UserInfo();
                HttpCookie authCookie = HttpContext.Current.Request.Cookies[FormsAuthentication.FormsCookieName];
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(authCookie.Value);
                string[] strArr= Utils.SplitString(ticket.UserData, ",");
                if (strArr.Length > 1) 
                {
                    info.role_type = int.Parse(strArr[0]);
                    info.user_id= int.Parse(strArr[1]);
                }
            }
            return info;
        }
    }   
}
