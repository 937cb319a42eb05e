namespace ZendeLin.Web.admin.weike
{
    public partial class article_list
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.LinkButton btnSave;
        protected global::System.Web.UI.WebControls.LinkButton btnDelete;
        protected global::System.Web.UI.WebControls.DropDownList ddlMove;
        protected global::System.Web.UI.WebControls.DropDownList ddlCategoryId;
        protected global::System.Web.UI.WebControls.DropDownList ddlProperty;
        protected global::System.Web.UI.WebControls.DropDownList ddlChannel;
        protected global::System.Web.UI.WebControls.TextBox txtKeywords;
        protected global::System.Web.UI.WebControls.LinkButton lbtnSearch;
        protected global::System.Web.UI.WebControls.LinkButton lbtnViewImg;
        protected global::System.Web.UI.WebControls.LinkButton lbtnViewTxt;
        protected global::System.Web.UI.WebControls.Repeater rptList1;
        protected global::System.Web.UI.WebControls.Repeater rptList2;
        protected global::System.Web.UI.WebControls.TextBox txtPageNum;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl PageContent;
    }
}
