/*
 * Admin page that lists template tags, filters them by tag type and channel, and links to the
 * matching tags_edit_ page for adding or managing a tag. The channel comes from a cookie, and the
 * type comes from the request. On the first load, the type dropdowns, the tag list and the channel
 * dropdown are bound in that order, because RptBind reads the ddlTagType selection that TreeBind
 * sets. Dropdown changes redirect with type and channel in the query string, and a channel choice
 * is written back to the cookie.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.tags
{
    public class tags_list : Web.UI.ManagePage
    {
        protected HtmlForm form1;
        protected LinkButton btnDel;
        protected DropDownList ddlTagType;
        protected DropDownList ddlAdd;
        protected DropDownList ddlChannel;
        protected Repeater rptList;

        protected string type = string.Empty;
        //变量
        protected string channel = string.Empty;
        protected string skinname = string.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            type = DTRequest.GetString("type");
            //获得默认频道
            channel = Utils.GetCookie("tags_site_id");
            // channel_id is the cookie value as a number, with the site's default channel id given
            // to StrToInt as the fallback. It fills channel only when the cookie was empty.
            channel_id = Utils.StrToInt(channel, new BLL.siteconfig().getDefaultChannelId());
            //当前频道
            if (string.IsNullOrEmpty(channel))
                channel = channel_id.ToString();

            if (!Page.IsPostBack)
            {
                // The view permission is checked only on the first load.
                ChkAdminLevel("app_tag_list", DTEnums.ActionEnum.View.ToString()); //检查权限

                TreeBind();
                RptBind();
                ChannelBind();
            }
        }

        //绑定标签类型
        protected void TreeBind()
        {
            BLL.tag_type bll = new BLL.tag_type();
            ddlTagType.Items.Clear();
            ddlAdd.Items.Clear();
            // Both lists start with an empty-value entry. In ddlTagType it means all types, and
            // ddlAdd_SelectedIndexChanged ignores it.
            ddlTagType.Items.Add(new ListItem("所有类别", ""));
            ddlAdd.Items.Add(new ListItem("新增标签", ""));
            DataSet ds = bll.GetList("is_show=1");
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // ddlTagType's values are type ids, but ddlAdd's values are type names, which are
                // used to build the edit page's file name.
                ddlTagType.Items.Add(new ListItem(dr["title"].ToString(), dr["id"].ToString()));
                ddlAdd.Items.Add(new ListItem(dr["title"].ToString(), dr["name"].ToString()));
            }
            ddlTagType.DataBind();
            ddlAdd.DataBind();
            // ListControl throws when SelectedValue names a value that is not among the items, so
            // the type from the request must be one of the bound ids or empty.
            ddlTagType.SelectedValue = type;
        }

        //绑定列表
        protected void RptBind()
        {
            BLL.tag bll = new BLL.tag();
            System.Collections.Generic.List<Model.tag> ls = bll.GetTagLs(ddlTagType.SelectedValue);
            DataTable dt = Utils.ToDataTable(ls);
            // Sorting the DefaultView and then copying it with ToTable lists the newest addtime
            // first.
            dt.DefaultView.Sort = "addtime desc";
            this.rptList.DataSource = dt.DefaultView.ToTable();
            this.rptList.DataBind();
        }

        //绑定频道
        protected void ChannelBind()
        {
            BLL.channel_category bll = new BLL.channel_category();
            DataTable ds = bll.GetList(0, "", "is_default desc,sort_id asc").Tables[0];
            string channelId;
            foreach (DataRow dr in ds.Rows)
            {
                // Each item's value is the channel id returned for the category, not the category
                // id, so it can match the channel value from the cookie.
                channelId = new BLL.channel().GetChannelId(Convert.ToInt32(dr["id"])).ToString(); //读取默认频道
                ddlChannel.Items.Add(new ListItem(dr["title"].ToString(), channelId));
            }
            // The saved or default channel is then preselected; the same ListControl rule applies
            // if it is not among the items.
            ddlChannel.DataBind();
            //默认选择
            ddlChannel.SelectedValue = channel;
        }

        //批量删除
        protected void btnDel_Click(object sender, EventArgs e)
        {
            // The delete permission is checked on postback, since Page_Load checks only the view
            // permission and only on the first load.
            ChkAdminLevel("app_tag_list", DTEnums.ActionEnum.Delete.ToString()); //检查权限

            BLL.tag bll = new BLL.tag();
            int sucCount = 0;
            int errorCount = 0;
            // Only checked rows are deleted; each Delete result counts as a success or a failure
            // for the log and the message.
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                string id = ((HiddenField)rptList.Items[i].FindControl("hideID")).Value;
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (cb.Checked)
                {
                    if (bll.Delete("id", id))
                    {
                        sucCount++;
                    }
                    else
                    {
                        errorCount++;
                    }
                }
            }
            AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除标签成功" + sucCount + "条，失败" + errorCount + "条"); //记录日志
            JscriptMsg("删除成功" + sucCount + "条，失败" + errorCount + "条！", Utils.CombUrlTxt("tags_list.aspx", "type={0}&channel={1}", ddlTagType.SelectedValue, channel), "Success");
        }

        protected void btnManager_Click(object sender, EventArgs e)
        {

        }

        //选择类型搜索
        protected void ddlTagType_SelectedIndexChanged(object sender, EventArgs e)
        {
            Response.Redirect(Utils.CombUrlTxt("tags_list.aspx", "type={0}&channel={1}", ddlTagType.SelectedValue, channel));
        }

        //新增跳转
        protected void ddlAdd_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ddlAdd.SelectedValue))
            {
                // The edit page name comes from the type name: a type named searchlist opens
                // tags_edit_searchlist.aspx with action=Add and that type's id.
                Response.Redirect(Utils.CombUrlTxt("tags_edit_" + ddlAdd.SelectedValue + ".aspx",
                    "action={0}&type={1}&channel={2}",
                    DTEnums.ActionEnum.Add.ToString(),
                    new BLL.tag_type().GetTypeID(ddlAdd.SelectedValue).ToString(),//查找ID
                    channel));
            }
        }

        //绑定列表
        protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //转换标签类型
            if (e.Item.FindControl("lblType") != null)
            {
                Label lbl = (Label)e.Item.FindControl("lblType");
                BLL.tag_type nclass = new BLL.tag_type();
                // The label arrives holding the type id as text. int.Parse throws on a non-numeric
                // value, and an id that does not exist shows a fallback label.
                int id = int.Parse(lbl.Text);
                if (nclass.Exists(id))
                {
                    Model.tag_type model = nclass.GetModel(id);
                    lbl.Text = model.title;
                }
                else
                {
                    lbl.Text = "未知类型";
                }
            }
            //设置管理链接技术
            if (e.Item.FindControl("aManager") != null)
            {
                HtmlAnchor aLink = (HtmlAnchor)e.Item.FindControl("aManager");
                HtmlAnchor aEdit = (HtmlAnchor)e.Item.FindControl("aAdminUrl");
                HiddenField hide = (HiddenField)e.Item.FindControl("hideID");
                BLL.tag_type nclass = new BLL.tag_type();
                // The anchor text arrives as a type id. When no type is found, the whole row is
                // hidden.
                Model.tag_type model = nclass.GetModel(int.Parse(aLink.InnerText));
                if (model != null)
                {
                    aLink.InnerText = "管理";
                    // Both links carry the same URL with action=Edit, which the edit page compares
                    // against in Page_Load to prefill the form.
                    aLink.HRef = "tags_edit_" + model.name + ".aspx?id=" + hide.Value + "&type=" + model.id + "&channel=" + channel + "&action=" + DTEnums.ActionEnum.Edit.ToString();
                    aEdit.HRef = "tags_edit_" + model.name + ".aspx?id=" + hide.Value + "&type=" + model.id + "&channel=" + channel + "&action=" + DTEnums.ActionEnum.Edit.ToString();
                }
                else
                {
                    e.Item.Visible = false;
                }
            }
        }

        //选择频道搜索
        protected void ddlChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Writes the channel to the cookie that Page_Load reads, so the choice persists after
            // this redirect.
            Utils.WriteCookie("tags_site_id", ddlChannel.SelectedValue);
            Response.Redirect(Utils.CombUrlTxt("tags_list.aspx", "type={0}&channel={1}", ddlTagType.SelectedValue, ddlChannel.SelectedValue));
        }

    }
}
