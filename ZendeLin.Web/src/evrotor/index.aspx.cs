/*
 * Page code-behind that declares its form and its header2, Shenfen and footer controls, and runs
 * nothing on load.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class index : UI.BasePage
    {
        protected HtmlForm form1;
        protected header2 header2;
        protected Shenfen Shenfen;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
