namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_feedback
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
        protected global::System.Web.UI.WebControls.Label tagAction;
        protected global::System.Web.UI.WebControls.TextBox tagName;
        protected global::System.Web.UI.WebControls.TextBox tagMark;
        protected global::System.Web.UI.WebControls.TextBox tagContent;
        protected global::System.Web.UI.WebControls.TextBox tagSubContent;
        protected global::System.Web.UI.WebControls.RadioButtonList tagType;
        protected global::System.Web.UI.WebControls.TextBox tagNum;
        protected global::System.Web.UI.WebControls.TextBox tagTitleLen;
        protected global::System.Web.UI.WebControls.TextBox tagContentLen;
        protected global::System.Web.UI.WebControls.RadioButtonList tagTime;
        protected global::System.Web.UI.WebControls.Button saveLabel;
    }
}
