/*
 * Registration page for an institution account. Page_Load loads the site config, and the submit
 * button builds a manager record from the form, with role 3 and is_lock 1, and adds it through the
 * manager business layer. The result is shown by a script alert registered on the page; on success
 * the alert is followed by a redirect to the admin login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web
{
    public class houtai : System.Web.UI.Page
    {
        #region 变量
        //文章配置信息
        protected internal ZendeLin.Model.siteconfig siteConfig;
        #endregion

        protected HtmlForm form1;
        protected ZendeLin.Web.evrotor.header header;
        protected HtmlInputText username;
        protected HtmlInputPassword password;
        protected HtmlInputPassword password1;
        protected HtmlInputText mechanismName;
        protected HtmlInputText legalPersonName;
        protected TextBox txtLegalPersonCardId1;
        protected TextBox txtLegalPersonCardId2;
        protected TextBox txtLicense;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel1;
        protected ZendeLin.Web.evrotor.City City;
        protected HtmlInputText address;
        protected HtmlInputText mobile;
        protected HtmlInputText phone1;
        protected HtmlInputText phone2;
        protected HtmlInputText email;
        protected HtmlInputText schooleScale;
        protected HtmlTextArea chooleContent;
        protected Button Button1;
        protected ZendeLin.Web.evrotor.footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            siteConfig = new ZendeLin.BLL.siteconfig().loadConfig();
        }


        /// <summary>
        /// 提交按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // DoAdd returns false both for an existing user name and for a failed insert, so both
            // cases show the same error message.
            if (DoAdd() == false)
            {
                JscriptMsg("保存过程中发生错误！", "");
                return;
            }
            else
            {
                JscriptMsg("恭喜您注册成功，请等待管理员审核！", "../admin/login.aspx");
            }
        }

        /// <summary>
        /// 输出js提示
        /// </summary>
        /// <param name="msgtitle">信息标题，留空则不输出</param>
        /// <param name="url">连接页面，留空则输出关闭计时器</param>
        protected void JscriptMsg(string msgtitle, string url = "")
        {
            // Builds alert with the message, plus a location.href assignment when url is not
            // empty; the message and url are inserted into the script as given.
            ClientScript.RegisterClientScriptBlock(this.Page.GetType(), "JsPrint",
                "alert('" + msgtitle + "');" + (string.IsNullOrEmpty(url) ? "" : "location.href='" + url + "';"), true);
        }

        /// <summary>
        /// 添加一条机构注册数据
        /// </summary>
        private bool DoAdd()
        {
            ZendeLin.Model.manager model = new ZendeLin.Model.manager();
            ZendeLin.BLL.manager bll = new ZendeLin.BLL.manager();


            //角色设置为会员
            model.role_id =3;
            // The role type is copied from role 3's stored record.
            model.role_type = new ZendeLin.BLL.manager_role().GetModel(model.role_id).role_type;
            // The account stays locked after registration, and the success message tells the user
            // to wait for approval.
            model.is_lock = 1;//待审核

            //检查用户名是否存在
            if (bll.Exists(username.Value.Trim()))
            {
                // The check uses the trimmed name, the same value that is stored below.
                return false;
            }
            //基本信息
            model.user_name = username.Value.Trim();
            // A fresh six-character salt per account is passed with the password to
            // DESEncrypt.Encrypt, so the stored value depends on both.
            model.salt = ZendeLin.Common.Utils.GetCheckCode(6);
            model.password = ZendeLin.Common.DESEncrypt.Encrypt(password.Value.Trim(), model.salt);
            model.real_name = mechanismName.Value.Trim();
            model.telephone = mobile.Value.Trim();
            model.email = email.Value.Trim();
            model.add_time = DateTime.Now;

            //特有注册信息
            model.LegalPersonName = legalPersonName.Value.Trim();
            // The two ID-card fields are stored joined with "^" between them.
            model.LegalPersonCardId = txtLegalPersonCardId1.Text.Trim() + "^" + txtLegalPersonCardId2.Text.Trim();
            model.License = txtLicense.Text.Trim();
            // The deepest region chosen in the City control, or 0 if none is chosen.
            model.City = City.SelectValue;
            model.Address = address.Value.Trim();
            // The two phone parts are joined with no separator.
            model.Phone = phone1.Value.Trim() + phone2.Value.Trim();
            model.SchooleScale = schooleScale.Value.Trim();
            model.ChooleContent = chooleContent.Value.Trim();


            //保存到数据库
            if (bll.Add(model) > 0)
            {
                return true;
            }
            return false;
        }
    }
}
