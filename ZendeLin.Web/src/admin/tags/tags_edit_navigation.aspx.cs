/*
 * Creates or edits a navigation template tag and stores it as a record with its settings and
 * generated template code. Page_Load reads action, type and channel from the query string. On
 * first load it fills the parent-category list and, for Edit, loads the stored tag. The settings
 * travel as eight '§'-separated fields, written by saveLabel_Click and read back by GetInfo in the
 * same order. saveLabel_Click also builds the context: a csharp block declaring three strings
 * named after the alias, followed by a write call that passes them to get_navigation_list.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.tags
{
    public class tags_edit_navigation : Web.UI.ManagePage
    {
        protected HtmlForm form1;
        protected Label tagAction;
        protected TextBox tagName;
        protected RadioButtonList tagSite;
        protected RadioButtonList tagChannel;
        protected TextBox tagCss;
        protected TextBox tagNick;
        protected TextBox tagContent;
        protected TextBox tagSubContent;
        protected RadioButtonList tagClassID;
        protected Panel selectClassID;
        protected DropDownList ddlParentId;
        protected TextBox tagLevel;
        protected TextBox tagNum;
        protected TextBox tagTitleLen;
        protected Button saveLabel;

        private string action = string.Empty;
        private string tag_name = string.Empty;
        /// <summary>
        /// Tag type from the query string, copied into the saved model; Convert.ToInt32 throws if
        /// the value is not numeric.
        /// </summary>
        private int type = 0;
        private string labelID = string.Empty;
        private string siteID = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            siteID = this.tagSite.SelectedValue;
            channelID = this.tagChannel.SelectedValue;
            channel = DTRequest.GetQueryString("channel");
            // channel must be numeric too, and the same text is passed back in every redirect to
            // tags_list.aspx.
            channel_id = Convert.ToInt32(channel);
            // Hidden on each request. Events run after Page_Load, so GetInfo or
            // tagClassID_SelectedIndexChanged can show it again in the same request.
            this.selectClassID.Visible = false;
            if (!Page.IsPostBack)
            {
                TreeBind(channel_id);
                if (action.Equals("Edit"))
                {
                    GetInfo();
                    tag_name = DTRequest.GetQueryString("tagname");
                    tagAction.Text = "修改";
                }
            }
        }

        /// <summary>
        /// 绑定栏目
        /// </summary>
        private void TreeBind(int _channel_id)
        {
            BLL.article_category bll = new BLL.article_category();
            DataTable dt = bll.GetList(0, _channel_id, 0);
            //绑定栏目
            this.ddlParentId.Items.Clear();
            // The "0" root entry lets a tag point at the top of the channel; a parent id restored
            // from the settings must match one of these values.
            this.ddlParentId.Items.Add(new ListItem("根栏目", "0"));
            foreach (DataRow dr in dt.Rows)
            {
                string _id = dr["id"].ToString();
                int _depth = int.Parse(dr["class_layer"].ToString());
                string _title = dr["title"].ToString().Trim();
                if (_depth == 1)
                {
                    this.ddlParentId.Items.Add(new ListItem(_title, _id));
                }
                else
                {
                    // Deeper categories get "├ " and a prefix from Utils.StringOfChar, built from
                    // class_layer minus 1 and a full-width space; layer 2 passes 1.
                    _title = "├ " + _title;
                    _title = Utils.StringOfChar((_depth - 1), "　") + _title;
                    this.ddlParentId.Items.Add(new ListItem(_title, _id));
                }
            }
        }

        private void GetInfo()
        {
            labelID = DTRequest.GetQueryString("id");
            BLL.tag bll = new BLL.tag();
            Model.tag model = new Model.tag();
            // The tag is fetched by its id column, using the id from the query string.
            model = bll.GetModel("id", labelID);

            Regex re = new Regex("(.*)<%(.*)get_category_menu\\(category_id,[\"'](.*)[\"']\\)%>");
            // Group 1 is the text between "{$ltcms_" and "}", so "{$ltcms_mainnav}" yields
            // "mainnav" for the name box.
            Regex reTagname = new Regex(@"\{\$ltcms_([\s\S]*?)\}");
            // Indexes follow the order written in saveLabel_Click: 0 class mode, 1 level, 2 count,
            // 3 title length, 4 site, 5 css, 6 alias, 7 parent id. The trailing separator adds an
            // empty ninth entry.
            string[] tagparameter = model.tagparameter.Split('§');
            siteID = tagparameter[4];
            //类型赋值
            this.tagName.Text = Utils.getTagContent(model.name, reTagname, 1);
            this.tagContent.Text = model.origin;
            this.tagSubContent.Text = model.suborigin;
            this.tagClassID.SelectedValue = tagparameter[0];
            // For the "select" mode the panel with the parent list is shown; other modes leave it
            // hidden.
            if (tagparameter[0] == "select")
            {
                this.selectClassID.Visible = true;
            }
            this.tagLevel.Text = tagparameter[1];
            this.tagNum.Text = tagparameter[2];
            this.tagTitleLen.Text = tagparameter[3];
            this.tagCss.Text = tagparameter[5];
            this.tagNick.Text = tagparameter[6];
            this.ddlParentId.SelectedValue = tagparameter[7];

        }

        protected void saveLabel_Click(object sender, EventArgs e)
        {
            Model.tag model = new Model.tag();
            StringBuilder sbContext = new StringBuilder();
            StringBuilder subContext = new StringBuilder();
            labelID = DTRequest.GetQueryString("id");

            string tagNick = this.tagNick.Text;
            // The alias becomes part of variable names in the generated code, so only word
            // characters are accepted.
            if (!Regex.IsMatch(tagNick, @"^\w+\z"))
            {
                JscriptMsg("标签别名只能包含字母、数字或下划线！", "back", "Error");
                return;
            }

            StringBuilder strtagparameter = new StringBuilder();
            strtagparameter.Append(this.tagClassID.SelectedValue + "§");
            strtagparameter.Append(this.tagLevel.Text + "§");
            strtagparameter.Append(this.tagNum.Text + "§");
            strtagparameter.Append(this.tagTitleLen.Text + "§");
            strtagparameter.Append(this.tagSite.SelectedValue + "§");
            strtagparameter.Append(this.tagCss.Text + "§");
            strtagparameter.Append(tagNick + "§");
            strtagparameter.Append(this.ddlParentId.SelectedValue + "§");
            // The stored name wraps the entered name as "{$ltcms_name}", the form GetInfo strips
            // off again.
            model.name = "{$ltcms_" + tagName.Text + "}";
            model.nick = tagNick;
            model.origin = this.tagContent.Text;
            model.suborigin = this.tagSubContent.Text;
            sbContext.Append("<%csharp%>");
            // Double quotes become § so the content cannot end the string literal. For example,
            // alias "main" declares nav_Tag_main, nav_subTag_main and nav_Para_main.
            sbContext.Append(string.Format("string nav_Tag_{0}=\"{1}\";\r\n", tagNick, this.tagContent.Text.Replace("\"", "§")));
            sbContext.Append(string.Format("string nav_subTag_{0}=\"{1}\";\r\n", tagNick, this.tagSubContent.Text.Replace("\"", "§")));
            sbContext.Append(string.Format("string nav_Para_{0}=\"{1}\";\r\n", tagNick, strtagparameter.ToString().Replace("\"", "§")));
            sbContext.Append("<%/csharp%>");
            // The write call passes the three strings declared above, found by the same alias,
            // together with channel_id and category_id.
            sbContext.Append(string.Format("<%write get_navigation_list(nav_Tag_{0},nav_subTag_{0},nav_Para_{0},channel_id,category_id)%>", tagNick));

            model.context = sbContext.ToString();
            model.tagparameter = strtagparameter.ToString();
            model.type = this.type;
            model.addtime = DateTime.Now;
            BLL.tag bll = new BLL.tag();

            if (action.Equals("Add"))
            {
                // A new tag gets a generated id from Utils.GetRamCode; Edit keeps the id from the
                // query string.
                model.id = Utils.GetRamCode();
                if (bll.Add(model))
                {
                    JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            else if (action.Equals("Edit"))
            {
                model.id = labelID;
                if (bll.Update(model, model.id))
                {
                    JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
        
            // Called after the save, whichever branch ran and whatever its result.
            tag_markAspx();
        }

        /// <summary>
        /// Choosing "select" shows the parent-category panel; any other mode hides it.
        /// </summary>
        protected void tagClassID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tagClassID.SelectedValue == "select")
            {
                this.selectClassID.Visible = true;
            }
            else
            {
                this.selectClassID.Visible = false;
            }
        }
    }
}
