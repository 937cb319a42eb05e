using System;
using System.Web.UI;

namespace ZendeLin.Web.evrotor
{
    public class Login : Page
    {
        protected header2 header2;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
