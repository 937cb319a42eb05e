/*
 * Shows the category tree of one channel for the weike section, with sort saving and batch delete.
 * Page_Load maps the channel_id query value, which is a channel category id, to a channel id in
 * the same way as the article list. On the first load it checks the weike_category view permission
 * and binds the rows. rptList_ItemDataBound draws each row's tree indentation from its layer. The
 * handlers redirect back with channel_id so the same channel stays selected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ZendeLin.Common;
using ZendeLin.Web.UI;
namespace ZendeLin.Web.admin.weike
{
    public partial class category_list : ManagePage
    {
        protected string channel_name = string.Empty;
        protected int channel_category_id;
        protected void Page_Load(object sender, EventArgs e)
        {
            BLL.channel bll = new BLL.channel();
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
            channel_name = bll.GetChannelName(channel_id);

            if (this.Page.IsPostBack == false)
            {
                ChannelBind();
                //检查操作员权限
                ChkAdminLevel("weike_category", DTEnums.ActionEnum.View.ToString());
                RptBind();
            }
        }


        //绑定数据
        private void RptBind()
        {
            BLL.article_category bll = new BLL.article_category();
            // Uses the same call as the article list's category tree. The returned rows carry
            // class_layer, which the item-bound handler reads through hidLayer.
            DataTable dt = bll.GetList(0, channel_id, 1);
            this.rptList.DataSource = dt;
            this.rptList.DataBind();
        }

        //绑定频道
        protected void ChannelBind()
        {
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

        //模板类型
        public string getTempateType(string Tempate)
        {
            // Returns the same label for every row, whatever the argument.
            return "微课类型";
        }


        //频道类型
        public string getCategoryState(string is_show)
        {
            // Only "1" counts as shown; any other value renders the hidden label.
            if (is_show.Equals("1"))
            {
                return "<span class=\"tGreen\">显示栏目</span>";
            }
            else
            {
                return "<span class=\"tDefault\">隐藏栏目</span>";
            }
        }

        //栏目级别符号
        protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //判断是否是数据行
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Literal LitFirst = (Literal)e.Item.FindControl("LitFirst");
                HiddenField hidLayer = (HiddenField)e.Item.FindControl("hidLayer");
                //构建栏目层级字符
                string strRepeat = "<span style=\"display:inline-block;width:{0}px;\"></span>{1}{2}";
                string strPoint = "<span class=\"folder-open\"></span>"; //顶级栏目节点样式
                string strLine = "<span class=\"folder-line\"></span>"; //子栏目节点样式

                // Layer 1 gets the folder icon alone. Deeper layers get a spacer of (layer-2)*24
                // px, then the line icon, then the folder icon, so layer 2 has a 0 px spacer and
                // layer 4 a 48 px one.
                int m_Layer = Convert.ToInt32(hidLayer.Value);
                if (m_Layer == 1)
                {
                    LitFirst.Text = strPoint;
                }
                else
                {
                    LitFirst.Text = string.Format(strRepeat, ((m_Layer - 2) * 24), strLine, strPoint);
                }
            }
        }

        #region 栏目操作=========================================




        //保存排序
        protected void btnSave_Click(object sender, EventArgs e)
        {
            //检查权限
            ChkAdminLevel("weike_category", DTEnums.ActionEnum.Edit.ToString());
            BLL.article_category bll = new BLL.article_category();
            //循环执行更新
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int id = Convert.ToInt32(((HiddenField)rptList.Items[i].FindControl("hidId")).Value);
                // Every row is written. A sort value that is not a whole number saves as 99.
                int sortId; if (!int.TryParse(((TextBox)rptList.Items[i].FindControl("txtSortId")).Text.Trim(), out sortId)) { sortId = 99; }
                bll.UpdateField(id, "sort_id=" + sortId.ToString());
            }
            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), "保存" + channel_name + "课程类型分类排序"); //记录日志
            JscriptMsg("保存排序成功！", Utils.CombUrlTxt("category_list.aspx", "channel_id={0}", channel_category_id.ToString()), "Success");
        }

        //删除栏目
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            //检查权限
            ChkAdminLevel("weike_category", DTEnums.ActionEnum.Delete.ToString());
            BLL.article_category bll = new BLL.article_category();
            //循环执行更新
            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int id = Convert.ToInt32(((HiddenField)rptList.Items[i].FindControl("hidId")).Value);
                CheckBox cb = (CheckBox)rptList.Items[i].FindControl("chkId");
                // Only checked rows are deleted. Delete's result is not counted, so the same
                // success message appears in every case.
                if (cb.Checked)
                {
                    bll.Delete(id);
                }
            }
            AddAdminLog(DTEnums.ActionEnum.Delete.ToString(), "删除" + channel_name + "课程类型分类数据"); //记录日志
            JscriptMsg("删除数据成功！", Utils.CombUrlTxt("category_list.aspx", "channel_id={0}", channel_category_id.ToString()), "Success");
        }

        //切换频道
        protected void ddlChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps only the selected channel category in the URL.
            Response.Redirect(Utils.CombUrlTxt("category_list.aspx", "channel_id={0}", ddlChannel.SelectedValue));
        }
        #endregion
    }
}
