/*
 * Builds and saves a template tag that renders a list of feedback entries, with optional replies
 * under each one. The seven form settings are packed into a '§'-separated parameter string, which
 * ShowInfo unpacks when editing. The raw template texts are stored next to the generated code.
 * DoAdd and DoEdit build the same output: GetRegular expands the #placeholders, the reply
 * sub-template is wrapped in a non-empty check and spliced in at #inloop, and everything is
 * wrapped in a set/loop block over the alias. saveLabel_Click validates the alias and numbers
 * before either method runs, because those values are written straight into the generated code.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZendeLin.Common;
using ZendeLin.BLL;
using ZendeLin.Model;
using System.Text.RegularExpressions;

namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_feedback : Web.UI.ManagePage
    {
        public string tags_name = string.Empty;
        string action = string.Empty;
        string channelID = string.Empty;
        Regex[] r = new Regex[4];
        string id = string.Empty;
        int type = 0;
        string channel = string.Empty;

        /// <summary>
        /// Runs on every request, postbacks included, so the save handler has action, id and
        /// channel. channel is kept as text for the return links and is also parsed into
        /// channel_id.
        /// </summary>
        protected void Page_Init(object sernder, EventArgs e)
        {

            action = DTRequest.GetQueryString("action"); //动作参数
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            id = DTRequest.GetQueryString("id"); //编辑参数
            channel = DTRequest.GetQueryString("channel"); //频道参数
            channel_id = Convert.ToInt32(channel);//频道ID

        }
        /// <summary>
        /// Only the first GET in edit mode fills the form from the stored tag; on postback the
        /// controls keep the values the user posted.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (action == DTEnums.ActionEnum.Edit.ToString())
                {
                    ShowInfo();
                    tagAction.Text = "修改";
                }

            }
        }

        /// <summary>
        /// The indexes here must match the append order in DoAdd and DoEdit: name, alias, count,
        /// title length, reply length, time format, list type. Each field is written with a
        /// trailing '§', so the split gives eight parts, the last one empty. hidID carries the
        /// record id across the postback for DoEdit.
        /// </summary>
        private void ShowInfo()
        {
            BLL.tag bll = new BLL.tag();
            Model.tag model = bll.GetModel("id", id);

            hidID.Value = model.id;
            string temp = model.tagparameter;
            string[] tempparameters = temp.Split('§');
            tagName.Text = tempparameters[0];
            tagMark.Text = tempparameters[1];
            tagNum.Text = tempparameters[2];
            tagTitleLen.Text = tempparameters[3];
            tagContentLen.Text = tempparameters[4];
            tagTime.SelectedValue = tempparameters[5];
            tagType.SelectedValue = tempparameters[6];
            tagContent.Text = model.origin;
            tagSubContent.Text = model.suborigin;
            type = model.type;



        }

        private bool DoAdd()
        {
            try
            {
                // Every value is followed by '§'. With alias fb, count 10 and lengths 20 and 50,
                // the string begins "name§fb§10§20§50§" and ends with the time format, the list
                // type and a final '§'.
                StringBuilder prarmeter = new StringBuilder();
                prarmeter.Append(tagName.Text + "§");
                prarmeter.Append(tagMark.Text + "§");
                prarmeter.Append(tagNum.Text + "§");
                prarmeter.Append(tagTitleLen.Text + "§");
                prarmeter.Append(tagContentLen.Text + "§");
                prarmeter.Append(tagTime.SelectedValue + "§");
                prarmeter.Append(tagType.SelectedValue + "§");

                string newContent = tagContent.Text;
                // The reply sub-template is expanded on its own and only renders when the row's
                // reply_content is not empty. It is later inserted wherever the main template
                // contains #inloop.
                StringBuilder replyBlock = new StringBuilder();
                replyBlock.AppendLine("<%if({list[reply_content]}!=\"\")%>");
                replyBlock.AppendLine(GetRegular(tagSubContent.Text));
                replyBlock.AppendLine("<%/if%>");

                StringBuilder jubu = new StringBuilder();
                // List type "0" generates a paged query that fills totalcount, plus a pagelist
                // link string. Any other value generates a fixed-count query with no paging.
                if (tagType.SelectedValue == "0")
                {
                    jubu.AppendLine(string.Format("<%set DataTable {0}=new ZendeLin.Web.Plugin.Feedback.feedback().get_feedback_list({1}, page, \"channel_id=\"+channel_id, out totalcount)%>", tagMark.Text, tagNum.Text));
                    jubu.AppendLine(string.Format("<%set string pagelist=get_page_link({0}, page, totalcount,{1},{2},\"__id__\")%>", tagNum.Text, "getCategoryTemplate(category_id)", "category_id"));
                }
                else
                {
                    jubu.AppendLine(string.Format("<%set DataTable {0}=new ZendeLin.Web.Plugin.Feedback.feedback().get_feedback_list({1}, \"channel_id=\"+channel_id)%>", tagMark.Text, tagNum.Text));
                }
                jubu.AppendLine(string.Format("<%loop list {0}%>", tagMark.Text));
                // GetRegular runs before #inloop is replaced, so placeholders inside the reply
                // block are expanded only by the earlier call on tagSubContent.
                jubu.AppendLine(GetRegular(newContent).Replace("#inloop", replyBlock.ToString()));
                jubu.AppendLine("<%/loop%>");

                BLL.tag bll = new BLL.tag();
                // The name is stored as the token "{$ltcms_" + name + "}". The raw texts and the
                // parameter string are saved so the form can be refilled later. Any exception is
                // logged and the method returns false.
                bll.Add(new Model.tag { name = "{$ltcms_" + tagName.Text + "}", nick = tagMark.Text, type = this.type, context = jubu.ToString(), addtime = System.DateTime.Now, id = Utils.GetRamCode(), origin = tagContent.Text, suborigin = tagSubContent.Text, tagparameter = prarmeter.ToString() });

                return true;
            }
            catch (Exception ex)
            { Log.Error(ex.ToString()); return false; }

        }
        private bool DoEdit()
        {
            try
            {
                // Builds the same parameter string and template code as DoAdd. Change both
                // together, or edited tags will render differently from new ones.
                StringBuilder prarmeter = new StringBuilder();
                prarmeter.Append(tagName.Text + "§");
                prarmeter.Append(tagMark.Text + "§");
                prarmeter.Append(tagNum.Text + "§");
                prarmeter.Append(tagTitleLen.Text + "§");
                prarmeter.Append(tagContentLen.Text + "§");
                prarmeter.Append(tagTime.SelectedValue + "§");
                prarmeter.Append(tagType.SelectedValue + "§");
                string newContent = tagContent.Text;

                StringBuilder replyBlock = new StringBuilder();
                replyBlock.AppendLine("<%if({list[reply_content]}!=\"\")%>");
                replyBlock.AppendLine(GetRegular(tagSubContent.Text));
                replyBlock.AppendLine("<%/if%>");
                StringBuilder jubu = new StringBuilder();
                if (tagType.SelectedValue == "0")
                {
                    jubu.AppendLine(string.Format("<%set DataTable {0}=new ZendeLin.Web.Plugin.Feedback.feedback().get_feedback_list({1}, page, \"channel_id=\"+channel_id, out totalcount)%>", tagMark.Text, tagNum.Text));
                    jubu.AppendLine(string.Format("<%set string pagelist=get_page_link({0}, page, totalcount,{1},{2},\"__id__\")%>", tagNum.Text, "getCategoryTemplate(category_id)", "category_id"));
                }
                else
                {
                    jubu.AppendLine(string.Format("<%set DataTable {0}=new ZendeLin.Web.Plugin.Feedback.feedback().get_feedback_list({1}, \"channel_id=\"+channel_id)%>", tagMark.Text, tagNum.Text));
                }
                jubu.AppendLine(string.Format("<%loop list {0}%>", tagMark.Text));
                jubu.AppendLine(GetRegular(newContent).Replace("#inloop", replyBlock.ToString()));
                jubu.AppendLine("<%/loop%>");

                BLL.tag bll = new BLL.tag();

                // The record is found by hidID.Value, not by the query id, and the id itself is
                // not part of the update. The method returns Update's result, or false after
                // logging an exception.
                if (bll.Update(new Model.tag { name = "{$ltcms_" + tagName.Text + "}", nick = tagMark.Text, type = this.type, context = jubu.ToString(), addtime = System.DateTime.Now, origin = tagContent.Text, tagparameter = prarmeter.ToString(), suborigin = tagSubContent.Text }, hidID.Value))
                {
                    return true;

                }
                else
                {
                    return false;

                }
            }
            catch (Exception ex)
            { Log.Error(ex.ToString()); return false; }

        }
        /// <summary>
        /// Turns each #placeholder into template syntax for the current loop row. #num becomes a
        /// row number that runs across pages: with count 10 on page 3 it evaluates to
        /// list__loop__id + 20. A length of "0" leaves the field whole; any other length wraps it
        /// in cutstring. Both dates use the selected time format, because a RadioButtonList's Text
        /// is its selected value.
        /// </summary>
        public string GetRegular(string content)
        {
            content = content.Replace("#num", "<%=(list__loop__id+" + tagNum.Text + "*(page-1))%>");


            if (tagTitleLen.Text != "0")
            {
                content = content.Replace("#content", "<%cutstring({list[content]}," + tagTitleLen.Text + ")%>");
            }
            else
            {
                content = content.Replace("#content", "{list[content]}");

            }
            content = content.Replace("#user_name", "{list[user_name]}");

            content = content.Replace("#add_time", "<%datetostr({list[add_time]}," + tagTime.Text + ")%>");
            if (tagContentLen.Text != "0")
            {

                content = content.Replace("#reply_content", "<%cutstring({list[reply_content]}," + tagContentLen.Text + ")%>");
            }
            else
            {
                content = content.Replace("#reply_content", "{list[reply_content]}");

            }
            content = content.Replace("#reply_time", "<%datetostr({list[reply_time]}," + tagTime.Text + ")%>");

            return content;
        }

        /// <summary>
        /// The patterns end in \z rather than $, so a trailing newline cannot slip through. The
        /// alias becomes a variable name in the generated code and the numbers are inserted as
        /// literals. An action other than add or edit saves nothing but still reaches tag_markAspx.
        /// </summary>
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            //别名和数字写入生成的模板代码，须先校验
            if (!Regex.IsMatch(tagMark.Text, @"^\w+\z"))
            {
                JscriptMsg("标签别名只能包含字母、数字或下划线！", "back", "Error");
                return;
            }
            if (!Regex.IsMatch(tagNum.Text, @"^[0-9]+\z") || !Regex.IsMatch(tagTitleLen.Text, @"^[0-9]+\z") || !Regex.IsMatch(tagContentLen.Text, @"^[0-9]+\z"))
            {
                JscriptMsg("条数和长度只能是数字！", "back", "Error");
                return;
            }
            //判断信息
            if (action.ToLower().Equals("add"))
            {
                if (DoAdd())
                {
                    JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + this.channel, "Success");

                }
                else
                {
                    JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + this.channel, "Error");

                }
            }
            else if (action.ToLower().Equals("edit"))
            {
                if (DoEdit())
                {
                    JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + this.channel, "Success");

                }
                else { JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + this.channel, "Error"); }
            }

            // Runs after either branch, whether or not the save succeeded.
            tag_markAspx();
        }
}
}
