/*
 * Edits a page-list template tag in the admin area. On the first load in edit mode, ShowInfo reads
 * a stored tag and pushes its saved settings back into the form. On save, DoAdd or DoEdit walks
 * the same form controls in the same order and joins their values with '§'. It also expands the
 * user's snippet through GetRegular into template markup wrapped in a data-table loop. Both
 * strings are stored on a Model.tag, and ShowInfo later reads the settings back by position.
 * saveLabel_Click picks add or edit from the action query value and reports the outcome with
 * JscriptMsg.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using ZendeLin.Web.UI;
using ZendeLin.Common;
using ZendeLin.BLL;
using ZendeLin.Model;


namespace ZendeLin.Web.admin.tags
{
    /// <summary>
    /// 分页列表标签编辑
    /// </summary>
    public class tags_edit_pagelist : ManagePage
    {
        protected HtmlForm form1;
        protected HiddenField hidID;
        protected TextBox tagName;
        protected TextBox tagMark;
        protected TextBox tagContent;
        protected CheckBox tagSubClass;
        protected RadioButtonList tagOrder;
        protected TextBox tagTitleLen;
        protected TextBox tagContentLen;
        protected RadioButtonList tagTime;
        protected Button saveLabel;

        public string tags_name = string.Empty;
        private string action = string.Empty;
        private int type = 0;
        private Regex[] r = new Regex[4];
        private string id = string.Empty; //标签参数ID
        private string channel = string.Empty;//频道参数

        protected void Page_Init(object sernder, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            // type, id and channel are read from the query string on each request. Non-numeric
            // type or channel text makes Convert.ToInt32 throw FormatException. The parsed channel
            // goes into channel_id, and the raw channel text is kept for the return links in
            // saveLabel_Click.
            type = Convert.ToInt32(DTRequest.GetQueryString("type")); //标签类型
            id = DTRequest.GetQueryString("id");
            channel = DTRequest.GetQueryString("channel");
            channel_id = Convert.ToInt32(channel);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            TreeBind();
            // ShowInfo runs only on the first request in edit mode. It is skipped on a postback so
            // the values the user just posted are not overwritten by the stored ones before
            // saveLabel_Click reads them.
            if (!Page.IsPostBack)
            {
                if (action == DTEnums.ActionEnum.Edit.ToString()) //修改操作 
                {
                    ShowInfo();
                }
            }
        }


        /// <summary>
        /// 绑定分类
        /// </summary>
        protected void TreeBind()
        {
        }
        //绑定信息（修改）
        protected void ShowInfo()
        {
            // r[0] matches a get_article_list call with five comma-separated arguments, where the
            // first, fourth and fifth are quoted. Group 5 is the text inside the last quotes.
            r[0] = new Regex(@"get_article_list\([""']([\s\S]*?)[""'],([\s\S]*?),([\s\S]*?), [""']([\s\S]*?)[""'],[""']([\s\S]*?)[""']\)");
            r[1] = new Regex(@"<%foreach\(DataRow dr in ([\s\S]*?).Rows\)%>");
            BLL.tag bll = new BLL.tag();
            // The stored tag is looked up by the id query value. hidID keeps that id through the
            // postback so DoEdit can update the same record.
            Model.tag model = bll.GetModel("id", id);
            hidID.Value = model.id;
            tagName.Text = model.name;
            tagMark.Text = model.nick;
            tagContent.Text = model.origin;
            // If the stored markup holds several matching calls, each match overwrites the
            // selection, so the last one wins. With no match, tagOrder keeps its current value.
            foreach (Match m in r[0].Matches(model.context))
            {
                string _content = m.Groups[0].ToString();
                tagOrder.SelectedValue = m.Groups[5].ToString();
            }
            // tagparameter is the string built by DoAdd or DoEdit. For example, "news§list1§True§"
            // splits into "news", "list1", "True" and a trailing empty element. The walk below
            // consumes these values in order.
            string[] Info = model.tagparameter.Split('§');
            int i = 0;
            int ControlsCount = this.Page.Controls.Count;
            // The walk visits only the direct children of each top-level page control and matches
            // them by exact runtime type name. It therefore relies on the form having the same
            // controls in the same order as when the tag was saved. More walked controls than
            // saved values throws IndexOutOfRangeException.
            for (int j = 0; j < ControlsCount; j++)
            {
                foreach (Control FrmControl in this.Page.Controls[j].Controls)
                {
                    // Controls without an ID, such as literal markup, take no slot.
                    if (FrmControl.ID == null) continue;
                    if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                    {
                        // tagContent is excluded here and in the save walks because its text is
                        // stored separately in origin. Skipping it in every walk keeps the
                        // positions aligned.
                        if (FrmControl.ID.Equals("tagContent")) continue;
                        ((System.Web.UI.WebControls.TextBox)FrmControl).Text = Info[i];
                        i++;
                    }
                    else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                    {
                        ((System.Web.UI.WebControls.DropDownList)FrmControl).SelectedValue = Info[i];
                        i++;
                    }
                    else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                    {
                        ((System.Web.UI.WebControls.CheckBox)FrmControl).Checked = Info[i].ToLower().Equals("true");
                        i++;
                    }
                    else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                    {
                        ((System.Web.UI.WebControls.RadioButtonList)FrmControl).SelectedValue = Info[i];
                        i++;
                    }
                    else    //过滤其它控件
                        continue;
                }
            }
        }
        #region 替换特殊标签
        /// <summary>
        /// Expands the '#' shorthand in the loop body into template expressions over the current
        /// row dr. The title length, summary length and time format from the form are inserted
        /// verbatim. For example, with tagTitleLen "20", "&lt;li&gt;#title&lt;/li&gt;" becomes
        /// "&lt;li&gt;&lt;%write getTitle({strtoint({dr[id]})},20)%&gt;&lt;/li&gt;". Each Replace
        /// runs over the whole string, so every occurrence of a token is expanded.
        /// </summary>
        public string GetRegular(string content)
        {
            //加载特殊变量 

            content = content.Replace("#id", "{dr[id]}");//信息ID
            // #autoid uses the tag mark as the loop-counter prefix. For example, mark "list1"
            // gives "{list1__loop__id}".
            content = content.Replace("#autoid", "{" + tagMark.Text + "__loop__id}");//计数ID
            content = content.Replace("#title", "<%write getTitle({strtoint({dr[id]})}," + tagTitleLen.Text + ")%>");//文本
            content = content.Replace("#ctitle", "<%write getCTitle({strtoint({dr[id]})}) %>");//副标题 
            content = content.Replace("#img_url", "<%write getPicUrl({strtoint({dr[id]})})%>"); //图片
            content = content.Replace("#video", "<%write getVideoUrl({strtoint({dr[id]})})%>"); //视频
            content = content.Replace("#download", "<%write getDownUrl({strtoint({dr[id]})})%>"); //下载
            content = content.Replace("#link", "<%showLinkUrl({dr[category_id]},{dr[id]})%>"); //连接
            content = content.Replace("#classname", "<%write getClassName({strtoint({dr[category_id]})})%>");//所属栏目 
            content = content.Replace("#classlink", "<%listLinkUrl({dr[category_id]},{dr[category_id]})%>"); //栏目连接 
            content = content.Replace("#zhaiyao", "<%write getZhaiyao({strtoint({dr[id]})}," + tagContentLen.Text + ")%>");//摘要 
            // tagTime.Text is the selected value of the radio list and is placed inside double
            // quotes as getTime's second argument.
            content = content.Replace("#time", "<%write getTime({strtoint({dr[id]})},\"" + tagTime.Text + "\")%>");//时间 
            content = content.Replace("#hits", "<%write getHits({strtoint({dr[id]})})%>");//点击数 
            return content;
        }
        #endregion
        /// <summary>
        /// 新增标签
        /// </summary>
        /// <returns>true操作成功 false操作失败</returns>
        protected bool DoAdd()
        {
            // Creates a new tag by collecting the settings, building the template markup and
            // storing both with a fresh id from Utils.GetRamCode. Any exception along the way is
            // logged and turned into false. Otherwise true is returned once bll.Add returns.
            try
            {
                List<string> lista = new List<string>();

                // This walk must stay in step with the ones in ShowInfo and DoEdit (same controls,
                // same skips, same order), because the saved values are matched back purely by
                // position.
                int ControlsCount = this.Page.Controls.Count;
                for (int i = 0; i < ControlsCount; i++)
                {
                    foreach (Control FrmControl in this.Page.Controls[i].Controls)
                    {
                        if (FrmControl.ID == null) continue;
                        if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (FrmControl.ID.Equals("tagContent")) continue;
                            lista.Add(((System.Web.UI.WebControls.TextBox)FrmControl).Text);
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            lista.Add(((System.Web.UI.WebControls.DropDownList)FrmControl).SelectedValue);
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            lista.Add(((System.Web.UI.WebControls.CheckBox)FrmControl).Checked.ToString());
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            lista.Add(((System.Web.UI.WebControls.RadioButtonList)FrmControl).SelectedValue);
                        }
                        else    //过滤其它控件
                            continue;
                    }
                }

                // Each value is followed by '§', including the last. For example, "news", "list1"
                // and "True" give "news§list1§True§".
                string Params = "";
                foreach (string s in lista)
                {
                    Params += s + '§';
                }
                string content = tagContent.Text;

                StringBuilder templateBuilder = new StringBuilder();
                BLL.channel chall = new BLL.channel();
                // For tag mark "list1", the block starts with "<%set DataTable list1 =
                // get_article_list(getUrlKey(channel_id), category_id, page, "status=0 and
                // is_recyle=0", out totalcount, out pagelist, getCategoryTemplate(category_id),
                // category_id, "__id__")%>". It then loops over list1's rows with the expanded
                // body, or emits the no-data paragraph when the table has no rows.
                templateBuilder.AppendLine(String.Format(@"<%set DataTable {0} = get_article_list({1}, category_id, page, ""{2}"", out totalcount, out pagelist, {3}, category_id, ""__id__"")%>", tagMark.Text, "getUrlKey(channel_id)", "status=0 and is_recyle=0", "getCategoryTemplate(category_id)"));
                templateBuilder.AppendLine(String.Format(@"<%csharp%>if ({0}.Rows.Count>0)<%/csharp%>", tagMark.Text));
                templateBuilder.AppendLine("<%csharp%>{<%/csharp%>");
                templateBuilder.AppendLine(String.Format(@"<%foreach(DataRow dr in {0}.Rows)%>", tagMark.Text));
                templateBuilder.AppendLine(GetRegular(content));
                templateBuilder.AppendLine("<%/foreach%>");
                templateBuilder.AppendLine("<%csharp%>}<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>else<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>{<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>templateBuilder.Append(\"<p class=nodata>此栏目下没有数据</p>\");<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>}<%/csharp%>");

                Model.tag model = new Model.tag();

                // The stored name wraps the user's text; for example, "news" becomes
                // "{$gardevan_news}".
                model.name = "{$gardevan_" + tagName.Text + "}";
                model.nick = tagMark.Text;
                model.type = type;
                model.context = templateBuilder.ToString();
                model.addtime = DateTime.Now;
                model.id = ZendeLin.Common.Utils.GetRamCode();
                // origin keeps the raw snippet so ShowInfo can show it unexpanded, while context
                // holds the expanded markup.
                model.origin = tagContent.Text;
                model.tagparameter = Params;
                BLL.tag bll = new BLL.tag();
                bll.Add(model);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// 修改标签
        /// </summary>
        /// <returns></returns>
        protected bool DoEdit()
        {

            // Rebuilds the settings and markup exactly as DoAdd does. Instead of inserting, it
            // updates the existing record named by hidID.Value and leaves model.id unset. It
            // returns Update's result, and any exception is logged and returns false.
            try
            {
                List<string> lista = new List<string>();

                int ControlsCount = this.Page.Controls.Count;
                for (int i = 0; i < ControlsCount; i++)
                {
                    foreach (Control FrmControl in this.Page.Controls[i].Controls)
                    {
                        if (FrmControl.ID == null) continue;
                        if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (FrmControl.ID.Equals("tagContent")) continue;
                            lista.Add(((System.Web.UI.WebControls.TextBox)FrmControl).Text);
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            lista.Add(((System.Web.UI.WebControls.DropDownList)FrmControl).SelectedValue);
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            lista.Add(((System.Web.UI.WebControls.CheckBox)FrmControl).Checked.ToString());
                        }
                        else if (FrmControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            lista.Add(((System.Web.UI.WebControls.RadioButtonList)FrmControl).SelectedValue);
                        }
                        else    //过滤其它控件
                            continue;
                    }
                }

                string Params = "";
                foreach (string s in lista)
                {
                    Params += s + '§';
                }
                string content = tagContent.Text;

                StringBuilder templateBuilder = new StringBuilder();

                BLL.channel chall = new BLL.channel();
                templateBuilder.AppendLine(String.Format(@"<%set DataTable {0} = get_article_list({1}, category_id, page, ""{2}"", out totalcount, out pagelist, {3}, category_id, ""__id__"")%>", tagMark.Text, "getUrlKey(channel_id)", "status=0 and is_recyle=0", "getCategoryTemplate(category_id)"));
                templateBuilder.AppendLine(String.Format(@"<%csharp%>if ({0}.Rows.Count>0)<%/csharp%>", tagMark.Text));
                templateBuilder.AppendLine("<%csharp%>{<%/csharp%>");
                templateBuilder.AppendLine(String.Format(@"<%foreach(DataRow dr in {0}.Rows)%>", tagMark.Text));
                templateBuilder.AppendLine(GetRegular(content));
                templateBuilder.AppendLine("<%/foreach%>");
                templateBuilder.AppendLine("<%csharp%>}<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>else<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>{<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>templateBuilder.Append(\"<p class=nodata>此栏目下没有数据</p>\");<%/csharp%>");
                templateBuilder.AppendLine("<%csharp%>}<%/csharp%>");

                Model.tag model = new Model.tag();

                model.name = "{$gardevan_" + tagName.Text + "}";
                model.nick = tagMark.Text;
                model.type = type;
                model.context = templateBuilder.ToString();
                model.addtime = DateTime.Now;
                model.origin = tagContent.Text;
                model.tagparameter = Params;
                BLL.tag bll = new BLL.tag();
                // hidID.Value was filled by ShowInfo on the first load and comes back with the
                // posted form.
                if (bll.Update(model, hidID.Value))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// The action is compared case-insensitively here, while Page_Load compares it to the enum
        /// name. Add and edit each report success or failure and link back to tags_list.aspx for
        /// the same channel. Any other action saves nothing.
        /// </summary>
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            if (action.ToLower().Equals("add")) //新增
            {
                if (DoAdd()) //创建成功
                {
                    JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            else if (action.ToLower().Equals("edit"))
            {
                if (DoEdit()) //修改成功
                {
                    JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            // This runs after either branch, and also when the action is neither add nor edit.
            tag_markAspx();
        }
    }
}
