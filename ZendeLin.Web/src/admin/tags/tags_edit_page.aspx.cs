/*
 * Page_Load is empty, so this page adds nothing to System.Web.UI.Page beyond declaring form1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.tags
{
    public class tags_edit_page : System.Web.UI.Page
    {        
        #region 页面控件声明=================================

        protected HtmlForm form1;

        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
