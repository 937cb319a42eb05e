/*
 * Page code-behind that copies the type and skinName query-string values into public fields on
 * every load, postbacks included.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using ZendeLin.Common;
using ZendeLin.BLL;
using ZendeLin.Model;

namespace ZendeLin.Web.admin.dialog
{
    public class dialog_templet_upload : System.Web.UI.Page
    {
        public string type;
        public string skinName;
        protected void Page_Load(object sender, EventArgs e)
        {
            type = DTRequest.GetQueryString("type");
            skinName = DTRequest.GetQueryString("skinName");
        }
    }
}
