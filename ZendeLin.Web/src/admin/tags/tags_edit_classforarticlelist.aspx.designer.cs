namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_classforarticlelist
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.HiddenField hidID;
        protected global::System.Web.UI.WebControls.HiddenField hidType;
        protected global::System.Web.UI.WebControls.Label tagAction;
        protected global::System.Web.UI.WebControls.TextBox tagName;
        protected global::System.Web.UI.WebControls.RadioButtonList tagChannel;
        protected global::System.Web.UI.WebControls.RadioButtonList tagAttr;
        protected global::System.Web.UI.WebControls.TextBox tagsubContent;
        protected global::System.Web.UI.WebControls.TextBox tagTopNum;
        protected global::System.Web.UI.WebControls.TextBox tagTopTitleLen;
        protected global::System.Web.UI.WebControls.TextBox tagMark;
        protected global::System.Web.UI.WebControls.TextBox tagContent;
        protected global::System.Web.UI.WebControls.DropDownList ddlPointed;
        protected global::System.Web.UI.WebControls.CheckBox tagSubClass;
        protected global::System.Web.UI.WebControls.RadioButtonList tagOrder;
        protected global::System.Web.UI.WebControls.TextBox tagNum;
        protected global::System.Web.UI.WebControls.TextBox tagTitleLen;
        protected global::System.Web.UI.WebControls.TextBox tagContentLen;
        protected global::System.Web.UI.WebControls.RadioButtonList tagTime;
        protected global::System.Web.UI.WebControls.Button saveLabel;
    }
}
