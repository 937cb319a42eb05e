/*
 * Builds a plugin's member menu from the nested elements under an XPath in its plugin.config.
 * AddUserMenu finds the node, and AddMenus walks it depth first, inserting each element through
 * Add and using the returned id as the parent of that element's children.
 */
using System.Xml;
using ZendeLin.Common;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 插件的会员菜单
    /// </summary>
    public class plugins_menu : Iplugins_menu
    {
        private readonly Iplugins_menu dal = GetDB.Createplugins_menu();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.plugins_menu model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 将插件plugin.config中xPath节点下的菜单(含子菜单)加入会员菜单，地址前加navPath
        /// </summary>
        public void AddUserMenu(string navPath, string dirPath, string xPath, int parent_id, int plugin_id)
        {
            XmlNode node = XmlHelper.LoadXmlDoc(dirPath + "plugin.config").SelectSingleNode(xPath);
            // A missing node adds nothing.
            if (node != null)
            {
                AddMenus(navPath, node, parent_id, plugin_id);
            }
        }

        private void AddMenus(string navPath, XmlNode node, int parent_id, int plugin_id)
        {
            foreach (XmlNode item in node.ChildNodes)
            {
                XmlElement xe = item as XmlElement;
                if (xe == null)
                {
                    // Comments, text and other non-element children are skipped.
                    continue;
                }
                // The id returned here becomes parent_id for this element's children. For example,
                // a top menu added with id 12 gives each of its sub-items parent_id 12.
                int id = Add(new ZendeLin.Model.plugins_menu
                {
                    plugin_id = plugin_id,
                    menu_name = xe.GetAttribute("name"),
                    menu_desc = xe.GetAttribute("desc"),
                    menu_url = navPath + xe.GetAttribute("url"),
                    parent_id = parent_id,
                    menu_show = 1
                });
                AddMenus(navPath, xe, id, plugin_id);
            }
        }
    }
}
