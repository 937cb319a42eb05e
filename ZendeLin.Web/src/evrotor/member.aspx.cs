/*
 * Profile editing page for the signed-in user. A request with reqtype=2 only updates the avatar
 * and answers "success". Otherwise, the first load copies the user's record into the form through
 * Bind, and the submit button writes the form back. The first time a complete profile is saved,
 * exp and point each grow by 1000 and qq is set to "1" so the bonus is not repeated.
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
    public class member : UI.UserPage
    {
        #region 变量
        //文章配置信息
        protected internal ZendeLin.Model.siteconfig siteConfig;
        #endregion

        protected HtmlForm form1;
        protected header header;
        protected TextBox nickName;
        protected Shenfen Shenfen;
        protected City City;
        protected TextBox address;
        protected TextBox mobile;
        protected TextBox phone1;
        protected TextBox phone2;
        protected TextBox email;
        protected Button btnSubmit;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Avatar-only request: the HTML-stripped avatar value is saved and the response ends
            // before the form is built.
            if (Request.QueryString["reqtype"] == "2")
            {
                ZendeLin.BLL.users bll = new ZendeLin.BLL.users();
                ZendeLin.Model.users model = bll.GetModel(userModel.id);
                model.avatar = ZendeLin.Common.Utils.DropHTML(Request["avatar"]);
                bll.Update(model);
                Response.Write("success");
                Response.End();
                return;
            }
            siteConfig = new ZendeLin.BLL.siteconfig().loadConfig();
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }

        void Bind()
        {
            nickName.Text = userModel.nick_name;
            int s;
            // The msn field holds the Shenfen selection and area holds the City selection;
            // non-numeric values become 0.
            int.TryParse(userModel.msn, out s);
            this.Shenfen.SelectValue = s;
            int c;
            int.TryParse(userModel.area, out c);
            this.City.SelectValue = c;
            address.Text = userModel.address;
            mobile.Text = userModel.mobile;
            // The telephone is stored as two parts joined by one hyphen; any other shape leaves
            // both boxes untouched.
            if (userModel.telphone.Split('-').Length == 2)
            {
                phone1.Text = userModel.telphone.Split('-')[0];
                phone2.Text = userModel.telphone.Split('-')[1];
            }
            email.Text = userModel.email;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ZendeLin.BLL.users bll = new ZendeLin.BLL.users();
            ZendeLin.Model.users model = bll.GetModel(userModel.id);

            model.email = ZendeLin.Common.Utils.DropHTML(email.Text);
            model.nick_name = ZendeLin.Common.Utils.DropHTML(nickName.Text);
            model.telphone = ZendeLin.Common.Utils.DropHTML(phone1.Text + "-" + phone2.Text);
            model.mobile = ZendeLin.Common.Utils.DropHTML(mobile.Text);
            model.area = this.City.SelectValue.ToString();
            model.msn = this.Shenfen.SelectValue.ToString();
            model.address = address.Text;

            bool isv = false;
            // Incomplete profiles are still saved below, only without the bonus; area and msn are
            // 0 when the City or Shenfen control has no choice.
            if (string.IsNullOrEmpty(model.email) || string.IsNullOrEmpty(model.nick_name) || string.IsNullOrEmpty(model.telphone) || string.IsNullOrEmpty(model.mobile) || string.IsNullOrEmpty(model.address) || Convert.ToInt32(model.area) == 0
                     || Convert.ToInt32(model.msn) == 0)
            {
            }
            else
            {
                // qq marks that the bonus was paid, so saving again does not repeat it.
                if (model.qq != "1")
                {
                    isv = true;
                    model.exp += 1000;
                    model.point += 1000;
                    model.qq = "1";
                }
            }
            //保存到数据库
            if (bll.Update(model))
            {
                if (isv)
                {
                    JscriptMsg("保存成功，系统赠送您1000积分奖励！");
                }
                else
                {
                    // Without the bonus, the browser is sent on to member1.aspx.
                    JscriptMsg("保存成功！", "member1.aspx");
                }
                // Rebinding from the saved model refreshes the form, including the City and
                // Shenfen controls.
                userModel = model;
                Bind();
            }
            else
            {
                JscriptMsg("保存过程中发生错误！");
            }
        }
    }
}
