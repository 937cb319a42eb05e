namespace ZendeLin.Web.admin.dialog
{
    public partial class dialog_template_type
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater rptList;
    }
}
