/*
 * Base class for member pages. OnInit turns the user id that the member Login page stores in the
 * session into userModel and redirects to Login.aspx when there is none. JscriptMsg queues an
 * alert, with an optional redirect.
 */
using System;

namespace ZendeLin.Web.UI
{
    /// <summary>
    /// 会员页面基类：要求已登录的用户
    /// </summary>
    public class UserPage : BasePage
    {
        /// <summary>
        /// 保存登录用户ID的Session名
        /// </summary>
        public const string SESSION_USER = "dt_session_user_info";
        /// <summary>
        /// 当前登录的用户
        /// </summary>
        protected ZendeLin.Model.users userModel;

        protected override void OnInit(EventArgs e)
        {
            // The cast expects the boxed int written at member login; any other type stored under
            // this key would throw.
            if (Session[SESSION_USER] != null)
            {
                userModel = new ZendeLin.BLL.users().GetModel((int)Session[SESSION_USER]);
            }
            if (userModel == null)
            {
                Response.Redirect("Login.aspx", true);
                return;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 输出js提示，有地址时随后转到该地址
        /// </summary>
        protected void JscriptMsg(string msgtitle, string url = "")
        {
            string script = "alert('" + msgtitle + "');";
            if (!string.IsNullOrEmpty(url))
            {
                script += "location.href='" + url + "';";
            }
            ClientScript.RegisterClientScriptBlock(Page.GetType(), "JsPrint", script, true);
        }
    }
}
