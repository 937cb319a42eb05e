/*
 * Builds and saves a two-level template tag: an outer loop over categories with, inside each
 * category, a loop over that category's articles. On first load TreeBind fills the channel list
 * and the area dropdown. When action is Edit, ShowInfo then refills the form from a stored tag;
 * TreeBind must run first so the saved area value can be selected. On save, DoAdd or DoEdit turns
 * the outer markup into code with GetClassRegular and the inner markup with GetRegular, splices
 * the inner loop into the outer one at the #inloop marker, and stores the result with the raw
 * markup and a §-joined parameter string. ShowInfo reads that string back by position, so the save
 * methods and ShowInfo share one field order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Text;
using ZendeLin.Common;
using System.Xml;

namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_classforarticlelist : Web.UI.ManagePage
    {
        #region 参数定义
        public string tags_name = string.Empty;
        private string action = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;
        private Regex[] r = new Regex[4];
        private string id = string.Empty;
        /// <summary>
        /// Tag type read from the query string and written into every saved tag; ShowInfo also sets
        /// it from the stored model.
        /// </summary>
        private int type = 0;
        #endregion
    
        #region 页面初始化函数==============================
        protected void Page_Init(object sernder, EventArgs e)
        {
            // Query values are read in Init so they are set before Page_Load and saveLabel_Click
            // run on every request, postbacks included.
            action = Common.DTRequest.GetQueryString("action");
            type = Convert.ToInt32(Common.DTRequest.GetQueryString("type"));
            id = Common.DTRequest.GetQueryString("id"); //取得模型ID
            channel = Common.DTRequest.GetQueryString("channel");
            // channel_id is the value TreeBind passes to getSiteTemplate to find the template
            // folder; a channel value that is not an integer makes Convert.ToInt32 throw here.
            channel_id = Convert.ToInt32(channel);//赋值栏目ID
            // channelID starts as the requested channel; TreeBind replaces it with the first
            // listed channel when it is empty.
            channelID = channel;//选中的频道
        }
        #endregion
        #region 加载页面函数================================
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists and stored values are bound only on the first request; on postback the
            // controls keep what the user entered, which DoAdd and DoEdit then read.
            if (!Page.IsPostBack)
            {
                TreeBind();
                // ShowInfo runs after TreeBind because it sets ddlPointed.SelectedValue, which
                // needs the area items already in the list.
                if (action == Common.DTEnums.ActionEnum.Edit.ToString())
                {
                    ShowInfo();//显示信息
                    tagAction.Text = "修改";
                }

            }
        }
        #endregion

        #region 取得基本信息==================
        /// <summary>
        /// Reloads a stored tag into the form: the raw markup goes into the two content boxes, and
        /// the twelve settings come from tagparameter by position.
        /// </summary>
        private void ShowInfo()
        {
            //标签编辑
            BLL.tag bll = new BLL.tag();
            // The record is looked up by its id column using the id from the query string.
            Model.tag model = bll.GetModel("id", id);
            // The hidden field carries the record id across the postback, so DoEdit updates the
            // same row.
            hidID.Value = model.id;
            tagContent.Text = model.origin;
            tagsubContent.Text = model.suborigin;
            type = model.type;
            int tagnum = 13;
            string info = model.tagparameter;
            Regex r = new Regex("§");
            MatchCollection mc = r.Matches(info);
            // Strings saved by DoAdd or DoEdit hold twelve § separators, fewer than tagnum, so
            // seven more are added; for example, 12 + 7 = 19 separators split into 20 items, of
            // which only indices 0 to 11 are read.
            if (mc.Count < tagnum)
            {
                info = info + "§§§§§§§";
            }
            string[] tag_content = info.Split(new char[]{'§'});
            tagName.Text = tag_content[0];
            tagMark.Text = tag_content[1];
            // Convert.ToBoolean accepts the "True"/"False" text that bool concatenation writes in
            // DoAdd and DoEdit; any other text throws.
            tagSubClass.Checked = Convert.ToBoolean(tag_content[2]);
            tagNum.Text = tag_content[3];
            tagTitleLen.Text = tag_content[4];
            tagContentLen.Text = tag_content[5];
            // In ASP.NET, setting SelectedValue to a value missing from the list throws, so these
            // positions must hold values that the radio lists and the area dropdown contain.
            tagAttr.SelectedValue = tag_content[6];
            tagOrder.SelectedValue = tag_content[7];
            tagTime.SelectedValue = tag_content[8];
            tagTopNum.Text = tag_content[9];
            tagTopTitleLen.Text = tag_content[10];
            // Index 11 is the area choice: either "888" or a "#areaN#" value built in TreeBind.
            ddlPointed.SelectedValue = tag_content[11];
        }
        #endregion

        #region 栏目树绑定=================
        /// <summary>
        /// Fills the channel radio list with all channels, ordered by sort_id ascending then id
        /// descending. It also fills ddlPointed with a current-column option plus one option per
        /// indexArea node in the channel template's about.xml.
        /// </summary>
        protected void TreeBind()
        {
            //取得栏目
            BLL.channel bll = new BLL.channel();
            Model.channel model = new Model.channel();
            DataTable dt = bll.GetList(0, "","sort_id asc,id desc").Tables[0];
            tagChannel.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                tagChannel.Items.Add(new ListItem(dr["title"].ToString(), dr["id"].ToString()));
            }
            // With no channel in the query, the first channel is selected; an empty channel table
            // makes Rows[0] throw.
            if (string.IsNullOrEmpty(channelID))
            {
                channelID = dt.Rows[0]["id"].ToString();
            }
            tagChannel.SelectedValue = channelID;

            //取得指定区域
            string channel_dir = base.getSiteTemplate(channel_id);
            // The template folder comes from channel_id set in Page_Init, not from the choice in
            // tagChannel; when no folder is found, no area options are added and an error is
            // logged.
            if (!string.IsNullOrEmpty(channel_dir))
            {
                XmlNodeList acnode = XmlHelper.ReadNodes(base.Server.MapPath(string.Format("~/templates/{0}/about.xml", channel_dir)),"about/indexArea");
                // "888" marks the current column; DoAdd and DoEdit test for this exact value to
                // choose get_category_list over get_area_category_list.
                ddlPointed.Items.Add(new ListItem("当前栏目","888"));
			    foreach (XmlElement mynode in acnode)
			    {
                    // An area node with id 2, for example, gives the label "区域2" and the value
                    // "#area2#". That value is later written unquoted as the second argument of
                    // get_area_category_list.
                    ddlPointed.Items.Add(new ListItem("区域" + mynode.Attributes["id"].Value, "#area" + mynode.Attributes["id"].Value + "#"));
			    }
            }
            else
            {
                Log.Error("频道信息出错！");
            }
        }
        #endregion

        #region 增加标签操作==================================
        /// <summary>
        /// Generates the code for a new tag and saves it under a random id. Returns true once Add
        /// returns; if any step throws, it logs the exception and returns false.
        /// </summary>
        private bool DoAdd()
        {
            try
            {
                //以下是获取标签参数，用以修改标签来用方便
                StringBuilder ContentBulder = new StringBuilder();//标签参数存储
                // The append order is the position order ShowInfo reads back (name at 0 through
                // area at 11). Each value is followed by §, so twelve values give twelve
                // separators; reordering these lines shifts every field on reload.
                ContentBulder.Append(tagName.Text + "§");
                ContentBulder.Append(tagMark.Text + "§");
                ContentBulder.Append(tagSubClass.Checked + "§");
                ContentBulder.Append(tagNum.Text + "§");
                ContentBulder.Append(tagTitleLen.Text + "§");
                ContentBulder.Append(tagContentLen.Text + "§");
                ContentBulder.Append(tagAttr.SelectedValue + "§");
                ContentBulder.Append(tagOrder.SelectedValue + "§");
                ContentBulder.Append(tagTime.SelectedValue + "§");
                ContentBulder.Append(tagTopNum.Text + "§");
                ContentBulder.Append(tagTopTitleLen.Text + "§");
                ContentBulder.Append(ddlPointed.SelectedValue + "§");

                string strAttr = "";
                // Only options 1, 2 and 3 add a flag filter, on is_top, is_red or is_slide
                // respectively; any other value adds none.
                switch (tagAttr.SelectedValue)
                {
                    case "1":
                        strAttr = " and is_top=1";
                        break;
                    case "2":
                        strAttr = " and is_red=1";
                        break;
                    case "3":
                        strAttr = " and is_slide=1";
                        break;
                }
                strAttr += " and channel_id=\"+channel_id";//模块

                //以下生产代码
                string tag_content = tagContent.Text;
                string subtag_content=tagsubContent.Text;

                //开始获取外层循环的div
                Regex reg = new Regex(@"(<.[^>]*>)[\s]?#inloop[\s]?(<.[^>]*>)");
                string wholeTag = string.Empty, openTag = string.Empty, closeTag = string.Empty;
                foreach (Match m in reg.Matches(subtag_content))
                {
                    wholeTag = m.Groups[0].ToString();
                    openTag = m.Groups[1].ToString();
                    closeTag = m.Groups[2].ToString();
                }
                
                //以下获取最外层的代码
                StringBuilder strM = new StringBuilder();
                StringBuilder strO = new StringBuilder();
                int classNum=0;
                // An empty top count passes 0 to the category query; text that is not a number
                // throws and the save returns false.
                if(!string.IsNullOrEmpty(tagTopNum.Text))
                {
                    classNum=Convert.ToInt32(tagTopNum.Text);
                }

                string pointedValue = ddlPointed.SelectedValue;
                //以下是生成栏目数组
                if (pointedValue== "888")//检查是否为当前栏目
                {
                    strM.AppendLine(string.Format("<%set DataTable cdr_{0}=get_category_list({1}, {2}, {3})%>", tagMark.Text, "category_id", "channel_id", classNum));
                }
                else
                {
                    strM.AppendLine(string.Format("<%set DataTable cdr_{0}=get_area_category_list({1}, {2}, {3})%>", tagMark.Text, "channel_id", pointedValue, classNum));
                }

                // The outer loop binds each category row to cdr, the name GetClassRegular writes
                // its tokens against; the #inloop marker survives that step because none of its
                // tokens match it.
                strM.AppendLine(string.Format("<%foreach(DataRow cdr in cdr_{0}.Rows)%>", tagMark.Text));
                strM.AppendLine(GetClassRegular(subtag_content));
                strM.AppendLine("<%/foreach%>");

                // The inner query takes the current outer row's id ({cdr[id]}) as its second
                // argument and tagNum as its count, filtered by status=0 and is_recyle=0 plus the
                // attribute filter, with the selected order.
                strO.AppendLine(string.Format("<%set DataTable cd_{0}=get_article_list({1}, {2}, {3}, \"{4},\"{5}\")%>", tagMark.Text, "channel_id", "{strtoint({cdr[id]})}", tagNum.Text, "status=0 and is_recyle=0" + strAttr, tagOrder.SelectedValue));
    
                strO.AppendLine(string.Format("<%foreach(DataRow dr in cd_{0}.Rows)%>",tagMark.Text));
                // Inner rows are bound to dr, the name GetRegular's tokens refer to.
                strO.AppendLine(GetRegular(tag_content));
                strO.AppendLine("<%/foreach%>");

                BLL.tag bll = new BLL.tag();
                // context is the outer code with every #inloop match replaced by the inner loop,
                // wrapped in the tags found above, so the article loop is emitted inside each
                // category iteration. origin, suborigin and tagparameter keep the raw input for
                // ShowInfo.
                bll.Add(new Model.tag()
                {
                    name = "{$ltcms_" + tagName.Text + "}",//标签名称
                    nick = tagMark.Text,//标签调用别名
                    type = type,//标签类型
                    id = Common.Utils.GetRamCode(), 
                     //标签生成函数
                     context = reg.Replace(strM.ToString(), openTag + strO.ToString() + closeTag),//标签内容
                    addtime = DateTime.Now,//添加时间
                    origin = tagContent.Text,
                    suborigin = tagsubContent.Text,
                    tagparameter = ContentBulder.ToString() //标签参数
                });
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a non-numeric top count or a failing save, is logged and
                // reported as false, which saveLabel_Click turns into the error message.
                Log.Error(ex.ToString());
                return false;
            }
        }
        #endregion

        #region 修改标签操作==================================
        /// <summary>
        /// Runs the same generation as DoAdd, but overwrites the record whose id ShowInfo put in
        /// hidID, and returns Update's result.
        /// </summary>
        private bool DoEdit()
        {
            try
            {
                //存储标签参数
                StringBuilder ContentBulder = new StringBuilder();
                // Must keep DoAdd's order so ShowInfo reads edited tags the same way as added
                // ones.
                ContentBulder.Append(tagName.Text+"§");
                ContentBulder.Append(tagMark.Text + "§");
                ContentBulder.Append(tagSubClass.Checked + "§");
                ContentBulder.Append(tagNum.Text + "§");
                ContentBulder.Append(tagTitleLen.Text + "§");
                ContentBulder.Append(tagContentLen.Text + "§");
                ContentBulder.Append(tagAttr.SelectedValue + "§");
                ContentBulder.Append(tagOrder.SelectedValue + "§");
                ContentBulder.Append(tagTime.SelectedValue + "§");
                ContentBulder.Append(tagTopNum.Text + "§");
                ContentBulder.Append(tagTopTitleLen.Text + "§");
                ContentBulder.Append(ddlPointed.SelectedValue + "§");

                string strAttr = "";
                switch (tagAttr.SelectedValue)
                {
                    case "1":
                        strAttr = " and is_top=1";
                        break;
                    case "2":
                        strAttr = " and is_red=1";
                        break;
                    case "3":
                        strAttr = " and is_slide=1";
                        break;
                }
                strAttr += " and channel_id=\"+channel_id";
               
                //以下生产代码
                string tag_content = tagContent.Text;
                string subtag_content = tagsubContent.Text;

                //开始获取外层循环的div
                Regex reg = new Regex(@"(<.[^>]*>)[\s]?#inloop[\s]?(<.[^>]*>)");
                string wholeTag = string.Empty, openTag = string.Empty, closeTag = string.Empty;
                foreach (Match m in reg.Matches(subtag_content))
                {
                    wholeTag = m.Groups[0].ToString();
                    openTag = m.Groups[1].ToString();
                    closeTag = m.Groups[2].ToString();
                }

                //以下获取最外层的代码start
                StringBuilder strM = new StringBuilder();
                StringBuilder strO = new StringBuilder();
                int classNum = 0;
                if (!string.IsNullOrEmpty(tagTopNum.Text))
                {
                    classNum = Convert.ToInt32(tagTopNum.Text);
                }
                string pointedValue = ddlPointed.SelectedValue;
                //以下是生成栏目数组
                if (pointedValue == "888")//检查是否为当前栏目
                {
                    strM.AppendLine(string.Format("<%set DataTable cdr_{0}=get_category_list({1}, {2}, {3})%>", tagMark.Text, "category_id", "channel_id", classNum));
                }
                else
                {
                    strM.AppendLine(string.Format("<%set DataTable cdr_{0}=get_area_category_list({1}, {2}, {3})%>", tagMark.Text, "channel_id", pointedValue, classNum));
                }

                strM.AppendLine(string.Format("<%foreach(DataRow cdr in cdr_{0}.Rows)%>",tagMark.Text));
                strM.AppendLine(GetClassRegular(subtag_content));
                strM.AppendLine("<%/foreach%>");

                //循环体代码开始
            
                strO.AppendLine(string.Format("<%set DataTable cd_{0}=get_article_list({1}, {2}, {3}, \"{4},\"{5}\")%>", tagMark.Text, "channel_id", "{strtoint({cdr[id]})}",tagNum.Text,"status=0 and is_recyle=0" + strAttr, tagOrder.SelectedValue));

              
                strO.AppendLine(string.Format("<%foreach(DataRow dr in cd_{0}.Rows)%>",tagMark.Text));
                strO.AppendLine(GetRegular(tag_content));
                strO.AppendLine("<%/foreach%>");
                BLL.tag bll = new BLL.tag();
                // No id is set on the model here; the row is chosen by hidID.Value, which the
                // hidden field keeps from the first load.
                if (bll.Update(new Model.tag()
                {
                    name = "{$ltcms_" + tagName.Text + "}",//标签名称
                    nick = tagMark.Text,//标签调用别名
                    type = type,//标签类型
                     //标签生成函数
                     context = reg.Replace(strM.ToString(), openTag + strO.ToString() + closeTag),//标签内容
                    addtime = DateTime.Now,//添加时间
                    origin = tagContent.Text,
                    suborigin = tagsubContent.Text,
                    tagparameter = ContentBulder.ToString() //标签参数
                }, hidID.Value))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex) { Log.Error(ex.ToString()); return false; }
        }
        #endregion

        #region 正则表达式获取标签内容
        //标签具体模型
        public string GetClassRegular(string content)
        {
            string titleLen = string.Empty;
            titleLen = tagTitleLen.Text;
             
            // Turns the outer markup's tokens into fields of the category row cdr and into the
            // outer loop counter cdr_{tagMark}__loop__id.
            content = content.Replace("#id", "{cdr[id]}");
            // #autoid_add0 is replaced before #autoid because #autoid is its prefix and would
            // otherwise leave "_add0" behind; for example, mark "news" turns #autoid into
            // {cdr_news__loop__id}.
            content = content.Replace("#autoid_add0", "<%write add0({cdr_" + tagMark.Text + "__loop__id})%>");
            content = content.Replace("#autoid", "{cdr_" + tagMark.Text + "__loop__id}");//循环，自动序号
            content = content.Replace("#title", "{cdr[title]}");
            content = content.Replace("#entitle", "{cdr[call_index]}");
            content = content.Replace("#img_url", "{cdr[img_url]}");
            // #link passes the category id as both arguments of listLinkUrl.
            content = content.Replace("#link", "<%listLinkUrl({cdr[id]},{cdr[id]})%>");
            return content;
        }
        //替换正则表达式
        public string  GetRegular(string content)
        {
            string titleLen = string.Empty;
            string contentLen = string.Empty;
            titleLen = tagTitleLen.Text;
            contentLen = tagContentLen.Text;

            // Turns the inner markup's tokens into fields of, or helper calls on, the article row
            // dr. #auto_parentid gives the outer category counter, so inner markup can show the
            // category's position.
            content=content.Replace("#id", "{dr[id]}");
            content = content.Replace("#autoid", "{cd_" + tagMark.Text + "__loop__id}");//循环，自动序号
            content = content.Replace("#auto_parentid", "{cdr_" + tagMark.Text + "__loop__id}");//循环，自动序号
            // Title and summary lengths are pasted as literal arguments; for example, length 20
            // gives getTitle({strtoint({dr[id]})},20).
            content = content.Replace("#title", "<%write getTitle({strtoint({dr[id]})}," + titleLen + ")%>");
            content = content.Replace("#ctitle", "<%write getCTitle({strtoint({dr[id]})}) %>");
            content = content.Replace("#img_url", "<%write getPicUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#video", "<%write getVideoUrl({strtoint({dr[id]})})%>");
            content = content.Replace("#download", "<%write getDownUrl({strtoint({dr[id]})})%>");
            // #link uses the article's category and id, while #classlink points to the list page
            // of the article's category.
            content = content.Replace("#link", "<%showLinkUrl({dr[category_id]},{dr[id]})%>");
            content = content.Replace("#classname", "<%write getClassName({strtoint({dr[category_id]})})%>");
            content = content.Replace("#classlink", "<%listLinkUrl({dr[category_id]},{dr[category_id]})%>");
            content = content.Replace("#zhaiyao", "<%write getZhaiyao({strtoint({dr[id]})}," + contentLen + ")%>");
            // tagTime.Text is the selected radio value, written in quotes as the format argument
            // of getTime.
            content = content.Replace("#time", "<%write getTime({strtoint({dr[id]})},\"" + tagTime.Text + "\")%>");
            content = content.Replace("#hits", "<%write getHits({strtoint({dr[id]})})%>");
            return content;
        }
        #endregion

        #region 保存标签按钮==================================
        /// <summary>
        /// Dispatches on the action from the query string. A false result from DoAdd or DoEdit
        /// shows the error message instead of the success one; both messages point back to the tag
        /// list for the same channel.
        /// </summary>
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            //修改or添加
            if (this.action.ToLower().Equals("add"))
            {
                if (this.DoAdd())
                {
                    JscriptMsg("新增标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("新增标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            else if (this.action.ToLower().Equals("edit"))
            {
                if (this.DoEdit())
                {
                    JscriptMsg("修改标签信息成功！", "tags_list.aspx?channel=" + channel, "Success");
                }
                else
                {
                    JscriptMsg("修改标签出错！", "tags_list.aspx?channel=" + channel, "Error");
                }
            }
            // Runs after either branch, and also when action is neither add nor edit.
            tag_markAspx();
        }
        #endregion
    }
}
