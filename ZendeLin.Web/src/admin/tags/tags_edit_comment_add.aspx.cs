/*
 * Admin page that creates or edits a comment-form tag. GetRegular expands the captcha markers in
 * the tagContent snippet, and the result is wrapped in a form posting to submit_ajax.ashx with
 * action comment_add. Other settings are not read by name: DoAdd and DoEdit walk the children of
 * the page's top-level controls and record each ID'd TextBox (except tagContent), DropDownList and
 * CheckBox into a §-joined parameter string. ShowInfo walks the same controls in the same order to
 * write the values back, so saving and loading both depend on that control order.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using ZendeLin.BLL;
using ZendeLin.Common;
using System.Text.RegularExpressions;
using PostSharp.Aspects;

using ZendeLin.Web.UI;
namespace ZendeLin.Web.admin.tags
{
    public partial class tags_edit_comment_add : ZendeLin.Web.UI.ManagePage
    {
        public string tags_name = string.Empty;
        private string action = string.Empty;
        private string channelID = string.Empty;
        private string channel = string.Empty;
        private Regex[] r = new Regex[4];
        private string id = string.Empty;
        /// <summary>
        /// Written onto the tag on save and reloaded from the query string on every request.
        /// </summary>
        private int type = 0;

        protected void Page_Init(object sernder, EventArgs e)
        {
            //参数
            action = DTRequest.GetQueryString("action");
            type = Convert.ToInt32(DTRequest.GetQueryString("type"));
            id = DTRequest.GetQueryString("id");
            channel = DTRequest.GetQueryString("channel");
            // A missing channel gives 0, while empty or non-numeric text throws FormatException
            // before Page_Load.
            channel_id = Convert.ToInt32(channel);
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // TreeBind has an empty body, so calling it before ShowInfo has no effect.
                TreeBind(); //绑定分类

                if (action == DTEnums.ActionEnum.Edit.ToString()) //修改
                {
                    ShowInfo(); //显示信息
                    tagAction.Text = "修改";
                }
            }
        }

        //绑定栏目
        protected void TreeBind()
        {

        }

        //显示信息
        private void ShowInfo()
        {
            tag bll = new tag();
            ZendeLin.Model.tag model = bll.GetModel("id", id);
            // hidID keeps the record key across the save postback for DoEdit.
            hidID.Value = model.id;
            // Shows the stored full name, for example {$ltcms_foo}. On save, DoEdit adds {$ltcms_
            // in front of and } after whatever text the box then holds.
            tagName.Text = model.name;
            tagMark.Text = model.nick;
            tagContent.Text = model.origin;
            // count advances once per matching control. If there are more matching controls than
            // stored values, IndexOutOfRangeException is thrown, and nothing here catches it. The
            // trailing § leaves one extra empty element.
            string[] p = model.tagparameter.Split('§');
            // Example: if the walk meets a TextBox, a DropDownList and a CheckBox, the saved
            // string Foo§2§True§ splits into Foo, 2, True and an empty tail. The checkbox becomes
            // checked because True lower-cases to true.
            int count = 0;//格子子元素的个数
            // Only the direct children of each top-level page control are visited, so controls
            // nested deeper are neither saved nor restored.
            int ControlSum = this.Page.Controls.Count;//页面的元素数量
            for (int i = 0; i < ControlSum; i++)
            {
                foreach (System.Web.UI.Control sub_control in this.Page.Controls[i].Controls)
                {
                    if (sub_control.ID == null)
                        continue;
                    // Types are matched by exact runtime class name, so subclasses with other
                    // names are skipped. Any ID'd TextBox other than tagContent at this level,
                    // tagName or tagMark included, receives p[count], overwriting the value set
                    // above.
                    if (sub_control.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                    {
                        if (sub_control.ID.Equals("tagContent"))//多行编辑器，代码
                            continue;
                        ((TextBox)sub_control).Text = p[count];
                        count++;
                    }
                    else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                    {
                        ((DropDownList)sub_control).SelectedValue = p[count];
                        count++;
                    }
                    else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                    {
                        ((CheckBox)sub_control).Checked = p[count].ToLower().Equals("true");
                        count++;
                    }
                    else
                        continue;
                }
            }
        }
        //增加操作
        private bool DoAdd()
        {
            try
            {
                // Collects values in the same walk order that ShowInfo reads, so index positions
                // line up.
                List<string> _TagParameter = new List<string>();
                int ControlSum = this.Page.Controls.Count;
                for (int i = 0; i < ControlSum; i++)
                {
                    foreach (System.Web.UI.Control sub_control in this.Page.Controls[i].Controls)
                    {
                        if (sub_control.ID == null)
                            continue;
                        if (sub_control.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (sub_control.ID.Equals("tagContent"))//多行编辑器，代码
                                continue;
                            _TagParameter.Add(((TextBox)sub_control).Text);
                        }
                        else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            _TagParameter.Add(((DropDownList)sub_control).SelectedValue);
                        }
                        else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            _TagParameter.Add(((CheckBox)sub_control).Checked.ToString());
                        }
                        else
                            continue;
                    }
                }
                string _TagParameterStr = ""; //标签参数值
                foreach (string sub in _TagParameter)
                {
                    // Each value is followed by §; for example, [a, b] gives a§b§.
                    _TagParameterStr = _TagParameterStr + sub + "§";
                }
                string cont = tagContent.Text;//内容
                //标准化处理
                System.Text.StringBuilder _Content = new System.Text.StringBuilder();
                // {webpath} and {model.id} are written literally into the tag text.
                _Content.AppendLine("<form id=\"comment_form\" name=\"comment_form\" url=\"{webpath}tools/submit_ajax.ashx?action=comment_add&article_id={model.id}\">");
                _Content.AppendLine(GetRegular(cont));
                _Content.AppendLine("</form>");
                //执行添加
                tag bll = new tag();

                // A new key comes from GetRamCode. The method returns true once Add finishes
                // without throwing; exceptions are logged and give false.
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
                            tagparameter = _TagParameterStr,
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
            // Same collection and template building as DoAdd, but it updates the record keyed by
            // hidID, resets addtime to now and returns Update's result.
            try
            {
                List<string> _TagParameter = new List<string>();
                int ControlSum = this.Page.Controls.Count;
                for (int i = 0; i < ControlSum; i++)
                {
                    foreach (System.Web.UI.Control sub_control in this.Page.Controls[i].Controls)
                    {
                        if (sub_control.ID == null)
                            continue;
                        if (sub_control.GetType().UnderlyingSystemType.Name.Equals("TextBox"))
                        {
                            if (sub_control.ID.Equals("tagContent"))//多行编辑器，代码
                                continue;
                            _TagParameter.Add(((TextBox)sub_control).Text);
                        }
                        else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("DropDownList"))
                        {
                            _TagParameter.Add(((DropDownList)sub_control).SelectedValue);
                        }
                        else if (sub_control.GetType().UnderlyingSystemType.Name.Equals("CheckBox"))
                        {
                            _TagParameter.Add(((CheckBox)sub_control).Checked.ToString());
                        }
                        else
                            continue;
                    }
                }
                string _TagParameterStr = ""; //标签参数值
                foreach (string sub in _TagParameter)
                {
                    _TagParameterStr = _TagParameterStr + sub + "§";
                }
                string cont = tagContent.Text;//内容
                //标准化处理
                System.Text.StringBuilder _Content = new System.Text.StringBuilder();
                _Content.AppendLine("<form id=\"comment_form\" name=\"comment_form\" url=\"{webpath}tools/submit_ajax.ashx?action=comment_add&article_id={model.id}\">");
                _Content.AppendLine(GetRegular(cont));
                _Content.AppendLine("</form>");
                //执行更新
                tag bll = new tag();

                if (bll.Update(
                        new ZendeLin.Model.tag
                        {
                            name = "{$ltcms_" + tagName.Text + "}",
                            nick = tagMark.Text,
                            type = type,
                            context = _Content.ToString(),
                            addtime = DateTime.Now,
                            origin = tagContent.Text,
                            tagparameter = _TagParameterStr,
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
        public string GetRegular(string content)
        {

            // Replaces #valiCode with a Chinese-labelled captcha input and a refreshable image
            // from verify_code.ashx, validated through admin_ajax.ashx; #envaliCode gives the
            // English version. Neither marker contains the other, so the order of the two
            // replacements does not matter.
            content = content.Replace("#valiCode", "<span>验证码：</span><input id=\"txtCode\" name=\"txtCode\" type=\"text\" class=\"input small\" datatype=\"s4-4\"errormsg=\"请填写4位验证码\" sucmsg=\" \" nullmsg=\"请填写4位验证码\" ajaxurl=\"{webpath}tools/admin_ajax.ashx?action=verify_code_validate\" onkeydown=\"if(event.ctrlKey&&event.keyCode==13){document.getElementById('btnSubmit').click();return false};\" /><a href=\"javascript:;\" onclick=\"ToggleCode(this, '{webpath}tools/verify_code.ashx');return false;\"><img src=\"{webpath}tools/verify_code.ashx\" width=\"80\" height=\"22\" style=\"vertical-align: middle;\" />看不清楚？</a>");
            content = content.Replace("#envaliCode", "<span>Verify Code:</span><input id=\"txtCode\" name=\"txtCode\" type=\"text\" class=\"input small\" datatype=\"s4-4\"errormsg=\"input than four sequential characters\" sucmsg=\" \" nullmsg=\" \" ajaxurl=\"{webpath}tools/admin_ajax.ashx?action=verify_code_validate\" onkeydown=\"if(event.ctrlKey&&event.keyCode==13){document.getElementById('btnSubmit').click();return false};\" /><a href=\"javascript:;\" onclick=\"ToggleCode(this, '{webpath}tools/verify_code.ashx');return false;\"><img src=\"{webpath}tools/verify_code.ashx\" width=\"80\" height=\"22\" style=\"vertical-align: middle;\" />refresh</a>");
            return content;
        }

        //保存标签
        protected void saveLabel_Click(object sender, EventArgs e)
        {
            // action is lower-cased before comparing, and other values save nothing. tag_markAspx
            // below still runs in every case, including after a failed save.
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
    }
}
