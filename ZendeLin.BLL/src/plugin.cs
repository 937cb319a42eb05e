/*
 * Business-layer entry for plugins, each described by a plugin.config in its own directory.
 * Listing, info, SQL, node-append and node-update calls go straight to the data instance from
 * GetDB.Createplugin. MarkTemplet instead reads the config itself and asks PageTemplate to build a
 * page for each URL entry whose template file exists.
 */
using System.Collections.Generic;
using System.Xml;
using ZendeLin.Common;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 插件(plugins目录下各插件的plugin.config)
    /// </summary>
    public class plugin : Iplugin
    {
        private readonly Iplugin dal = GetDB.Createplugin();

        /// <summary>
        /// 插件根目录下的全部插件
        /// </summary>
        public List<ZendeLin.Model.plugin> GetList(string dirPath)
        {
            return dal.GetList(dirPath);
        }

        /// <summary>
        /// 插件信息
        /// </summary>
        public ZendeLin.Model.plugin GetInfo(string dirPath)
        {
            return dal.GetInfo(dirPath);
        }

        /// <summary>
        /// 执行插件节点中的SQL语句
        /// </summary>
        public void ExeSqlStr(string dirPath, string xPath)
        {
            dal.ExeSqlStr(dirPath, xPath);
        }

        /// <summary>
        /// 将插件的URL节点追加到urls.config
        /// </summary>
        public void AppendNodes(string dirPath, string xPath)
        {
            dal.AppendNodes(dirPath, xPath);
        }

        /// <summary>
        /// 将插件的菜单节点追加到后台导航
        /// </summary>
        public void AppendMenuNodes(string navPath, string dirPath, string xPath, string parentName, string navType)
        {
            dal.AppendMenuNodes(navPath, dirPath, xPath, parentName, navType);
        }

        /// <summary>
        /// 修改plugin.config中节点的值
        /// </summary>
        public void UpdateNodeValue(string dirPath, string xPath, string value)
        {
            dal.UpdateNodeValue(dirPath, xPath, value);
        }

        /// <summary>
        /// 由插件目录pluginPath中templatesDir下的模板生成插件URL节点(xPath)的页面(aspx/plugin/)
        /// </summary>
        public void MarkTemplet(string webPath, string pluginPath, string templatesDir, string dirPath, string xPath)
        {
            // dirPath is joined directly to plugin.config, so it needs a trailing separator. xPath
            // must select an existing node, because the result is used without a null check.
            XmlNode urls = XmlHelper.LoadXmlDoc(dirPath + "plugin.config").SelectSingleNode(xPath);
            foreach (XmlNode node in urls.ChildNodes)
            {
                XmlElement xe = node as XmlElement;
                // Only element children with a non-empty templet whose file exists are built. For
                // example, templet a.html with pluginPath plugins/x and templatesDir tpl checks
                // webPath + plugins/x/tpl/a.html.
                if (xe != null && xe.GetAttribute("templet") != ""
                    && Utils.FileExists(webPath + pluginPath + "/" + templatesDir + "/" + xe.GetAttribute("templet")))
                {
                    // page and inherit come from the same element, and an absent attribute arrives
                    // as an empty string. The "plugin" and 1 arguments are fixed for every page.
                    PageTemplate.GetTemplate(webPath, pluginPath, templatesDir, xe.GetAttribute("templet"), xe.GetAttribute("page"), xe.GetAttribute("inherit"), "plugin", 1);
                }
            }
        }
    }
}
