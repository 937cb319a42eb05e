/*
 * Lists the articles with is_weike=1 that are not in the recycle bin for one channel. It supports
 * category, keyword and property filters, two display modes, and batch sort, delete and move.
 * Page_Load resolves the channel and reads the filters from the query string and the view settings
 * from cookies; on the first load it binds the channel list, the category tree and the article
 * repeater. Filters, page size and view mode survive through redirect URLs and cookies rather than
 * postbacks, so most handlers just rebuild a URL and redirect. The batch handlers pick the
 * repeater that matches the view cookie and read each row's hidId, chkId and txtSortId controls.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.weike
{
    public partial class article_list : ManagePage
    {
        protected string channel_name = string.Empty;
        protected string property = string.Empty;
        protected string keywords = string.Empty;
        protected int totalCount;
        protected int page;
        protected int pageSize;
        protected int category_id;
        protected int channel_category_id;
        protected string prolistview = "Txt";

        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.channel bll = new BLL.channel();
            channel_id = DTRequest.GetQueryInt("channel_id"); //取得频道id
            category_id = DTRequest.GetQueryInt("category_id"); //取得类别ID
            keywords = DTRequest.GetQueryString("keywords");
            property = DTRequest.GetQueryString("property");

            //取得频道id
            channel_category_id = DTRequest.GetQueryInt("channel_id");
            //默认取第一个频道
            if (channel_category_id == 0)
            {
                channel_id = new BLL.siteconfig().getDefaultChannelId();
            }
            else
            {
                channel_id = bll.GetChannelId(channel_category_id);
            }
            channel_name = new BLL.channel().GetChannelName(channel_id);
                
            // Falls back to 10 when the article_page_size cookie is missing or not positive.
            pageSize = GetPageSize(10); //每页数量
            //数据显示方式
            prolistview = Utils.GetCookie("article_list_view");
            // Only "Txt" selects the text repeater. An empty cookie falls back to it, and any
            // other value, such as "Img", selects the image repeater.
            if (string.IsNullOrEmpty(prolistview))
            {
                prolistview = "Txt";
            }

            // Binding happens only on the first request. On postback the repeaters keep their rows
            // from view state, so the batch handlers can read them, and handlers that change data
            // rebind or redirect themselves.
            if (this.Page.IsPostBack == false)
            {
                ChannelBind();
                //检查操作员权限
                ChkAdminLevel("channel_" + channel_name + "_list", DTEnums.ActionEnum.View.ToString());
                TreeBind(channel_id); //绑定类别
                // The filter always starts with the fixed conditions, and CombSqlTxt appends
                // further " and ..." clauses. Rows are ordered top-flagged first, then by sort_id,
                // then newest, then id.
                RptBind(channel_id, category_id, "id>0 and is_recyle=0 and is_weike=1" + CombSqlTxt(keywords, property), "is_top desc,sort_id asc,add_time desc,id desc");
            }
        }

        //绑定频道
        protected void ChannelBind()
        {
            // Lists every channel category, default first. The current one is preselected only
            // when the query supplied it.
            BLL.channel_category bll = new BLL.channel_category();
            DataTable dt = bll.GetList(0, "", "is_default desc,sort_id asc").Tables[0];
            ddlChannel.DataSource = dt;
            ddlChannel.DataTextField = "title";
            ddlChannel.DataValueField = "id";
            ddlChannel.DataBind();
            //对默认项赋值
            if (channel_category_id > 0)
            {
                ddlChannel.SelectedValue = channel_category_id.ToString();
            }
        }

        //绑定类别
        private void TreeBind(int _channel_id)
        {
            BLL.article_category bll = new BLL.article_category();
            // Top-level rows (class_layer 1) are added as they are. Deeper rows get "├ " plus
            // (layer-1) full-width spaces in front, so a layer-3 title shows as two full-width
            // spaces, "├ " and the title. Both lists start with an entry whose value is empty,
            // meaning all categories or no move target.
            DataTable dt = bll.GetList(0, _channel_id, 1);
            ddlCategoryId.Items.Clear();
            ddlMove.Items.Clear();
            ddlCategoryId.Items.Add(new ListItem("所有栏目",""));
            ddlMove.Items.Add(new ListItem("批量转移到",""));
            foreach (DataRow dr in dt.Rows)
            {
                string _id = dr["id"].ToString();
                int _classlayer = int.Parse(dr["class_layer"].ToString());
                string _title = dr["title"].ToString().Trim();
                if (_classlayer == 1)
                {
                    ddlCategoryId.Items.Add(new ListItem(_title, _id));
                    ddlMove.Items.Add(new ListItem(_title, _id));
                }
                else
                {
                    _title = "├ " + _title;
                    _title = Utils.StringOfChar(_classlayer -1, "　") + _title;
                    
                    ddlCategoryId.Items.Add(new ListItem(_title, _id));
                    ddlMove.Items.Add(new ListItem(_title, _id));
                }
            }
        }

        //绑定列表
        private void RptBind(int _channel_id, int _category_id, string _strWhere, string _orderby)
        {
            // Uses page 1 when the query has no page number.
            page = DTRequest.GetQueryInt("page", 1);
            if (category_id > 0)
            {
                ddlCategoryId.SelectedValue = _category_id.ToString();
            }
            ddlProperty.SelectedValue = property;
            txtKeywords.Text = keywords;

            BLL.article bll = new BLL.article();
            // Only the repeater for the current view is filled; the other is hidden. Both use the
            // same query, which also sets totalCount for the pager.
            switch (prolistview)
            {
                case "Txt":
                    this.rptList2.Visible = false;
                    this.rptList1.DataSource = bll.GetList(_channel_id, _category_id, pageSize, page, _strWhere, _orderby, out totalCount);
                    this.rptList1.DataBind();
                    break;
                default:
                    this.rptList1.Visible = false;
                    this.rptList2.DataSource = bll.GetList(_channel_id, _category_id, pageSize, page, _strWhere, _orderby, out totalCount);
                    this.rptList2.DataBind();
                    break;
            }
            txtPageNum.Text = pageSize.ToString();
            // The pager URL keeps every filter, and its page value is the literal __id__ token
            // handed to OutPageList with the page size, current page and total.
            string pageUrl = Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}&page={4}", channel_category_id.ToString(), _category_id.ToString(), keywords, property, "__id__");
            PageContent.InnerHtml = Utils.OutPageList(pageSize, page, totalCount, pageUrl, 8);
        }

        //组合搜索语句
        protected string CombSqlTxt(string _keywords, string _property)
        {
            // Single quotes are removed from the keywords before they go into the LIKE clause, so
            // "it's" gives " and title like '%its%'". Each known property adds one fixed flag
            // condition; an empty or unknown property adds nothing. The result is either empty or
            // starts with " and ", so it can be appended to a base filter.
            StringBuilder strTemp = new StringBuilder();
            _keywords = _keywords.Replace("'", "");
            if (!string.IsNullOrEmpty(_keywords))
            {
                strTemp.Append(" and title like '%" + _keywords +"%'");
            }
            if (!string.IsNullOrEmpty(_property))
            {
                switch (_property)
                {
                    case "isLock":
                        strTemp.Append(" and is_lock=1");
                        break;
                    case "unIsLock":
                        strTemp.Append(" and is_lock=0");
                        break;
                    case "isMsg":
                        strTemp.Append(" and is_msg=1");
                        break;
                    case "isTop":
                        strTemp.Append(" and is_top=1");
                        break;
                    case "isSlide":
                        strTemp.Append(" and is_slide=1");
                        break;
                }
            }
            return strTemp.ToString();
        }

        //取得cookie中的值
        private int GetPageSize(int _default_size)
        {
            // A zero, negative or unparsable cookie value falls back to _default_size.
            int _page_size;
            if (int.TryParse(Utils.GetCookie("article_page_size"), out _page_size))
            {
                if (_page_size > 0)
                {
                    return _page_size;
                }
            }
            return _default_size;
        }

        #region 内容操作=======================================
        
        //关键操作
        protected void rptList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            //检查权限
            ChkAdminLevel("channel_" + channel_name + "_list", DTEnums.ActionEnum.Edit.ToString());
            int id = Convert.ToInt32(((HiddenField)e.Item.FindControl("hidId")).Value);
            BLL.article bll = new BLL.article();
            ZendeLin.Model.article model = bll.GetModel(id);
            // CommandName names the clicked button, and each case flips one flag. A stored 1
            // becomes 0, and any other value becomes 1.
            switch (e.CommandName)
            {
                case "lbtnIsMsg":
                    if (model.is_msg == 1)
                    {
                        bll.UpdateField(id, "is_msg=0");
                    }
                    else
                    {
                        bll.UpdateField(id, "is_msg=1");
                    }
                    break;
                case "lbtnIsTop":
                    if (model.is_top == 1)
                    {
                        bll.UpdateField(id, "is_top=0");
                    }
                    else
                    {
                        bll.UpdateField(id, "is_top=1");
                    }
                    break;
                case "lbtnIsSlide":
                    if (model.is_slide == 1)
                    {
                        bll.UpdateField(id, "is_slide=0");
                    }
                    else
                    {
                        bll.UpdateField(id, "is_slide=1");
                    }
                    break;
            }
            // Rebinds with the same filter because Page_Load does not bind on postback, so the
            // toggled value shows at once.
            RptBind(channel_id, category_id, "id>0 and is_recyle=0 and is_weike=1" + CombSqlTxt(keywords, property), "is_top desc,sort_id asc,add_time desc,id desc");
        }

        //搜索
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // The search, category and property handlers redirect without a page parameter, so
            // results restart at page 1. Each keeps the other filters from the current request.
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), txtKeywords.Text, property));
        }

        //搜索--栏目
        protected void ddlCategoryId_SelectedIndexChanged(object sender, EventArgs e)
        {
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), ddlCategoryId.SelectedValue, keywords, property));
        }

        //搜索--属性
        protected void ddlProperty_SelectedIndexChanged(object sender, EventArgs e)
        {
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), keywords, ddlProperty.SelectedValue));
        }
        #endregion

        #region 列表显示方式操作================================
        //按文本
        protected void lbtnViewTxt_Click(object sender, EventArgs e)
        {
            // Stores the mode in the article_list_view cookie and redirects to the same page
            // number, so Page_Load picks up the new mode.
            Utils.WriteCookie("article_list_view", "Txt", 14400);
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}&page={4}", channel_category_id.ToString(), category_id.ToString(), keywords, property, DTRequest.GetQueryInt("page", 1).ToString()));
        }
        //按图片列表
        protected void lbtnViewImg_Click(object sender, EventArgs e)
        {
            Utils.WriteCookie("article_list_view", "Img", 14400);
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}&page={4}", channel_category_id.ToString(), category_id.ToString(), keywords, property, DTRequest.GetQueryInt("page", 1).ToString()));
        }
        //显示分页数
        protected void txtPageNum_TextChanged(object sender, EventArgs e)
        {
            int _page_size;
            // An unparsable or non-positive entry leaves the cookie unchanged. The redirect drops
            // the page parameter, so the listing restarts at page 1.
            if (int.TryParse(txtPageNum.Text.Trim(), out _page_size))
            {
                if (_page_size > 0)
                {
                    Utils.WriteCookie("article_page_size", _page_size.ToString(), 43200);
                }
            }
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), keywords, property));
        }
        #endregion



        #region 按钮操作=======================================
        //保存排序
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //检查权限
            ChkAdminLevel("channel_" + channel_name + "_list", DTEnums.ActionEnum.Edit.ToString());
            BLL.article bll = new BLL.article();
            Repeater rptListAction = new Repeater();
            // Picks the repeater that was bound for the current view, because only that one holds
            // rows. The new Repeater() above is only a starting value.
            switch (prolistview)
            {
                case "Txt":
                    rptListAction = this.rptList1;
                    break;
                default:
                    rptListAction = this.rptList2;
                    break;
            }
            //开始循环
            for (int i = 0; i < rptListAction.Items.Count; i++)
            {
                int id = Convert.ToInt32(((HiddenField)rptListAction.Items[i].FindControl("hidId")).Value); //取ID
                // Every row is written, changed or not. A sort box that is not a whole number
                // saves 99.
                int sortId; if (!int.TryParse(((TextBox)rptListAction.Items[i].FindControl("txtSortId")).Text.Trim(), out sortId)) { sortId = 99; } //取排序
                bll.UpdateField(id, "sort_id=" + sortId.ToString());
            }
            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), "保存" + channel_name + "频道内容排序"); //记录日志
            JscriptMsg("保存排序成功啦！", Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), keywords, property), "Success");
        }

        //删除操作
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //检查权限
            ChkAdminLevel("channel_" + channel_name + "_list", DTEnums.ActionEnum.Delete.ToString());
            int _success = 0;
            int _error = 0;
            BLL.article bll = new BLL.article();
            Repeater rptListAction = new Repeater();
            switch (prolistview)
            {
                case "Txt":
                    rptListAction = this.rptList1;
                    break;
                default:
                    rptListAction = this.rptList2;
                    break;
            }

            //开始循环
            for (int i = 0; i < rptListAction.Items.Count; i++)
            {
                int id = Convert.ToInt32(((HiddenField)rptListAction.Items[i].FindControl("hidId")).Value); //取ID
                CheckBox cb = (CheckBox)rptListAction.Items[i].FindControl("chkId");
                // Only checked rows are deleted. Each result goes into the success or failure
                // tally shown in both the log and the message.
                if (cb.Checked)
                {
                    if (bll.Delete(id))
                    {
                        _success++;
                    }
                    else
                    {
                        _error++;
                    }
                }
            }
            AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除" + channel_name + "频道内容成功" + _success + "条，失败" + _error + "条"); //记录日志
            JscriptMsg("删除成功" + _success + "条，失败" + _error + "条！", Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), keywords, property), "Success");
        }

        //批量移动
        protected void ddlMove_SelectedIndexChanged(object sender, EventArgs e)
        {
            //检查权限
            ChkAdminLevel("channel_" + channel_name + "_list", DTEnums.ActionEnum.Edit.ToString());
            int _success = 0;
            int _error = 0;
            BLL.article bll = new BLL.article();
            Repeater rptListAction = new Repeater();
            switch (prolistview)
            {
                case "Txt":
                    rptListAction = this.rptList1;
                    break;
                default:
                    rptListAction = this.rptList2;
                    break;
            }
            //开始循环
            for (int i = 0; i < rptListAction.Items.Count; i++)
            {
                int id = Convert.ToInt32(((HiddenField)rptListAction.Items[i].FindControl("hidId")).Value);
                CheckBox cb = (CheckBox)rptListAction.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    ZendeLin.Model.article model = bll.GetModel(id);
                    // The selected target becomes the new category_id. StrToInt gets the article's
                    // current category_id as its default value.
                    if (bll.boolUpdateField(id, "category_id=" + Utils.StrToInt(ddlMove.SelectedValue,model.category_id)))
                    {
                        _success++;
                    }
                    else
                    {
                        _error++;
                    }
                }
            }
            // The log text drops the "├" marker, and Trim removes the surrounding full-width
            // spaces, leaving the plain category title.
            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), "转移内容到" + ddlMove.SelectedItem.Text.Replace("├","").Trim() + "频道内容成功" + _success + "条，失败" + _error + "条"); //记录日志
            JscriptMsg("转移成功" + _success + "条，失败" + _error + "条！", Utils.CombUrlTxt("article_list.aspx", "channel_id={0}&category_id={1}&keywords={2}&property={3}", channel_category_id.ToString(), category_id.ToString(), keywords, property),  "Success");
        }

        //选择频道
        protected void ddlChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing channel keeps only channel_id, which clears category, keyword, property and
            // page.
            Response.Redirect(Utils.CombUrlTxt("article_list.aspx", "channel_id={0}", ddlChannel.SelectedValue));
        }
        #endregion

    }
}
