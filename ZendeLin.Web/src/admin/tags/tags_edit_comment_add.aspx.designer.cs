namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_comment_add
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.HiddenField hidID;

        protected global::System.Web.UI.WebControls.Label tagAction;

        protected global::System.Web.UI.WebControls.TextBox tagName;

        protected global::System.Web.UI.WebControls.TextBox tagMark;

        protected global::System.Web.UI.WebControls.TextBox tagContent;

        protected global::System.Web.UI.WebControls.Button saveLabel;
    }
}
