/*
 * Signs a member in by checking the entered password against the user's salted stored value and
 * keeping the user id in the session that UserPage reads.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ZendeLin.Web.evrotor
{
    public class Login : Page
    {
        protected header2 header2;
        protected TextBox txtUserName;
        protected TextBox txtPassword;
        protected Label lblTip;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ZendeLin.Model.users model = new ZendeLin.BLL.users().GetModel(txtUserName.Text.Trim());
            if (model == null || model.password != ZendeLin.Common.DESEncrypt.Encrypt(txtPassword.Text.Trim(), model.salt))
            {
                lblTip.Text = "用户名或密码有误，请重试！";
                return;
            }
            // The id is stored as an int because UserPage casts the session value straight to int.
            Session[UI.UserPage.SESSION_USER] = model.id;
            Response.Redirect("member.aspx");
        }
    }
}
