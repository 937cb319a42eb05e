/*
 * Hooks the ASP.NET application and session events. Only the error event has a body, and it logs
 * each unhandled request error as a warning through Log.
 */
using System;
using System.Web;
using System.Web.Security;
using PostSharp.Extensibility;
using ZendeLin.Common;

namespace ZendeLin.Web
{
    /// <summary>
    /// 全局功能函数类
    /// </summary>
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {

        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {
        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {


        }

        protected void Application_Error(object sender, EventArgs e)
        {
            Exception ex = null;
            // ASP.NET wraps an exception thrown in a page inside an HttpUnhandledException, so the
            // inner exception is logged when present. Only one level is unwrapped.
            if (Server.GetLastError().InnerException != null)
            {
                ex = Server.GetLastError().InnerException;
            }
            else
                ex = Server.GetLastError();
            // The error is logged but not cleared, so the platform's normal error response still
            // follows.
            Log.Warn(ex.ToString()); //程序发生的错误
        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
