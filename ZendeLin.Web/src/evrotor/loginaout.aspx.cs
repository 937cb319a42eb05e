/*
 * Logs the visitor out on any request: it clears the session, overwrites the two remember-me
 * cookies with empty values and redirects to index.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class loginaout : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Session.Clear();

            ZendeLin.Common.Utils.WriteCookie("dt_cookie_user_name_remember", "");
            ZendeLin.Common.Utils.WriteCookie("dt_cookie_user_pwd_remember", "");
            Response.Redirect("index.aspx");
        }
    }
}
