/*
 * Admin dialog that lists the url_rewrite entries for "a_news" and "list" in a repeater and marks
 * the one whose type equals the templet_type query value. The query value is read on every
 * request, but binding happens only on first load, and isCurTemplet returns "this" for a match and
 * an empty string otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ZendeLin.BLL;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.dialog
{
    public partial class dialog_template_type : Page
    {
        private string templet_type = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            templet_type = DTRequest.GetQueryString("templet_type");
            if (!Page.IsPostBack)
            {
                RptBind();
            }
        }

        #region 绑定数据=================================
        private void RptBind()
        {
            rptList.DataSource = new url_rewrite().GetList("a_news", "list");
            rptList.DataBind();
        }
        #endregion

        public string isCurTemplet(string _type)
        {
            string retVal = string.Empty;
            if (Utils.strCompare(_type, templet_type))
                retVal = "this";
            return retVal;
        }
    }
}
