/*
 * Admin page that creates or edits an article-list tag: it collects display settings from form
 * controls, stores them as a §-separated parameter string, and compiles the user's HTML snippets
 * into template markup that loads articles with get_article_list and loops over the rows.
 * Page_Init reads action, type, id and channel from the query string. On first load, ShowInfo
 * (edit only) refills the controls from the stored tag before TreeBind fills the channel and
 * target lists, so the saved target can be reselected. On save, DoAdd or DoEdit builds the
 * parameter string and the template text, GetRegular swaps # markers for template expressions, and
 * tag_markAspx runs afterwards.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using ZendeLin.BLL;
using ZendeLin.Common;
using System.Text.RegularExpressions;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_articlelist : ZendeLin.Web.UI.ManagePage
    {
        public string tags_name = string.Empty;
        private string action = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;
        /// <summary>
        /// Saved target value (parameter index 3), set by ShowInfo and read by TreeBind to reselect
        /// ddlPointed; it stays null on add and on every postback.
        /// </summary>
        protected string cate_id;
        private Regex[] r = new Regex[4];
        /// <summary>
        /// Record key from the query string, used only by ShowInfo to load the tag; DoEdit updates
        /// by hidID instead.
        /// </summary>
        private string id = string.Empty;
        /// <summary>
        /// Written onto the tag by DoAdd and DoEdit; Page_Init reloads it from the query string on
        /// every request.
        /// </summary>
        private int type = 0;
        protected void Page_Init(object sernder, EventArgs e)
        {
            //参数
            action = DTRequest.GetQueryString("action");
            // Convert.ToInt32 gives 0 for a null string but throws FormatException for empty or
            // non-numeric text, so a bad type value fails the page before Page_Load runs.
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            id = DTRequest.GetQueryString("id");
            channel = DTRequest.GetQueryString("channel");
            // channel keeps the raw text for the return links built in saveLabel_Click, while
            // channel_id holds the number used to filter channels and categories.
            channel_id =  Utils.StrToInt(channel,1);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Compared case-sensitively with the enum name, whereas saveLabel_Click
                // lower-cases action before comparing.
                if (action == DTEnums.ActionEnum.Edit.ToString()) //修改
                {
                    ShowInfo(); //显示信息
                    tagAction.Text = "修改";
                } 

                // Runs after ShowInfo so that tagClassID already holds the saved source type and
                // cate_id the saved target, which TreeBind needs to load and select ddlPointed.
                TreeBind(); //绑定分类
            }

        }

        //显示信息
        private void ShowInfo()
        {
            tag bll = new tag();
            // The model is used directly below, so a record for this id must exist.
            ZendeLin.Model.tag model = bll.GetModel("id", id);
            //先保存再显示
            hidID.Value = model.id;
            tagContent.Text = model.origin;
            tagsubContent.Text = model.suborigin;
            // Affects only this request: on the save postback Page_Init reloads type from the
            // query string.
            type = model.type; //1为普通 2 为置顶

            int len = 15; //标签参数共15项，不足的补足位置
            string tmp = model.tagparameter;
            Regex r1 = new Regex("§");
            System.Text.RegularExpressions.MatchCollection m1 = r1.Matches(tmp);
            // Pads to 15 separators so Split yields 16 pieces and indexes 0 to 14 all exist. For
            // example, a stored value with 12 § gets 3 more, and the three missing fields read as
            // empty strings. Strings written by DoAdd and DoEdit already end with the fifteenth §,
            // so they need no padding.
            if (m1.Count < len)
            {
                tmp += new string('§', len - m1.Count);
            }
            
            string[] p = tmp.Split('§');

            tagName.Text = p[0];
            tagMark.Text = p[1];
            // Index 2 is the source type ("channel" or "area" in TreeBind). It must be set before
            // TreeBind runs so that the matching target list is loaded.
            tagClassID.SelectedValue = p[2];
            // Index 3 is the ddlPointed value: a category id or an #areaN# marker.
            cate_id = p[3];
            //隐藏绑定栏目以及指定ID，以此来确定栏目信息

            tagSubClass.Checked = Convert.ToBoolean(p[4]);
            tagNum.Text = p[5];
            tagTitleLen.Text = p[6];
            tagContentLen.Text = p[7];
            tagAttr.SelectedValue = p[8];
            tagOrder.SelectedValue = p[9];
            tagTime.SelectedValue = p[10];
            // An empty index 11, as left by padding, means unchecked. Convert.ToBoolean accepts
            // only True/False text in any case and throws on an empty string.
            if (string.IsNullOrEmpty(p[11]))
            {
                tagIsTop.Checked = false;
            }
            else
            {
                tagIsTop.Checked = Convert.ToBoolean(p[11]);
            }

            // Indexes 12 to 14 hold the top-row count and the title and summary lengths used by
            // DoAdd, DoEdit and GetRegular(…, true).
            tagTopNum.Text = p[12];
            tagTopTitleLen.Text = p[13];
            tagTopContentLen.Text = p[14];
        }

        //绑定栏目
        protected void TreeBind()
        {
            channel ch = new channel();
            ZendeLin.Model.channel model_ch = new ZendeLin.Model.channel();
            // Loads channels ordered by sort_id, then by descending id. Each channel becomes a
            // radio item with its title as text and its id as value.
            DataTable dt_category = ch.GetList(0, "", "sort_id asc,id desc").Tables[0];
            tagChannel.Items.Clear();
            foreach (DataRow dr in dt_category.Rows)
            {
                tagChannel.Items.Add(new ListItem(dr["title"].ToString(), dr["id"].ToString()));
            }
            // The page's channel_id must match the id of one of the channel items just added.
            tagChannel.SelectedValue = channel_id.ToString();

            ddlPointed.Items.Clear(); //选中并执行 产品类绑定,模型的ID可以获取到，后还需要模型修改并执行产品的绑定。

            // Fills ddlPointed according to the source type. "channel" lists this channel's
            // article categories, and "area" lists the index areas of the site template. Any other
            // value leaves the list empty.
            if (tagClassID.SelectedValue.Equals("channel"))
            {
                ZendeLin.BLL.article_category bll = new ZendeLin.BLL.article_category();
                DataTable dtList = bll.GetList(0, channel_id, 0);
                foreach (DataRow dr in dtList.Rows)
                {
                    string _id = dr["id"].ToString();
                    // int.Parse throws if class_layer is not numeric text.
                    int _classlayer = int.Parse(dr["class_layer"].ToString());
                    string _title = dr["title"].ToString().Trim();

                    if (_classlayer == 1)
                    {
                        ddlPointed.Items.Add(new ListItem(_title, _id));
                    }
                    else
                    {
                        _title = "├ " + _title;
                        // Indents nested categories so the tree shape shows in a flat list. For
                        // example, a layer-3 category gets "├ " plus a prefix that StringOfChar
                        // builds from 2 and a full-width space.
                        _title = Utils.StringOfChar((_classlayer - 1), "　") + _title;
                        ddlPointed.Items.Add(new ListItem(_title, _id));
                    }
                }
            }
            else if (tagClassID.SelectedValue.Equals("area"))
            {
                // An empty template name is logged and leaves ddlPointed without items.
                string _templet = base.getSiteTemplate(channel_id);
                if (!string.IsNullOrEmpty(_templet))
                {
                    //首页的区域
                    System.Xml.XmlNodeList xn = XmlHelper.ReadNodes(Server.MapPath(string.Format("~/templates/{0}/about.xml", _templet)), "about/indexArea");
                    foreach (System.Xml.XmlElement xe in xn)
                    {
                        // For example, an about/indexArea node with id 2 becomes the text 区域2 and
                        // the value #area2#. A node without an id attribute throws
                        // NullReferenceException.
                        ddlPointed.Items.Add(new ListItem("区域" + xe.Attributes["id"].Value, "#area" + xe.Attributes["id"].Value + "#"));
                    }
                }
                else
                {
                    Log.Error("频道信息出错！");
                }
            }

            if (!string.IsNullOrEmpty(cate_id))
            {
                // cate_id must equal one of the values just added; otherwise ListControl throws
                // ArgumentOutOfRangeException.
                ddlPointed.SelectedValue = cate_id; //选中选择的栏目
            }
        }

        //增加操作
        private bool DoAdd()
        {
            // Any exception, including one from non-numeric tagTopNum text, is logged and turned
            // into false, which saveLabel_Click reports as an error.
            try
            {
                // Fields go in the fixed order 0 to 14 that ShowInfo splits back, each followed by
                // §, so the string holds exactly 15 separators. Checkboxes are written as True or
                // False via bool.ToString.
                System.Text.StringBuilder m_TagParameter = new System.Text.StringBuilder(); //标签参数
                m_TagParameter.Append(tagName.Text + "§"); //0
                m_TagParameter.Append(tagMark.Text + "§");
                m_TagParameter.Append(tagClassID.SelectedValue + "§");
                m_TagParameter.Append(ddlPointed.SelectedValue + "§");
                m_TagParameter.Append(tagSubClass.Checked + "§");
                m_TagParameter.Append(tagNum.Text + "§");
                m_TagParameter.Append(tagTitleLen.Text + "§");
                m_TagParameter.Append(tagContentLen.Text + "§");
                m_TagParameter.Append(tagAttr.SelectedValue + "§");
                m_TagParameter.Append(tagOrder.SelectedValue + "§");
                m_TagParameter.Append(tagTime.SelectedValue + "§"); //10
                m_TagParameter.Append(tagIsTop.Checked + "§");
                m_TagParameter.Append(tagTopNum.Text + "§");
                m_TagParameter.Append(tagTopTitleLen.Text + "§");
                m_TagParameter.Append(tagTopContentLen.Text + "§"); //14

                string attr = "";
                // Attribute filter: value 1 adds is_top=1, 2 adds is_red=1 and 3 adds is_slide=1;
                // any other value adds nothing.
                switch (tagAttr.SelectedValue)
                {
                    case "1":
                        attr = " and is_top=1";
                        break;
                    case "2":
                        attr = " and is_red=1";
                        break;
                    case "3":
                        attr = " and is_slide=1";
                        break;
                }
                // The escaped quote closes the template's filter string and concatenates the
                // template-side channel_id. With attribute 1 and order value X, the set line below
                // ends in: "status=0 and is_recyle=0 and is_top=1 and
                // channel_id="+channel_id,"X")%>.
                attr += " and channel_id=\"+channel_id";
                string cont = tagContent.Text;
                string cont1 = tagsubContent.Text;
                // Matches an HTML tag, then #inloop, then a second tag, with at most one
                // whitespace character on each side of the marker.
                Regex r1 = new Regex("(<.[^>]*>)[\\s]?#inloop[\\s]?(<.[^>]*>)");
                string s_remark = string.Empty;//之前的数据
                string s_tago = string.Empty; //原样输出
                string s_end = string.Empty;//截取余下部分
                // Example: for <ul>#inloop</ul><li>#title</li>, s_tago is <ul>, s_end is </ul>,
                // and _newCont1 becomes <li>#title</li>. With several matches only the last one's
                // tags are kept, while Replace removes all of them; with no match both tags stay
                // empty.
                foreach (Match m in r1.Matches(cont1))
                {
                    s_remark = m.Groups[0].ToString();
                    s_tago = m.Groups[1].ToString();
                    s_end = m.Groups[2].ToString();
                }
                // Double quotes become single quotes because s_tago and s_end are pasted inside a
                // C# string literal in templateBuilder.Append below.
                s_tago = s_tago.Replace("\"", "'");
                s_end = s_end.Replace("\"", "'");
                string _newCont1 = r1.Replace(cont1, string.Empty);
                //标准化处理

                System.Text.StringBuilder _Content = new System.Text.StringBuilder();
                int tagTopNum_int = 0;
                // Empty text means no top rows; non-numeric text throws and is caught below.
                if (!string.IsNullOrEmpty(tagTopNum.Text))
                {
                    tagTopNum_int = Convert.ToInt32(tagTopNum.Text);
                }
                // Loads the rows into a table named after tagMark. The target value and tagNum are
                // inserted as raw text.
                _Content.AppendLine("<%set DataTable " + tagMark.Text + "=get_article_list(channel_id, " + ddlPointed.SelectedValue + ", " + tagNum.Text + ", \"status=0 and is_recyle=0" + attr + ",\"" + tagOrder.SelectedValue + "\")%>");
                // The {mark}tagnum counter makes the opening tag print once, on the first row that
                // is not a top row.
                _Content.AppendLine("<%set int " + tagMark.Text + "tagnum=1%>");
                _Content.AppendLine("<%foreach(DataRow dr in " + tagMark.Text + ".Rows)%>");
                // Example with a top count of 2 and 5 rows: rows 1 and 2 render from the
                // subcontent with the top lengths. Row 3 first prints s_tago, rows 3 to 5 use
                // tagContent, and s_end follows the loop.
                if (tagIsTop.Checked && tagTopNum_int > 0)
                {
                    _Content.AppendLine("<%if " + tagMark.Text + "__loop__id<=" + tagTopNum_int + "  %>");
                    _Content.AppendLine(GetRegular(_newCont1, true));
                    _Content.AppendLine("<%else%>");
                    _Content.AppendLine("<%csharp%>if (" + tagMark.Text + "tagnum==1)<%/csharp%>");
                    _Content.AppendLine("<%csharp%>{<%/csharp%>");
                    _Content.AppendLine("<%csharp%>templateBuilder.Append(\"" + s_tago + "\");<%/csharp%>");
                    _Content.AppendLine("<%csharp%>" + tagMark.Text + "tagnum++;<%/csharp%>");
                    _Content.AppendLine("<%csharp%>}<%/csharp%>");
                    _Content.AppendLine(GetRegular(cont, false));
                    _Content.AppendLine("<%/if%>");
                }
                else
                {
                    // Without top rows, every row uses tagContent and s_tago is never printed,
                    // although s_end still is.
                    _Content.AppendLine(GetRegular(cont, false));
                }
                _Content.AppendLine("<%/foreach%>");
                _Content.AppendLine("<%csharp%>templateBuilder.Append(\"" + s_end + "\");<%/csharp%>");

                //执行添加

                tag bll = new tag();
                // A new key comes from GetRamCode. The method returns true whenever Add completes
                // without throwing; Add's own return value plays no part.
                bll.Add(
                        new ZendeLin.Model.tag
                        {
                            name = "{$ltcms_" + tagName.Text + "}",
                            nick = tagMark.Text,
                            type = type,
                            context = _Content.ToString(),
                            addtime = DateTime.Now,
                            id = ZendeLin.Common.Utils.GetRamCode(),
                            origin = tagContent.Text,
                            suborigin = tagsubContent.Text,
                            tagparameter = m_TagParameter.ToString(),
                        });
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex.ToString());
                return false;
            }
        }
        //修改操作
        private bool DoEdit()
        {
            // Builds the same parameter string and template text as DoAdd. The record keeps its
            // key from hidID, and the result of Update becomes the method's result.
            try
            {
                System.Text.StringBuilder m_TagParameter = new System.Text.StringBuilder(); //标签参数
                m_TagParameter.Append(tagName.Text + "§"); //0
                m_TagParameter.Append(tagMark.Text + "§");
                m_TagParameter.Append(tagClassID.SelectedValue + "§");
                m_TagParameter.Append(ddlPointed.SelectedValue + "§");
                m_TagParameter.Append(tagSubClass.Checked + "§");
                m_TagParameter.Append(tagNum.Text + "§");
                m_TagParameter.Append(tagTitleLen.Text + "§");
                m_TagParameter.Append(tagContentLen.Text + "§");
                m_TagParameter.Append(tagAttr.SelectedValue + "§");
                m_TagParameter.Append(tagOrder.SelectedValue + "§");
                m_TagParameter.Append(tagTime.SelectedValue + "§"); //10
                m_TagParameter.Append(tagIsTop.Checked + "§");
                m_TagParameter.Append(tagTopNum.Text + "§");
                m_TagParameter.Append(tagTopTitleLen.Text + "§");
                m_TagParameter.Append(tagTopContentLen.Text + "§"); //14

                // Unlike DoAdd, the default is one space, so with no attribute the filter reads
                // is_recyle=0 followed by two spaces and then and channel_id=.
                string attr = " ";
                switch (tagAttr.SelectedValue)
                {
                    case "1":
                        attr = " and is_top=1";
                        break;
                    case "2":
                        attr = " and is_red=1";
                        break;
                    case "3":
                        attr = " and is_slide=1";
                        break;
                }
                attr += " and channel_id=\"+channel_id";
                string cont = tagContent.Text;
                string cont1 = tagsubContent.Text;
                Regex r1 = new Regex("(<.[^>]*>)[\\s]?#inloop[\\s]?(<.[^>]*>)");
                string s_remark = string.Empty;//之前的数据
                string s_tago = string.Empty; //原样输出
                string s_end = string.Empty;//截取余下部分
                foreach (Match m in r1.Matches(cont1))
                {
                    s_remark = m.Groups[0].ToString();
                    s_tago = m.Groups[1].ToString();
                    s_end = m.Groups[2].ToString();
                }
                s_tago = s_tago.Replace("\"", "'");
                s_end = s_end.Replace("\"", "'");
                string _newCont1 = r1.Replace(cont1, string.Empty);
                //标准化处理

                System.Text.StringBuilder _Content = new System.Text.StringBuilder();
                int tagTopNum_int = 0;
                if (!string.IsNullOrEmpty(tagTopNum.Text))
                {
                    tagTopNum_int = Convert.ToInt32(tagTopNum.Text);
                }
                _Content.AppendLine("<%set DataTable " + tagMark.Text + "=get_article_list(channel_id, " + ddlPointed.SelectedValue + ", " + tagNum.Text + ", \"status=0 and is_recyle=0" + attr + ",\"" + tagOrder.SelectedValue + "\")%>");
                _Content.AppendLine("<%set int " + tagMark.Text + "tagnum=1%>");
                _Content.AppendLine("<%foreach(DataRow dr in " + tagMark.Text + ".Rows)%>");
                if (tagIsTop.Checked && tagTopNum_int > 0)
                {
                    _Content.AppendLine("<%if " + tagMark.Text + "__loop__id<=" + tagTopNum_int + "  %>");
                    _Content.AppendLine(GetRegular(_newCont1, true));
                    _Content.AppendLine("<%else%>");
                    _Content.AppendLine("<%csharp%>if (" + tagMark.Text + "tagnum==1)<%/csharp%>");
                    _Content.AppendLine("<%csharp%>{<%/csharp%>");
                    _Content.AppendLine("<%csharp%>templateBuilder.Append(\"" + s_tago + "\");<%/csharp%>");
                    _Content.AppendLine("<%csharp%>" + tagMark.Text + "tagnum++;<%/csharp%>");
                    _Content.AppendLine("<%csharp%>}<%/csharp%>");
                    _Content.AppendLine(GetRegular(cont, false));
                    _Content.AppendLine("<%/if%>");
                }
                else
                {
                    _Content.AppendLine(GetRegular(cont, false));
                }
                _Content.AppendLine("<%/foreach%>");
                _Content.AppendLine("<%csharp%>templateBuilder.Append(\"" + s_end + "\");<%/csharp%>");

                //执行更新

                tag bll = new tag();

                // Updates the record whose key ShowInfo put in hidID. addtime is reset to the
                // current time on every edit.
                if (bll.Update(
                        new ZendeLin.Model.tag
                        {
                            name = "{$ltcms_" + tagName.Text + "}",
                            nick = tagMark.Text,
                            type = type,
                            context = _Content.ToString(),
                            addtime = DateTime.Now,
                            origin = tagContent.Text,
                            suborigin = tagsubContent.Text,
                            tagparameter = m_TagParameter.ToString(),
                        }, hidID.Value))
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

        //正则部分
        public string GetRegular(string content, bool istop = false)
        {
            string _tfont = string.Empty;
            string _tco = string.Empty;
            // istop selects the top-row title and summary lengths (indexes 13 and 14) instead of
            // the normal ones (indexes 6 and 7).
            if (istop)
            {
                _tfont = tagTopTitleLen.Text;
                _tco = tagTopContentLen.Text;
            }
            else
            {
                _tfont = tagTitleLen.Text;
                _tco = tagContentLen.Text;
            }

            // These are plain substring replacements in this order, so each marker is rewritten
            // wherever it appears in the snippet. Row fields come from dr, the current DataRow of
            // the generated foreach.
            content = content.Replace("#id", "{dr[id]}");
            content = content.Replace("#autoid", "{" + tagMark.Text + "__loop__id}");
            // The length text is inserted verbatim as the second argument; for example, length 20
            // gives getTitle({strtoint({dr[id]})},20).
            content = content.Replace("#title", "<%write getTitle({strtoint({dr[id]})}," + _tfont + ")%>");
            content = content.Replace("#ctitle", "<%write getCTitle({strtoint({dr[id]})}) %>");
            content = content.Replace("#img_url", "<%write getPicUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#video", "<%write getVideoUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#download", "<%write getDownUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#link", "<%showLinkUrl({dr[category_id]},{dr[id]})%>");
            content = content.Replace("#classname", "<%write getClass_Name({strtoint({dr[category_id]})})%>");
            content = content.Replace("#classlink", "<%listLinkUrl({dr[category_id]},{dr[category_id]})%>");
            content = content.Replace("#zhaiyao", "<%write getZhaiyao({strtoint({dr[id]})}," + _tco + ")%>");
            // On a RadioButtonList, Text returns the selected value, which is quoted here as the
            // time format argument.
            content = content.Replace("#time", "<%write getTime({strtoint({dr[id]})},\"" + tagTime.Text + "\")%>");
            content = content.Replace("#hits", "<%write getHits({strtoint({dr[id]})})%>");
            content = content.Replace("#sub_title", "{dr[sub_title]}");
            content = content.Replace("#source", "{dr[source]}");
            content = content.Replace("#author", "{dr[author]}");
            return content;
        }

        //保存标签
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            // action is matched case-insensitively, and any other value saves nothing.
            // tag_markAspx still runs afterwards, whether or not the save succeeded.
            if (action.ToLower().Equals("add"))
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
            else if (action.ToLower().Equals("edit"))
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
            //重新生成main.aspx
            tag_markAspx();
        }

        //选择类型后绑定数据
        protected void tagClassID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds ddlPointed for the newly chosen source type by the same rules as TreeBind.
            // No item is selected, because cate_id is never set on a postback.
            ddlPointed.Items.Clear();
            if (tagClassID.SelectedValue.Equals("channel"))
            {
                ZendeLin.BLL.article_category bll = new ZendeLin.BLL.article_category();
                DataTable dtList = bll.GetList(0, channel_id, 0);
                foreach (DataRow dr in dtList.Rows)
                {
                    string _id = dr["id"].ToString();
                    int _classlayer = int.Parse(dr["class_layer"].ToString());
                    string _title = dr["title"].ToString().Trim();

                    if (_classlayer == 1)
                    {
                        ddlPointed.Items.Add(new ListItem(_title, _id));
                    }
                    else
                    {
                        _title = "├ " + _title;
                        _title = Utils.StringOfChar((_classlayer - 1), "　") + _title;
                        ddlPointed.Items.Add(new ListItem(_title, _id));
                    }
                }
            }
            else if (tagClassID.SelectedValue.Equals("area"))
            {
                string _templet = base.getSiteTemplate(channel_id);
                if (!string.IsNullOrEmpty(_templet))
                {
                    //首页的区域
                    System.Xml.XmlNodeList xn = XmlHelper.ReadNodes(Server.MapPath(string.Format("~/templates/{0}/about.xml", _templet)), "about/indexArea");
                    foreach (System.Xml.XmlElement xe in xn)
                    {
                        ddlPointed.Items.Add(new ListItem("区域" + xe.Attributes["id"].Value, "#area" + xe.Attributes["id"].Value + "#"));
                    }
                }
                else
                {
                    Log.Error("频道信息出错!");
                }
            }
        }
    }
}
