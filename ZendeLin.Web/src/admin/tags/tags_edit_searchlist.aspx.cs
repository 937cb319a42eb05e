/*
 * Admin page that creates or edits a search-list template tag. Page_Init reads action, channel,
 * type and id from the query string; when editing, the first load refills the form from the stored
 * tag. On save, DoAdd or DoEdit gathers the page's input controls into a '§'-joined parameter
 * string, expands the '#' placeholders in the user's markup with GetRegular, wraps the result in a
 * foreach loop and search/paging set-lines, and stores it through BLL.tag. tag_markAspx is called
 * after either branch.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.tags
{
    public class tags_edit_searchlist : ManagePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HiddenField hidID;
        protected Label tagAction;
        protected TextBox tagName;
        protected TextBox tagSerachAttr;
        protected TextBox tagContent;
        protected TextBox tagNum;
        protected TextBox tagTitleLen;
        protected TextBox tagContentLen;
        protected RadioButtonList tagTime;
        protected Button saveLabel;

        //页面变量：
        public string tags_name = string.Empty;
        private string action = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;
        /// <summary>
        /// The array has room for four patterns; ShowInfo fills the first two.
        /// </summary>
        Regex[] searchlist_reg = new Regex[4];

        private string id = string.Empty;
        private int type = 0;
        protected void Page_Init(object sernder, EventArgs e)
        {
            action = DTRequest.GetQueryString("action");
            channel = DTRequest.GetQueryString("channel");
            // A type value that is non-numeric text makes Convert.ToInt32 throw here, before
            // Page_Load runs.
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            id = DTRequest.GetQueryString("id");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Only an exact "Edit" match prefills the form; when adding, the controls keep
                // their markup defaults.
                if (action == DTEnums.ActionEnum.Edit.ToString())
                {
                    ShowInfo();
                    tagAction.Text = "修改";
                }
            }
        }

        #region 赋值操作=================================
        private void ShowInfo()
        {
            // Pattern 0 matches a get_article_list call with five arguments: the first, fourth and
            // fifth are quoted, and a space follows the third comma. Group 3 is the third
            // argument.
            searchlist_reg[0] = new Regex("get_article_list\\([\"']([\\s\\S]*?)[\"'],([\\s\\S]*?),([\\s\\S]*?), [\"']([\\s\\S]*?)[\"'],[\"']([\\s\\S]*?)[\"']\\)");
            searchlist_reg[1] = new Regex("<%foreach\\(DataRow dr in ([\\s\\S]*?).Rows\\)%>");
            BLL.tag bll = new BLL.tag();
            Model.tag model = bll.GetModel("id", id);

            hidID.Value = model.id;
            tagName.Text = model.name;
            tagContent.Text = model.origin;

            //处理模板
            foreach (Match ma in searchlist_reg[0].Matches(model.context))
            {
                string tagStr = ma.Groups[0].ToString();

                //显示频道
                BLL.channel bll_cha = new BLL.channel();
                // With several matches, tagNum ends up holding the last match's third argument;
                // with none, it keeps its current text.
                tagNum.Text = ma.Groups[3].ToString();
            }
            //便利参数
            string[] parameterList = model.tagparameter.Split('§');
            // This index advances once for each control it fills, so the control order here must
            // match the order DoAdd and DoEdit use when saving.
            int parameterCount = 0;//统计匹配到的个数

            // Only the direct children of each top-level page control are visited, in the same
            // order as when saving. Controls nested deeper are skipped.
            for (int i = 0; i < Page.Controls.Count; i++)
            {
                foreach (System.Web.UI.Control c in Page.Controls[i].Controls)
                {
                    if (c.ID == null)
                    {
                        continue;
                    }
                    // Controls are matched by the exact simple name of their runtime type.
                    // tagContent is skipped both here and when saving, because its text is stored
                    // separately as origin.
                    if (c.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                    {
                        //TextBox jump
                        if (c.ID.Equals("tagContent")) { continue; }

                        ((TextBox)c).Text = parameterList[parameterCount];
                        // If the stored string holds fewer values than there are matching
                        // controls, indexing past the end throws IndexOutOfRangeException.
                        parameterCount++;
                    }
                    else if (c.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                    {
                        //DropDownList
                        ((DropDownList)c).SelectedValue = parameterList[parameterCount];
                        parameterCount++;
                    }
                    else if (c.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                    {
                        //CheckBox
                        ((CheckBox)c).Checked = parameterList[parameterCount].ToLower().Equals("true");
                        // bool.ToString writes "True" or "False" when saving; lowercasing here
                        // makes the comparison independent of case.
                        parameterCount++;
                    }
                    else if (c.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                    {
                        //RadioButtonList
                        ((RadioButtonList)c).SelectedValue = parameterList[parameterCount];
                        parameterCount++;
                    }
                    else
                    {
                        continue;
                    }

                }
            }
        }
        #endregion

        #region 新增操作=================================
        /// <summary>
        /// Returns true only when the template is built and Add finishes without throwing. Any
        /// exception is logged and turned into false, so the caller just shows an error message.
        /// </summary>
        private bool DoAdd()
        {
            try
            {
                List<string> parameter = new List<string>();
                int count = Page.Controls.Count;
                // Walks the controls in the same order ShowInfo reads them, so each value's
                // position in the string identifies its control.
                for (int i = 0; i < count; i++)//遍历父级
                {
                    foreach (System.Web.UI.Control c in Page.Controls[i].Controls)//遍历子级
                    {
                        if (c.ID == null)
                        {
                            continue;
                        }
                        if (c.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            //TextBox jump
                            if (c.ID.Equals("tagContent")) { continue; }

                            parameter.Add(((TextBox)c).Text);
                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            //DropDownList
                            parameter.Add(((DropDownList)c).SelectedValue);

                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            //CheckBox
                            parameter.Add(((CheckBox)c).Checked.ToString());

                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            //RadioButtonList
                            parameter.Add(((RadioButtonList)c).SelectedValue);
                        }
                        else
                        {
                            continue;
                        }

                    }
                }
                //输出
                string paraStr = "";
                // Each value is followed by '§'; for example, the values a, b and c give "a§b§c§".
                foreach (string val in parameter)
                {
                    paraStr += val + "§";
                }

                // tagSerachAttr holds the outer markup. After placeholder expansion, its
                // #searchloop marker is replaced by the row loop built below.
                string ctext = GetRegular(tagSerachAttr.Text);
                string content = tagContent.Text;
                StringBuilder regStr = new StringBuilder();
                BLL.channel bll_cha = new BLL.channel();
                // The loop runs over the rows of the searchlist table declared by the first
                // set-line in templateBuilder.
                regStr.AppendLine(string.Format("<%foreach(DataRow dr in searchlist.Rows)%>"));
                regStr.AppendLine(GetRegular(content));
                regStr.AppendLine("<%/foreach%>");
                StringBuilder templateBuilder = new StringBuilder();
                // tagNum.Text is inserted unchanged as the first argument of both get_search_list
                // and get_page_link; for "10", this line reads get_search_list(10, out
                // totalcount).
                templateBuilder.AppendLine(string.Format("<%set DataTable searchlist=get_search_list({0}, out totalcount)%>",tagNum.Text));
                // The paging link URL-encodes the keyword and leaves the literal __id__ in the
                // page position.
                templateBuilder.AppendLine(string.Format("<%set string pagelist=get_page_link({0}, page, totalcount, linkurl(\"search\",\"?keyword=\" + Server.UrlEncode(keyword) + \"&page=__id__\"))%>", tagNum.Text));
                templateBuilder.AppendLine(ctext.Replace("#searchloop", regStr.ToString()));

                BLL.tag bll = new BLL.tag();
                // Utils.GetRamCode supplies a fresh id. origin and suborigin keep the raw,
                // unexpanded markup alongside the expanded template in context.
                bll.Add(new Model.tag
                {
                    name = "{$gardevan_" + tagName.Text + "}",
                    nick = "searchlist",
                    type = type,
                    context = templateBuilder.ToString(),
                    addtime = DateTime.Now,
                    id = Utils.GetRamCode(),
                    origin = tagContent.Text,
                    suborigin = tagSerachAttr.Text,
                    tagparameter = paraStr
                });
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }
        #endregion

        #region 修改操作=================================
        /// <summary>
        /// Builds the same template as DoAdd but updates the record whose id is in hidID, which
        /// ShowInfo filled. addtime is reset to the current time, and the model's id is left unset.
        /// </summary>
        private bool DoEdit()
        {
            try
            {
                List<string> parameter = new List<string>();
                int count = Page.Controls.Count;
                for (int i = 0; i < count; i++)//遍历父级
                {
                    foreach (System.Web.UI.Control c in Page.Controls[i].Controls)//遍历子级
                    {
                        if (c.ID == null)
                        {
                            continue;
                        }
                        if (c.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            //TextBox jump
                            if (c.ID.Equals("tagContent")) { continue; }
                            parameter.Add(((TextBox)c).Text);

                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            //DropDownList
                            parameter.Add(((DropDownList)c).SelectedValue);

                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            //CheckBox
                            parameter.Add(((CheckBox)c).Checked.ToString());

                        }
                        else if (c.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            //RadioButtonList
                            parameter.Add(((RadioButtonList)c).SelectedValue);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                //输出
                string paraStr = "";
                foreach (string val in parameter)
                {
                    paraStr += val + "§";
                }
                string ctext = GetRegular(tagSerachAttr.Text);
                string content = tagContent.Text;
                StringBuilder regStr = new StringBuilder();
                BLL.channel bll_cha = new BLL.channel();

                regStr.AppendLine(string.Format("<%foreach(DataRow dr in searchlist.Rows)%>"));
                regStr.AppendLine(GetRegular(content));
                regStr.AppendLine("<%/foreach%>");
                StringBuilder templateBuilder = new StringBuilder();
                templateBuilder.AppendLine(string.Format("<%set DataTable searchlist=get_search_list({0}, out totalcount)%>",tagNum.Text));
                templateBuilder.AppendLine(string.Format("<%set string pagelist=get_page_link({0}, page, totalcount, linkurl(\"search\",\"?keyword=\" + Server.UrlEncode(keyword) + \"&page=__id__\"))%>", tagNum.Text));
                templateBuilder.AppendLine(ctext.Replace("#searchloop", regStr.ToString()));
                BLL.tag bll = new BLL.tag();
                // The result of Update is passed straight back; an exception is logged and also
                // yields false.
                if (bll.Update(new Model.tag
                {
                    name = "{$gardevan_" + tagName.Text + "}",
                    nick = "searchlist",
                    type = type,
                    context = templateBuilder.ToString(),
                    addtime = DateTime.Now,
                    origin = tagContent.Text,
                    tagparameter = paraStr,
                    suborigin = tagSerachAttr.Text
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
        #endregion

        #region 正则过滤=================================
        /// <summary>
        /// Turns '#' markers into template expressions that read the current row dr. The title,
        /// summary and time markers take their length or format from tagTitleLen, tagContentLen and
        /// tagTime at call time; for example, with tagTitleLen "20", #title becomes a getTitle call
        /// ending in ",20)%&gt;". No marker after its '#' is a prefix of another, so the order of
        /// replacement does not change the result.
        /// </summary>
        public string GetRegular(string content)
        {
            content = content.Replace("#id", "{dr[id]}");
            content = content.Replace("#autoid", "{searchlist__loop__id}");
            content = content.Replace("#title", "<%write getTitle({strtoint({dr[id]})}," + tagTitleLen.Text + ")%>");
            content = content.Replace("#ctitle", "<%write getCTitle({strtoint({dr[id]})}) %>");
            content = content.Replace("#img_url", "<%write getPicUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#video", "<%write getVideoUrl({strtoint({dr[id]})})%>");
            // #link and #classlink become calls without write, unlike the other markers.
            content = content.Replace("#link", "<%showLinkUrl({dr[category_id]},{dr[id]})%>");
            content = content.Replace("#classname", "<%write getClassName({strtoint({dr[category_id]})})%>");
            content = content.Replace("#classlink", "<%listLinkUrl({dr[category_id]},{dr[category_id]})%>");
            content = content.Replace("#zhaiyao", "<%write getZhaiyao({strtoint({dr[id]})}," + tagContentLen.Text + ")%>");
            content = content.Replace("#time", "<%write getTime({strtoint({dr[id]})},\"" + tagTime.Text + "\")%>");
            content = content.Replace("#hits", "<%write getHits({strtoint({dr[id]})})%>");
            content = content.Replace("#keyword", "{keyword}");
            content = content.Replace("#totalcount", "{totalcount}");
            return content;
        }
        #endregion

        #region 操作标签=================================
        /// <summary>
        /// The action check here ignores case, unlike the exact match in Page_Load; any other
        /// action saves nothing. tag_markAspx is called after the branches, whichever of them ran.
        /// </summary>
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            if (action.ToLower().Equals("add"))
            {
                if (DoAdd()) { JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + channel, "Success"); }
                else { JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + channel, "Error"); ; }
            }
            else if (action.ToLower().Equals("edit"))
            {
                if (DoEdit()) { JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + channel, "Success"); }
                else { JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + channel, "Error"); ; }
            }
            tag_markAspx();
        }
        #endregion
    }
}
