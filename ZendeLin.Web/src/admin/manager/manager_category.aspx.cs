/*
 * Lets an administrator choose which categories of one channel a given manager user may access,
 * and stores that choice as rows of user, channel and category. Page_Load reads the user and
 * channel from the query string, then on first load fills the channel list and the category
 * repeater. rptList_ItemDataBound ticks each box whose permission row already exists. Saving
 * collects the ticked boxes, deletes the stored rows for that channel and user, and inserts the
 * new set, with the root box stored as category 0. Switching channel redirects with the same
 * userid, so the page reloads for the new channel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Collections.Generic;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.manager
{
    public class manager_category : Web.UI.ManagePage
    {
        /// <summary>
        /// Channel whose category permissions are shown and saved. It is set from the query string
        /// on every request, postbacks included, so the save handler uses the channel the page was
        /// built for.
        /// </summary>
        protected int channel = 0;
        /// <summary>
        /// Id of the manager user being edited; 0 stops the page before anything is bound.
        /// </summary>
        protected int userid = 0;

        protected HtmlForm form1;
        protected LinkButton btnSave;
        protected DropDownList ddlChannel;
        protected Repeater rptList;
        protected Button btnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            channel = getChannelId();
            userid = DTRequest.GetQueryInt("userid", 0);
            if (userid == 0) { JscriptMsg("参数不正确！", "back", "Error"); return; }

            if (!Page.IsPostBack)
            {
                // Viewing only needs View rights on manager_list; saving checks Setup separately
                // in btnSubmit_Click.
                ChkAdminLevel("manager_list", DTEnums.ActionEnum.View.ToString()); //检查权限
                
                ChannelBind();  //绑定频道
                TreeBind();     //绑定树
            }
        }

        //获取显示的频道ID
        private int getChannelId()
        {
            // A query value of 0 switches to the id of the record returned by the channel_category
            // GetModel call; if that returns null, channel stays 0.
            channel = DTRequest.GetQueryInt("channel", 1);
            if (channel == 0)
            {
                BLL.channel_category bll = new BLL.channel_category();
                Model.channel_category model = bll.GetModel();
                if (model != null)
                {
                    channel = model.id;
                }
            }

            return channel;
        }

        //绑定频道
        protected void ChannelBind()
        {
            int channelId = GetChannelID();
            string strWhere = string.Empty;

            // For role_id above 1 the list is limited to the ids in channel_list, inserted as an
            // IN clause; role ids of 1 or less see every channel.
            if (admin_info.role_id > 1)
            {
                strWhere = " id in (" + channel_list + ")";
            }
            BLL.channel_category bll = new BLL.channel_category();
            DataTable dt = bll.GetList(0, strWhere, "is_default desc,sort_id asc").Tables[0];
            //循环绑定频道列表
            this.ddlChannel.DataSource = dt;
            this.ddlChannel.DataTextField = "title";
            this.ddlChannel.DataValueField = "id";
            this.ddlChannel.DataBind();
            // Preselects the current channel so the dropdown matches the permissions shown below
            // it.
            this.ddlChannel.SelectedValue = channel.ToString();
        }

        //绑定树
        protected void TreeBind()
        {
            BLL.article_category bll = new BLL.article_category();
            DataTable dt = bll.GetList(0, channel, 2); 
            rptList.DataSource = dt;
            rptList.DataBind();
        }

        //切换频道
        protected void ddlChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            Response.Redirect(Utils.CombUrlTxt("manager_category.aspx", 
                "channel={0}&userid={1}", 
                this.ddlChannel.SelectedValue, userid.ToString()));
        }

        //保存操作
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // The link button and the submit button share one save path.
            btnSubmit_Click(sender, e);
        }
        //保存设置
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ChkAdminLevel("manager_list", DTEnums.ActionEnum.Setup.ToString()); //检查权限
            BLL.manager_category mcbll = new BLL.manager_category();

            List<Model.manager_category> listModel = new List<Model.manager_category>();

            for (int i = 0; i < rptList.Items.Count; i++)
            {
                int category_id = Convert.ToInt32(((HiddenField)rptList.Items[i].FindControl("hidId")).Value);
                CheckBox chk = (CheckBox)rptList.Items[i].FindControl("chkId");
                if (chk.Checked)
                {
                    listModel.Add(new Model.manager_category()
                    {
                        category_id = category_id,
                        channel_id = channel,
                        user_id = userid
                    });
                }
            }
            // The root checkbox is found in the repeater's first child control rather than in the
            // items loop, and its permission is saved with category_id 0.
            CheckBox chkroot = (CheckBox)rptList.Controls[0].FindControl("chkRootId"); //查找父节点
            if (chkroot.Checked)
            {
                listModel.Add(new Model.manager_category()
                {
                    category_id = 0,
                    channel_id = channel,
                    user_id = userid
                });
            }
            //先删除用户权限
            mcbll.Delete(channel, userid);
            //再添加
            mcbll.Add(listModel);

            AddAdminLog(DTEnums.ActionEnum.Edit.ToString(), "保存栏目权限成功"); //记录日志
            JscriptMsg("保存栏目权限成功！", Utils.CombUrlTxt("manager_category.aspx", "userid={0}&channel={1}", userid.ToString(), channel_id.ToString()), "Success");
        }

        //绑定权限
        protected void rptList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            BLL.manager_category mcbll = new BLL.manager_category();
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //绑定自身
                int category_id = Convert.ToInt32(((HiddenField)e.Item.FindControl("hidId")).Value);
                CheckBox chk = (CheckBox)e.Item.FindControl("chkId");
                // Each row runs its own Exists query, so binding n categories makes n lookups plus
                // the root check below.
                if (mcbll.Exists(userid, category_id, channel))
                {
                    chk.Checked = true;
                }
            }
            //绑定父节点
            if (mcbll.Exists(userid, 0, channel))
            {
                CheckBox chkroot = (CheckBox)rptList.Controls[0].FindControl("chkRootId"); //查找父节点
                chkroot.Checked = true;
            }
        }
    }
}
