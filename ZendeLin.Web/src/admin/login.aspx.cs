/*
 * Signs a manager in from the two text boxes and shows each refusal in lblTip. On success it
 * issues the login through LoginInfo and returns to ReturnUrl or the default page.
 */
using System;
using System.Web.Security;
using System.Web.UI.WebControls;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin
{
    /// <summary>
    /// 管理员登录
    /// </summary>
    public class login : System.Web.UI.Page
    {
        protected TextBox txtUserName;
        protected TextBox txtPassword;
        protected Label lblTip;

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            string userName = txtUserName.Text.Trim();
            string userPwd = txtPassword.Text.Trim();
            if (userName == "" || userPwd == "")
            {
                lblTip.Text = "请输入用户名和密码！";
                return;
            }
            ZendeLin.Model.manager model = new ZendeLin.BLL.manager().GetModel(userName);
            // An unknown name and a wrong password get the same message. The entered password is
            // encrypted with that manager's salt and compared with the stored value.
            if (model == null || model.password != DESEncrypt.Encrypt(userPwd, model.salt))
            {
                lblTip.Text = "用户名或密码有误，请重试！";
                return;
            }
            if (model.is_lock == 1)
            {
                lblTip.Text = "用户尚未审核或已被锁定！";
                return;
            }
            // The second value packs role type and id, e.g. "1,7" for a role_type 1 manager with
            // id 7.
            LoginInfo.SignLogin(model.user_name, model.role_type + "," + model.id);
            Response.Redirect(Request.QueryString["ReturnUrl"] ?? FormsAuthentication.DefaultUrl);
        }
    }
}
