/*
 * Edits a template tag that lists slide articles. The form offers a channel, a scope (all, a
 * column category or a template area), count, order, lengths and a snippet containing #
 * placeholders. On save, DoAdd or DoEdit builds a template block from these: a get_article_list
 * call filtered to status=0, is_recyle=0 and is_slide=1, a foreach over the rows, and the snippet
 * after GetRegular has swapped each placeholder for a template expression. The raw snippet is
 * stored next to that block, along with the values of the text boxes (except the snippet),
 * drop-downs, check boxes and radio lists, joined with § in control order. ShowInfo reads them
 * back by walking the controls in that same order, so saving and loading must keep that order in
 * step.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Xml;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.tags
{
    public class tags_edit_slidelist : ZendeLin.Web.UI.ManagePage
    {
        #region 页面控件声明=================================

        protected HtmlHead Head1;
        protected HtmlForm form1;
        /// <summary>
        /// Holds the id of the tag that ShowInfo loaded; DoEdit updates the tag with this id.
        /// </summary>
        protected HiddenField hidID;
        protected Label tagAction;
        protected TextBox tagName;
        protected RadioButtonList tagChannel;
        protected RadioButtonList tagAttr;
        protected TextBox tagMark;
        protected TextBox tagContent;
        protected DropDownList tagClassID;
        protected DropDownList ddlPointed;
        protected CheckBox tagSubClass;
        protected RadioButtonList tagOrder;
        protected TextBox tagNum;
        protected TextBox tagTitleLen;
        protected TextBox tagContentLen;
        protected RadioButtonList tagTime;
        protected Button saveLabel;

        #region 自定义变量，包含GET、自动添加的页面变量
        public string tags_name = string.Empty;
        private string action = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;
        private Regex[] r = new Regex[4];
        private string id = string.Empty;
        /// <summary>
        /// Comes from the query string and is written onto the tag as its type by both DoAdd and
        /// DoEdit.
        /// </summary>
        private int type = 0;
        #endregion

        //定义控件
        protected void Page_Init(object sernder, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for text that
            // is not a whole number.
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            id = DTRequest.GetQueryString("id");
            this.channel = DTRequest.GetQueryString("channel");
            // channel_id is parsed from the same channel parameter. It is the value
            // getSiteTemplate uses to choose the area list, whatever is picked in tagChannel.
            channel_id = Convert.ToInt32(channel);
        }

        #endregion

        #region 页面加载=====================================

        protected void Page_Load(object sender, EventArgs e)
        {
            // TreeBind selects this value and falls back to the first channel when it is empty.
            channelID = tagChannel.SelectedValue;
            if (!Page.IsPostBack)
            {
                // Binding runs before ShowInfo, so the lists already hold the items whose saved
                // values ShowInfo selects.
                TreeBind();
                // This compares case-sensitively with the enum's name, while saveLabel_Click
                // lowercases action before comparing.
                if (action == DTEnums.ActionEnum.Edit.ToString())
                {
                    ShowInfo();
                    tagAction.Text = "修改";
                }
            }
        }

        private void ShowInfo()
        {
            // r[0] matches the get_article_list call that DoAdd and DoEdit write. Group 2 is the
            // class id, group 3 the count and group 5 the order, while group 4 takes the quoted
            // filter up to the first `,"`. Example: in get_article_list(channel_id, 5, 10,
            // "status=0 ... channel_id="+channel_id,"sort_id asc"), group 2 is 5, group 3 is 10
            // and group 5 is sort_id asc.
            Regex[] r = new Regex[4];
            //常规列表
            r[0] = new Regex(@"get_article_list\(([\s\S]*?),\s*([\s\S]*?),\s*([\s\S]*?),\s*[""']([\s\S]*?),[""']([\s\S]*?)[""']\)");
            //区域列表
            r[1] = new Regex(@"<%foreach\(DataRow dr in ([\s\S]*?).Rows\)%>");
            BLL.tag bll = new BLL.tag();
            // Looks the tag up by its id column, using the id taken from the query string.
            Model.tag model = bll.GetModel("id", id);
            hidID.Value = model.id;
            tagName.Text = model.name;
            tagMark.Text = model.nick;
            tagContent.Text = model.origin;
            // Each match overwrites the same three controls, so when context holds several calls
            // the last one wins. When it holds none, the controls keep their bound defaults.
            foreach (Match m in r[0].Matches(model.context))
            {
                string p = m.Groups[0].ToString();
                ddlPointed.SelectedValue = m.Groups[2].ToString();
                tagNum.Text = m.Groups[3].ToString();
                tagOrder.SelectedValue = m.Groups[5].ToString();
            }
            // The stored string ends with §, so Split yields one extra empty entry at the end:
            // "a§b§" gives "a", "b", "".
            string[] tagpara = model.tagparameter . Split('§');
            int n = 0;
            int len = Page.Controls.Count;
            // Only the direct children of the page's top-level controls are visited. The order
            // matches the one DoAdd and DoEdit used to build tagpara, which is what lets n index
            // the right saved value.
            for (int i = 0; i < len; i++)
            {
                foreach (Control aControl in Page.Controls[i].Controls)
                {

                    if (aControl.ID == null)
                    {
                        continue;
                    }
                    else if (aControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                    {
                        // tagContent is skipped here just as it is on save; its text comes from
                        // origin instead.
                        if (aControl.ID.Equals("tagContent"))
                        {
                            continue;
                        }
                        ((TextBox)aControl).Text = tagpara[n];
                        n = n + 1;
                    }
                    else if (aControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                    {
                        ((DropDownList)aControl).SelectedValue = tagpara[n];
                        // The rebind reads tagChannel at this moment, so it reflects the saved
                        // channel only if that radio list was restored earlier in the walk.
                        // TreeBind also clears ddlPointed, so a saved ddlPointed value survives
                        // only if it is restored after this point.
                        if (aControl.ID.Equals("tagClassID"))
                        {
                            //按保存的频道和栏目类型重新绑定指定项(区域或栏目)
                            channelID = tagChannel.SelectedValue;
                            TreeBind();
                        }
                        n = n + 1;
                    }
                    else if (aControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                    {
                        ((CheckBox)aControl).Checked = tagpara[n].ToLower().Equals("true");
                        n = n + 1;
                    }
                    else if (aControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                    {
                        ((RadioButtonList)aControl).SelectedValue = tagpara[n];
                        n = n + 1;
                    }
                    else
                    { }

                }
            }
        }

        #region 绑定栏目
        protected void TreeBind()
        {
            BLL.channel channelBLL = new BLL.channel();
            Model.channel channelModel = new Model.channel();
            // Loads all channels ordered by sort_id, newest id first. The radio list is rebuilt
            // from them on every call.
            DataTable channelData = channelBLL.GetList(0, "", "sort_id asc,id desc").Tables[0];
            //绑定频道
            tagChannel.Items.Clear();
            foreach (DataRow dr in channelData.Rows)
            {
                tagChannel.Items.Add(new ListItem(dr["title"].ToString(), dr["id"].ToString()));
            }
            // When no channel has been chosen yet, the first row in that order is selected.
            if (string.IsNullOrEmpty(channelID))
            {
                channelID = channelData.Rows[0]["id"].ToString();
            }
            tagChannel.SelectedValue = channelID;
            ddlPointed.Items.Clear();

            // ddlPointed is refilled only for the channel and area scopes; for any other value it
            // stays empty.
            if (tagClassID.SelectedValue.Equals("channel"))
            {
                //绑定栏目
                BLL.article_category categoryBll = new BLL.article_category();
                DataTable categoryData = categoryBll.GetList(0, int.Parse(tagChannel.SelectedValue), 0);
                //绑定栏目
                foreach (DataRow dr in categoryData.Rows)
                {
                    string cid = dr["id"].ToString();                                 //取分类ID
                    int gradeid = int.Parse(dr["class_layer"].ToString());            //分级ID
                    string title = dr["title"].ToString().Trim();
                    if (gradeid == 1)
                    {
                        ddlPointed.Items.Add(new ListItem(title, cid));
                    }
                    else
                    {
                        title = "├ " + title;
                        title = Utils.StringOfChar((gradeid - 1), "　") + title;
                        ddlPointed.Items.Add(new ListItem(title, cid));
                    }
                }
            }
            else if (tagClassID.SelectedValue.Equals("area"))
            {
                // The area list depends on channel_id from the query string, not on tagChannel. An
                // empty template name only logs an error and leaves the list empty.
                string tmp_name = getSiteTemplate(channel_id);
                if (!String.IsNullOrEmpty(tmp_name))
                {
                    //读取XML分区节点列表
                    XmlNodeList nodeList = XmlHelper.ReadNodes(Server.MapPath(string.Format("~/templates/{0}/about.xml", tmp_name)), "about/indexArea");
                    // Each indexArea element becomes one item: id="2" gives the text 区域2 and the
                    // value #area2#.
                    foreach (XmlElement element in nodeList)
                    {
                        //格式范本:#area1#
                        ddlPointed.Items.Add(new ListItem("区域" + element.Attributes["id"].Value, "#area" + element.Attributes["id"].Value + "#"));
                    }
                }
                else { Log.Error("栏目频道出错!"); }
            }
        }
        #endregion
        #endregion
        #region 处理保存标签=================================

        private bool DoAdd()
        {
            try
            {
                // The values are gathered in the same control walk that ShowInfo uses to restore
                // them, so their positions line up.
                List<string> tagpara = new List<string>();
                int n = Page.Controls.Count;
                for (int i = 0; i < n; i++)
                {
                    foreach (Control aControl in Page.Controls[i].Controls)
                    {

                        if (aControl.ID == null)
                        {
                            continue;
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (aControl.ID.Equals("tagContent"))
                            {
                                continue;
                            }
                            tagpara.Add(((TextBox)aControl).Text);
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            tagpara.Add(((DropDownList)aControl).SelectedValue);
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            tagpara.Add(((CheckBox)aControl).Checked.ToString());
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            tagpara.Add(((RadioButtonList)aControl).SelectedValue);
                        }
                        else
                        { }

                    }
                }
                // Every value gets a trailing §, so "8" and "True" give "8§True§". ShowInfo splits
                // on the same character, so a value that itself contains § would shift every later
                // value.
                string paraRes = "";
                foreach (string para in tagpara)
                {
                    paraRes = paraRes + para + "§";
                }

                string strW = "";
                string strClassID = "0";
                // ListControl.Text returns the selected value. The all scope therefore writes
                // class id 0, and any other scope writes ddlPointed's selection.
                if (tagClassID.Text != "all")
                {
                    strClassID = ddlPointed.SelectedValue;
                }
                // strW holds a closing quote followed by +channel_id. In the written call, the
                // filter string therefore ends after channel_id= and is joined with the template's
                // channel_id variable.
                strW = strW + " and channel_id=\"+channel_id";

                string content = tagContent.Text;
                System.Text.StringBuilder tagstr = new System.Text.StringBuilder();
                // With mark s1, class 5, count 10 and order sort_id asc, this writes <%set
                // DataTable s1=get_article_list(channel_id, 5, 10, "status=0 and is_recyle=0 and
                // is_slide=1 and channel_id="+channel_id,"sort_id asc")%>, the shape that r[0] in
                // ShowInfo parses.
                tagstr.AppendLine(string.Format("<%set DataTable {0}=get_article_list({1}, {2}, {3}, \"{4},\"{5}\")%>", tagMark.Text,"channel_id", strClassID, tagNum.Text,"status=0 and is_recyle=0 and is_slide=1"+strW, tagOrder.SelectedValue));
                // The foreach reuses tagMark as the table variable, so the mark ties the set line
                // and the loop together.
                tagstr.AppendLine(string.Format("<%foreach(DataRow dr in {0}.Rows)%>", tagMark.Text));
                tagstr.AppendLine(GetRegular(content));
                tagstr.AppendLine("<%/foreach%>");
                BLL.tag bll = new BLL.tag();
                // name wraps the entered name as {$gardevan_NAME}. context holds the generated
                // block, and origin keeps the raw snippet that ShowInfo puts back into tagContent.
                bll.Add(
                        new Model.tag
                        {
                            name = "{$gardevan_" + tagName.Text + "}",
                            nick = tagMark.Text,
                            type = type,
                            context = tagstr.ToString(),
                            addtime = DateTime.Now,
                            id = Utils.GetRamCode(),
                            origin = tagContent.Text,
                            tagparameter = paraRes
                        });
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including one inside the BLL call, is logged and returned as false,
                // which makes saveLabel_Click show the error message.
                Log.Error(ex.ToString());
                return false;
            }
        }

        private bool DoEdit()
        {
            try
            {
                List<string> tagpara = new List<string>();
                int n = Page.Controls.Count;
                for (int i = 0; i < n; i++)
                {
                    foreach (Control aControl in Page.Controls[i].Controls)
                    {

                        if (aControl.ID == null)
                        {
                            continue;
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (aControl.ID.Equals("tagContent"))
                            {
                                continue;
                            }
                            tagpara.Add(((TextBox)aControl).Text);
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            tagpara.Add(((DropDownList)aControl).SelectedValue);
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            tagpara.Add(((CheckBox)aControl).Checked.ToString());
                        }
                        else if (aControl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            tagpara.Add(((RadioButtonList)aControl).SelectedValue);
                        }
                        else
                        { }

                    }
                }
                string paraRes = "";
                foreach (string para in tagpara)
                {
                    paraRes = paraRes + para + "§";
                }

                string strW = "";
                // This is the same filter as in DoAdd, except for one extra space after is_slide=1
                // in the format call below.
                strW = strW + " and channel_id=\"+channel_id";
                string strClassID = "0";
                if (tagClassID.Text != "all")
                {
                    strClassID = ddlPointed.SelectedValue;
                }
                string content = tagContent.Text;
                System.Text.StringBuilder tagstr = new System.Text.StringBuilder();
                // Here {1},{2} has no space after the comma, and r[0] still matches because it
                // allows \s* after each comma.
                tagstr.AppendLine(string.Format("<%set DataTable {0}=get_article_list({1},{2}, {3}, \"{4},\"{5}\")%>", tagMark.Text, "channel_id", strClassID, tagNum.Text, "status=0 and is_recyle=0 and is_slide=1 "+strW, tagOrder.SelectedValue));
                tagstr.AppendLine(string.Format("<%foreach(DataRow dr in {0}.Rows)%>", tagMark.Text));
                tagstr.AppendLine(GetRegular(content));
                tagstr.AppendLine("<%/foreach%>");
                BLL.tag bll = new BLL.tag();
                // Update targets the row whose id is in hidID, which ShowInfo filled. The model
                // carries no id, and addtime is reset to now.
                if (bll.Update(
                    new Model.tag
                    {
                        name = "{$gardevan_" + tagName.Text + "}",
                        nick = tagMark.Text,
                        type = type,
                        context = tagstr.ToString(),
                        addtime = DateTime.Now,
                        origin = tagContent.Text,
                        tagparameter = paraRes
                    }, hidID.Value))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }

        //解析标签
        public string GetRegular(string content) 
        {
            // Placeholders are plain substring replacements in this order, and none of them emits
            // a #, so no output is replaced a second time. Because #id goes first, any text
            // starting with #id, such as #idx, becomes {dr[id]}x. Example with tagTitleLen 20: "<a
            // href='#link'>#title</a>" becomes "<a
            // href='<%showLinkUrl({dr[category_id]},{dr[id]})%>'><%write
            // getTitle({strtoint({dr[id]})},20)%></a>".
            content = content.Replace("#id", "{dr[id]}");
            content = content.Replace("#autoid", "{" + tagMark.Text + "__loop__id}");
            content = content.Replace("#title", "<%write getTitle({strtoint({dr[id]})}," + tagTitleLen.Text  + ")%>");
            content = content.Replace("#ctitle", "<%write getCTitle({strtoint({dr[id]})}) %>");
            content = content.Replace("#img_url", "<%write getSlide({strtoint({dr[id]})})%>");
            content = content.Replace("#video", "<%write getVideoUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#link", "<%showLinkUrl({dr[category_id]},{dr[id]})%>");
            content = content.Replace("#classname", "<%write getClassName({strtoint({dr[category_id]})})%>");
            content = content.Replace("#classlink", "<%listLinkUrl({dr[category_id]},{dr[category_id]})%>");
            content = content.Replace("#zhaiyao", "<%write getZhaiyao({strtoint({dr[id]})}," + tagContentLen.Text  + ")%>");
            // tagTime.Text is the selected radio value, placed in quotes as getTime's second
            // argument.
            content = content.Replace("#time", "<%write getTime({strtoint({dr[id]})},\""+tagTime.Text+"\")%>");
            content = content.Replace("#hits", "<%write getHits({strtoint({dr[id]})})%>");
            return content;
        }
        #endregion

        protected void saveLabel_Click(object sender, EventArgs e)
        {
            // action is lowercased here. A value other than add or edit saves nothing but still
            // reaches tag_markAspx.
            if (action.ToLower().Equals("add")) //添加标签
            {
                if (DoAdd())
                {
                    JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            else if (action.ToLower().Equals("edit")) //修改标签
            {
                if (DoEdit())
                {
                    JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            // Runs after every click, whether saving succeeded, failed or was skipped.
            tag_markAspx();
        }

        protected void tagClassID_SelectedIndexChanged(object sender, EventArgs e)
        {
            ddlPointed.Items.Clear();
            // all hides ddlPointed, and area refills it from the template XML. Any other value,
            // channel included, leaves the list cleared by this handler.
            if (tagClassID.SelectedValue.Equals("all"))
            {
                ddlPointed.Visible = false;
            }
            else if (tagClassID.SelectedValue.Equals("area"))
            {
                ddlPointed.Visible = true;
                // As in TreeBind, the areas come from the template for channel_id, not from
                // tagChannel's selection.
                string tmp_name = getSiteTemplate(channel_id);
                if (!String.IsNullOrEmpty(tmp_name))
                {
                    XmlNodeList nodeList = XmlHelper.ReadNodes(Server.MapPath(string.Format("~/templates/{0}/about.xml", tmp_name)), "about/indexArea");
                    foreach (XmlElement element in nodeList)
                    {
                        //格式范本:#area1#
                        ddlPointed.Items.Add(new ListItem("区域" + element.Attributes["id"].Value, "#area" + element.Attributes["id"].Value + "#"));
                    }
                }
                else { Log.Error("栏目频道出错!"); }
            }
        }

        protected void tagChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the channel scope depends on tagChannel; the area and all lists are left as
            // they are.
            if (tagClassID.SelectedValue.Equals("channel"))
            {
                ddlPointed.Items.Clear();
                //绑定栏目
                BLL.article_category categoryBll = new BLL.article_category();
                DataTable categoryData = categoryBll.GetList(0, int.Parse(tagChannel.SelectedValue), 0);
                //绑定栏目
                foreach (DataRow dr in categoryData.Rows)
                {
                    string cid = dr["id"].ToString();                                 //取分类ID
                    // This uses the same indenting as TreeBind, and class_layer must parse as an
                    // integer or int.Parse throws.
                    int gradeid = int.Parse(dr["class_layer"].ToString());            //分级ID
                    string title = dr["title"].ToString().Trim();
                    if (gradeid == 1)
                    {
                        ddlPointed.Items.Add(new ListItem(title, cid));
                    }
                    else
                    {
                        title = "├ " + title;
                        title = Utils.StringOfChar((gradeid - 1), "　") + title;
                        ddlPointed.Items.Add(new ListItem(title, cid));
                    }
                }
            }
        }
    }
}
