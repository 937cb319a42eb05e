/*
 * Builds and saves a paginated comment-list tag. Its settings are stored generically: ShowInfo,
 * DoAdd and DoEdit walk the children of each top-level page control in the same order, skip the
 * two markup boxes, and move TextBox, DropDownList, CheckBox and RadioButtonList values by
 * position through a §-joined string. On save, GetRegular turns the comment markup into row
 * fields. The result is wrapped in a pager script and a get_comment_list loop, then added or
 * updated through BLL.tag.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using System.Text;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_comment_list : Web.UI.ManagePage
    {
        #region 参数定义
        private string action = string.Empty;
        private int type = 0;
        private Regex[] r = new Regex[4];
        private string id = string.Empty;
        private string channel = string.Empty;
        #endregion

        /// <summary>
        /// Query values are read in Init so Page_Load and saveLabel_Click see them on postback too;
        /// a non-numeric channel makes Convert.ToInt32 throw.
        /// </summary>
        protected void Page_Init(object sernder, EventArgs e)
        {
            action = Common.DTRequest.GetQueryString("action");
            type = Convert.ToInt32(Common.DTRequest.GetQueryString("type"));
            id = Common.DTRequest.GetQueryString("id"); //取得评论标签ID
            channel = Common.DTRequest.GetQueryString("channel");
            channel_id = Convert.ToInt32(channel);//赋值栏目ID
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // TreeBind has an empty body and is called on every request, postbacks included.
            TreeBind();
            // Stored values are loaded only on the first request, so posted edits are not
            // overwritten before saving.
            if (!Page.IsPostBack)
            {
                if (action == Common.DTEnums.ActionEnum.Edit.ToString())
                {
                    ShowInfo();//显示信息
                }
            }
        }
        #region 栏目树绑定=================
        protected void TreeBind()
        {
         
        }
        #endregion

        /// <summary>
        /// Refills the form from a stored tag: the markup boxes from origin and suborigin, then
        /// every other input from tagparameter by position.
        /// </summary>
        protected void ShowInfo()
        {
            //模型编辑
            BLL.tag bll = new BLL.tag();
            Model.tag model = bll.GetModel("id", id);
            hidID.Value = model.id;
            // name holds the full {$ltcms_...} form saved by DoAdd. If tagName or tagMark is a
            // direct child of a top-level control, the loop below writes over these values with
            // the stored parameters.
            tagName.Text = model.name;
            tagMark.Text = model.nick;
            // Only the text before the first § of origin is shown; an origin with no § is shown
            // whole.
            tagContent.Text =model.origin.Split('§')[0];
            txtReply.Text = model.suborigin;
            // The trailing § written on save leaves one empty last item, so n stored values split
            // into n+1 items; for example, "a§b§" gives a, b and an empty string.
            string[] content = model.tagparameter.Split('§');
            //循环页面所有控件
            int count = 0;//内容计数器
            // Only direct children of the page's top-level controls are visited, such as the
            // children of the form; controls nested deeper are neither loaded nor saved. count
            // must advance exactly as the list grows in DoAdd, so both walks pair the same
            // controls with the same positions.
            int totalnum = this.Page.Controls.Count;
            for (int i = 0; i < totalnum; i++)
            {
                foreach (Control ctl in this.Page.Controls[i].Controls)
                {
                    // Literal content and other controls without an ID take no position.
                    if (ctl.ID == null)
                    {
                        continue;
                    }
                    // Types are matched by exact class name, so a control whose class derives from
                    // TextBox does not match and takes no position.
                    if (ctl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                    {
                        // The two markup boxes are kept in origin and suborigin instead, so they
                        // take no position, matching DoAdd and DoEdit.
                        if (ctl.ID.Equals("tagContent") || ctl.ID.Equals("txtReply"))
                        {
                            continue;
                        }
                        ((TextBox)ctl).Text = content[count]; count++;
                    }
                    else if (ctl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                    {
                        ((DropDownList)ctl).SelectedValue = content[count]; count++;
                    }
                    else if (ctl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                    {
                        ((CheckBox)ctl).Checked = content[count].ToLower().Equals("true"); count++;
                    }
                    else if (ctl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                    {
                        ((RadioButtonList)ctl).SelectedValue = content[count]; count++;
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        //替换正则表达式
        public string GetRegular(string content)
        {
            // #reply is expanded first into a block shown only when is_reply is "1", holding the
            // reply markup from txtReply. Because the later lines run afterwards, they also
            // replace any tokens written inside that reply markup.
            content = Regex.Replace(content, "#reply(?!_)", m => "<%if({dr[is_reply]}==\"1\")%>" + txtReply.Text + "<%/if%>"); //#reply_content、#reply_time 在下面替换
            content = content.Replace("#user_name", "{dr[user_name]}");
            content = content.Replace("#user_ip", "{dr[user_ip]}");
            content = content.Replace("#content", "{dr[content]}");
            // tagTime's selected value is pasted unquoted as the second argument of datetostr.
            content = content.Replace("#add_time", "<%datetostr({dr[add_time]}," + tagTime.Text + ")%>");
            content = content.Replace("#reply_content", "{dr[reply_content]}");
            content = content.Replace("#reply_time", "<%datetostr({dr[reply_time]}," + tagTime.Text + ")%>");
            // {comment_count} is the total that get_comment_list fills through its out argument in
            // the generated code.
            content = content.Replace("#comment_count", "{comment_count}");
            return content;
        }

        #region 增加标签操作==================================
        /// <summary>
        /// Collects the positional parameters, generates the comment-list code and adds it under a
        /// random id. Returns true once Add returns; if any step throws, it logs the exception and
        /// returns false.
        /// </summary>
        protected bool DoAdd()
        {
            try
            {
                List<string> list = new List<string>();
                //循环页面所有控件
                int totalnum = this.Page.Controls.Count;
                // This walk must match ShowInfo control for control, or stored values land in the
                // wrong inputs on reload.
                for (int i = 0; i < totalnum; i++)
                {
                    foreach (Control ctl in this.Page.Controls[i].Controls)
                    {
                        if (ctl.ID == null)
                        {
                            continue;
                        }
                        if (ctl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (ctl.ID.Equals("tagContent") || ctl.ID.Equals("txtReply"))
                            {
                                continue;
                            }
                            list.Add(((TextBox)ctl).Text);//标签参数，存储
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            list.Add(((DropDownList)ctl).SelectedValue);
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            list.Add(((CheckBox)ctl).Checked.ToString());
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            list.Add(((RadioButtonList)ctl).SelectedValue);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }

                string tag_parameter = "";
                // Each value is followed by §; for example, ["10", "True"] gives "10§True§".
                foreach (string item in list)
                {
                    tag_parameter = tag_parameter + item + "§";
                }

                //以下生产代码
                string tag_content = tagContent.Text;

                StringBuilder strM = new StringBuilder();

                BLL.channel bll = new BLL.channel();

                // The emitted script calls PageList with the pager element, the current page, the
                // page size from txtPgitem, the total comment count and the page URL. It also
                // calls AjaxInitForm with the comment form and its submit button ids.
                strM.AppendLine("<script type=\"text/javascript\">");
                strM.AppendLine("$(function () {");
                strM.AppendLine("var sendUrl='{pageUrl}';");
                strM.AppendLine("PageList('#pagination', {page}, " + txtPgitem.Text + ", {comment_count}, sendUrl);");
                strM.AppendLine("AjaxInitForm('comment_form', 'btnSubmit', 1);");
                strM.AppendLine("});");
                strM.AppendLine("</script>");

                // With mark "clist" and page size 10, this emits <%set
                // (DataTable)clist=get_comment_list( model.id, 10, Utils.ObjToInt(page,1),
                // "is_lock=0", out comment_count)%>, where the page falls back to 1 and the table
                // variable takes the mark as its name.
                strM.AppendLine("<%set (DataTable)" + tagMark.Text + "=get_comment_list( model.id, " + txtPgitem.Text + ", Utils.ObjToInt(page,1), \"is_lock=0\", out comment_count)%>");

                // Rows are bound to dr, the name GetRegular writes its field tokens against.
                strM.AppendLine("<%foreach(DataRow dr in " + tagMark.Text + ".Rows)%>");
                strM.AppendLine(GetRegular(tag_content));
                strM.AppendLine("<%/foreach%>");
           
                BLL.tag tagBll = new BLL.tag();
                // suborigin keeps the reply markup so ShowInfo can put it back into txtReply.
                tagBll.Add(new Model.tag()
                {
                    name = "{$ltcms_" + tagName.Text + "}",//标签名称
                    nick = tagMark.Text,//标签调用别名
                    type = type,//标签类型
                    context = strM.ToString(),//标签内容
                    addtime = DateTime.Now,//添加时间
                    id = Common.Utils.GetRamCode(), //代表ID
                    origin = tagContent.Text,
                    suborigin =txtReply.Text,
                    tagparameter = tag_parameter //标签参数
                });
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false, which saveLabel_Click shows as
                // the error message.
                Log.Error(ex.ToString());
                return false;
            }
        }
        #endregion

        #region 修改标签操作==================================
        /// <summary>
        /// Runs the same collection and generation as DoAdd, but overwrites the record whose id
        /// ShowInfo put in hidID, and returns Update's result.
        /// </summary>
        protected bool DoEdit()
        {
            try
            {

                List<string> list = new List<string>();
                
                //循环页面所有控件
                int totalnum = this.Page.Controls.Count;
                // Must visit controls in the same order as DoAdd and ShowInfo so positions stay
                // aligned.
                for (int i = 0; i < totalnum; i++)
                {
                    foreach (Control ctl in this.Page.Controls[i].Controls)
                    {
                        if (ctl.ID == null)
                        {
                            continue;
                        }
                        if (ctl.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (ctl.ID.Equals("tagContent") || ctl.ID.Equals("txtReply"))
                            {
                                continue;
                            }
                            list.Add(((TextBox)ctl).Text);//标签参数，存储
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            list.Add(((DropDownList)ctl).SelectedValue);
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            list.Add(((CheckBox)ctl).Checked.ToString());
                        }
                        else if (ctl.GetType().UnderlyingSystemType.Name.Equals("RadioButtonList"))
                        {
                            list.Add(((RadioButtonList)ctl).SelectedValue);
                        }
                        else
                        {
                            continue;
                        }
                    }
                }

                string tag_parameter = "";
                foreach (string item in list)
                {
                    tag_parameter = tag_parameter + item + "§";
                }

                //以下生产代码
                string tag_content = tagContent.Text;

                StringBuilder strM = new StringBuilder();

                BLL.channel bll = new BLL.channel();

                // The generated code must stay identical to DoAdd's, so added and edited tags
                // render the same way.
                strM.AppendLine("<script type=\"text/javascript\">");
                strM.AppendLine("$(function () {");
                strM.AppendLine("var sendUrl='{pageUrl}';");
                strM.AppendLine("PageList('#pagination', {page}, " + txtPgitem.Text + ", {comment_count}, sendUrl);");
                strM.AppendLine("AjaxInitForm('comment_form', 'btnSubmit', 1);");
                strM.AppendLine("});");
                strM.AppendLine("</script>");

                strM.AppendLine("<%set (DataTable)" + tagMark.Text + "=get_comment_list( model.id, " + txtPgitem.Text + ", Utils.ObjToInt(page,1), \"is_lock=0\", out comment_count)%>");

                strM.AppendLine("<%foreach(DataRow dr in " + tagMark.Text + ".Rows)%>");
                strM.AppendLine(GetRegular(tag_content));
                strM.AppendLine("<%/foreach%>");

                BLL.tag tagBll = new BLL.tag();
                // No id is set on the model; the record is chosen by hidID.Value, which the hidden
                // field keeps from the first load.
                if (tagBll.Update(new Model.tag()
                {
                    name = "{$ltcms_" + tagName.Text + "}",//标签名称
                    nick = tagMark.Text,//标签调用别名
                    type = type,//标签类型
                    context = strM.ToString(),//标签内容
                    addtime = DateTime.Now,//添加时间
                    origin = tagContent.Text,
                    suborigin = txtReply.Text,
                    tagparameter = tag_parameter //标签参数
                }, hidID.Value))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex) { Log.Error(ex.ToString()); return false; }
        }
        #endregion

        #region 保存标签按钮==================================
        /// <summary>
        /// Calls DoAdd or DoEdit according to the lower-cased action, then shows success or error
        /// with a link back to the tag list of the same channel.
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
