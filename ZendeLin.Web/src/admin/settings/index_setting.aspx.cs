/*
 * Edits a skin's about.xml to set which article category feeds each home-page area and how each
 * banner caption is placed and styled. Page_Load resolves the channel, checks rights and finds the
 * skin folder on every request, because the save and banner-switch postbacks need the same file
 * path. BindRpt reads the indexArea entries into a repeater, whose item handler fills a category
 * dropdown for each area. It also loads the banner items into ddlList and puts the first banner's
 * values in the edit fields. btnSave_Click writes each area's chosen category back into the file,
 * then the edited banner's attributes, and reloads the page; ddlList_SelectedIndexChanged
 * refreshes the fields for another banner.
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
using System.Drawing.Imaging;
using System.Xml;
using ZendeLin.Common;
using ZendeLin.Web.UI;

namespace ZendeLin.Web.admin.settings
{
    public class index_setting : Web.UI.ManagePage
    {
        /// <summary>
        /// Template folder name under templates, used to build the about.xml path for both reading
        /// and writing.
        /// </summary>
        protected string skinname = "";
        protected string channel_name;

        protected HtmlForm form1;
        protected Repeater rpt_area;
        protected Panel Panel_banner;
        protected DropDownList ddlList;
        protected TextBox txtTitle;
        protected DropDownList ddlFont;
        protected TextBox txtSize;
        protected TextBox txtColor;
        protected TextBox txtLeft;
        protected TextBox txtTop;
        protected RadioButtonList ddlBold;
        protected Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or zero channel_id falls back to the site's default channel.
            channel_id = DTRequest.GetQueryInt("channel_id");
            if (channel_id == 0)
            {
                channel_id = new BLL.siteconfig().getDefaultChannelId();
            }
            //取得模型ID对应中文名称
            channel_name = new BLL.channel().GetChannelName(channel_id); //取得模型ID对应中文名称；
            // The permission key embeds the channel name; a channel named "article" gives
            // "channel_article_index_setting".
            ChkAdminLevel("channel_" + channel_name + "_index_setting", DTEnums.ActionEnum.View.ToString()); //检查栏目权限 

            skinname = new BLL.tag().getSkinName(channel_id);
            if (!Page.IsPostBack)
            {
                BindRpt();
            }
        }

        protected void BindRpt()
        {
            #region

            try
            {
                string path = Utils.GetMapPath("../../templates/" + skinname + "/about.xml");
                List<areaitem> list = new List<areaitem>();
                // Each node returned for about/indexArea must carry id, name and value attributes.
                // id and value go through int.Parse, so a missing or non-numeric one throws into
                // the catch below and stops the rest of the binding.
                XmlNodeList nodelist = XmlHelper.ReadNodes(path, "about/indexArea");
                foreach (XmlElement describe in nodelist)
                {

                    areaitem item = new areaitem();
                    item.ID = int.Parse(describe.Attributes["id"].Value);
                    item.Name = describe.Attributes["name"].Value;
                    item.Value = int.Parse(describe.Attributes["value"].Value);
                    list.Add(item);
                }

                rpt_area.DataSource = list;
                rpt_area.DataBind();

                //banner

                XmlDocument docs = new XmlDocument();
                // With no resolver, loading does not fetch external DTDs or entities referenced by
                // the file.
                docs.XmlResolver = null;
                docs.Load(path);

                XmlNode node_banner = docs.SelectSingleNode("about/banner");
                // A banner node with no children hides the whole banner editor instead of showing
                // empty fields.
                if (node_banner.ChildNodes.Count > 0)
                {
                    XmlNodeList bannerNodes = node_banner.ChildNodes;
                    int i = 0;
                    foreach (XmlElement describe in bannerNodes)
                    {
                        ddlList.Items.Add(new ListItem(describe.Attributes["name"].Value, describe.Attributes["id"].Value));
                        // Only the first banner fills the edit fields, which matches ddlList
                        // showing its first item until the user changes it.
                        if (i == 0)
                        {
                            txtTitle.Text = describe.Attributes["text"].Value;
                            txtLeft.Text = describe.Attributes["left"].Value;
                            txtTop.Text = describe.Attributes["top"].Value;
                            txtSize.Text = describe.Attributes["size"].Value;
                            txtColor.Text = describe.Attributes["color"].Value;
                            ddlBold.SelectedValue = describe.Attributes["style"].Value;
                            ddlFont.SelectedValue = describe.Attributes["font"].Value;

                        }
                        i++;
                    }

                }
                else
                {
                    Panel_banner.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged with the skin name, so the page still renders with
                // whatever was bound before the error.
                Log.Error(skinname + "模板不存在" + ex.Message);
            }
            #endregion
        }

        protected void rpt_area_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            #region

            try
            {
                // Header and footer items have no ddl_area, so this check limits the work to data
                // rows.
                if (e.Item.FindControl("ddl_area") != null)
                {
                    DropDownList ddl_area = (DropDownList)e.Item.FindControl("ddl_area");
                    ddl_area.DataSource = new BLL.article_category().GetList(0, channel_id, 0);
                    DataTable dt = new BLL.article_category().GetList(0, channel_id, 0);

                    // The empty-value first entry means no category is bound; btnSave_Click skips
                    // dropdowns left on it.
                    ddl_area.Items.Add(new ListItem("请选择绑定栏目", ""));

                    foreach (DataRow dr in dt.Rows)
                    {
                        string _id = dr["id"].ToString();
                        int _depth = int.Parse(dr["class_layer"].ToString());
                        string _title = dr["title"].ToString().Trim();
                        // Top-layer categories are added as they are. Deeper ones get "├ " and a
                        // prefix from Utils.StringOfChar, built from class_layer minus 1 and a
                        // full-width space; for example, layer 3 passes 2.
                        if (_depth == 1)
                        {
                            ddl_area.Items.Add(new ListItem(_title, _id));
                        }
                        else
                        {
                            _title = "├ " + _title;
                            _title = Utils.StringOfChar((_depth - 1), "　") + _title;
                            ddl_area.Items.Add(new ListItem(_title, _id));
                        }
                    }
                    // Preselects the category id stored in the area's value attribute; a value of
                    // 12 selects the entry whose id is "12".
                    ddl_area.SelectedValue = ((areaitem)e.Item.DataItem).Value.ToString();
                }
            }
            catch (Exception)
            { throw; }
            #endregion
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            #region

            ChkAdminLevel("channel_" + channel_name + "_index_setting", DTEnums.ActionEnum.Edit.ToString()); //检查栏目权限
            //保存区域
            string path1 = Utils.GetMapPath("../../templates/" + skinname + "/about.xml");
            // Repeaters are found only among the children of the page's top-level controls,
            // matched by type name.
            int i = this.Page.Controls.Count;

            for (int j = 0; j < i; j++)
            {

                foreach (Control c in this.Page.Controls[j].Controls)
                {
                    if (c.GetType().UnderlyingSystemType.Name.Equals("Repeater"))
                    {
                        for (int l = 0; l < c.Controls.Count; l++)
                        {

                            // Each repeater item is expected to hold the dropdown as its second
                            // child control, so this cast depends on that template layout.
                            DropDownList t = (DropDownList)c.Controls[l].Controls[1];
                            switch (t.ID)
                            {
                                case "ddl_area":
                                    XmlDocument xmldoc = XmlHelper.LoadXmlDoc(path1);
                                    XmlNodeList nodeList = xmldoc.SelectNodes("about/indexArea/item");
                                    foreach (XmlNode xnl in nodeList)
                                    {
                                        XmlElement xe = (XmlElement)xnl;
                                        // The dropdown's ToolTip is compared with the area's id
                                        // attribute. On a match, and only if a category was
                                        // chosen, the area's name and value are replaced by that
                                        // category's title and id.
                                        if (xe.Attributes["id"].Value.Equals(t.ToolTip) && t.SelectedValue != "")
                                        {
                                            Model.article_category mcategory = new BLL.article_category().GetModel(int.Parse(t.SelectedValue));
                                            xe.SetAttribute("name", mcategory.title);
                                            xe.SetAttribute("value", mcategory.id.ToString());
                                        }
                                    }
                                    // The file is loaded and saved once per repeater item, so each
                                    // pass starts from the previous pass's changes.
                                    xmldoc.Save(path1);

                                    break;

                                case "ddl_linkarea":
                                    // continue moves on to the next repeater item without touching
                                    // the file.
                                    continue;


                            }

                        }
                    }
                }
            }

            //修改banner
            XmlDocument docs = XmlHelper.LoadXmlDoc(path1);

            // The banner step reloads the file after the area writes, so it keeps them; it only
            // runs when at least one banner was listed.
            if (ddlList.Items.Count > 0)
            {
                string modifyNodeName = ddlList.SelectedItem.Value;
                XmlNodeList nodeListb = docs.SelectNodes("about/banner/item");
                foreach (XmlNode xnl in nodeListb)
                {
                    XmlElement xe = (XmlElement)xnl;
                    // Only the banner whose id equals the selected ddlList value takes the text,
                    // position, size, color, font and style from the edit fields.
                    if (xe.Attributes["id"].Value.Equals(modifyNodeName))
                    {
                        xe.SetAttribute("id", modifyNodeName);
                        xe.SetAttribute("top", txtTop.Text);
                        xe.SetAttribute("left", txtLeft.Text);
                        xe.SetAttribute("text", txtTitle.Text);
                        xe.SetAttribute("size", txtSize.Text);
                        xe.SetAttribute("color", txtColor.Text);
                        xe.SetAttribute("font", ddlFont.SelectedItem.Value);
                        xe.SetAttribute("style", ddlBold.SelectedItem.Value);
                    }
                }
                docs.Save(path1);

            }
            JscriptMsg("修改信息成功！", "index_setting.aspx?channel_id=" + channel_id, "Success");
            #endregion
        }

        protected void ddlList_SelectedIndexChanged(object sender, EventArgs e)
        {
            #region

            try
            {
                string path = Utils.GetMapPath("../../templates/" + skinname + "/about.xml");
                XmlNodeList nodelist = XmlHelper.ReadNodes(path, "about/banner");
                foreach (XmlElement describe in nodelist)
                {
                    // The fields are refilled from the banner whose id matches the new selection;
                    // if none matches, they keep their previous values.
                    if (ddlList.SelectedItem.Value.Equals(describe.Attributes["id"].Value))
                    {
                        txtTitle.Text = describe.Attributes["text"].Value;
                        txtLeft.Text = describe.Attributes["left"].Value;
                        txtTop.Text = describe.Attributes["top"].Value;
                        txtSize.Text = describe.Attributes["size"].Value;
                        txtColor.Text = describe.Attributes["color"].Value;
                        ddlBold.SelectedValue = describe.Attributes["style"].Value;
                        ddlFont.SelectedValue = describe.Attributes["font"].Value;
                    }
                }
            }
            catch (Exception)
            { throw; }
            #endregion
        }
    }
}
