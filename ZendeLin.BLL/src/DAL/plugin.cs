/*
 * Works on plugin folders on disk rather than a table: each subfolder holding a plugin.config
 * counts as one plugin. GetList scans the subfolders, and GetInfo reads directory, isload and
 * selfnav from a folder's config. The other methods take an XPath into that config and then run
 * the node's text as SQL, copy its child elements into the site's urls.config or
 * navigation.config, or overwrite the node's text. dirPath must end with a slash, because Config
 * joins it to the file name by plain concatenation.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZendeLin.Common;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:plugin，插件目录(dirPath)中的plugin.config，及其写入的urls.config、navigation.config
    /// </summary>
    public class plugin : Iplugin
    {
        /// <summary>
        /// 插件根目录下的全部插件
        /// </summary>
        public List<ZendeLin.Model.plugin> GetList(string dirPath)
        {
            List<ZendeLin.Model.plugin> ls = new List<ZendeLin.Model.plugin>();
            // Only direct subfolders are checked, and any folder without plugin.config is skipped.
            // A "/" is appended because Config concatenates dirPath and the file name directly.
            foreach (string dir in Directory.GetDirectories(dirPath))
            {
                if (File.Exists(Path.Combine(dir, "plugin.config")))
                {
                    ls.Add(GetInfo(dir + "/"));
                }
            }
            return ls;
        }

        /// <summary>
        /// 插件信息
        /// </summary>
        public ZendeLin.Model.plugin GetInfo(string dirPath)
        {
            // Reads the three values from the plugin root element. isload is parsed with
            // Utils.StrToInt, with 0 passed as the fallback argument.
            XmlNode node = Config(dirPath).SelectSingleNode("plugin");
            return new ZendeLin.Model.plugin
            {
                directory = node.SelectSingleNode("directory").InnerText,
                isload = Utils.StrToInt(node.SelectSingleNode("isload").InnerText, 0),
                selfnav = node.SelectSingleNode("selfnav").InnerText
            };
        }

        /// <summary>
        /// 执行插件节点中的SQL语句
        /// </summary>
        public void ExeSqlStr(string dirPath, string xPath)
        {
            XmlNode node = Config(dirPath).SelectSingleNode(xPath);
            // A missing node or blank text skips execution. Otherwise the whole node text is sent
            // to ExecuteSql as one command.
            if (node != null && node.InnerText.Trim() != "")
            {
                DbHelperSQLite.ExecuteSql(node.InnerText);
            }
        }

        /// <summary>
        /// 将插件节点的子节点(rewrite)追加到站点的urls.config
        /// </summary>
        public void AppendNodes(string dirPath, string xPath)
        {
            string urlsPath = Utils.GetMapPath("~/xmlconfig/urls.config");
            XmlDocument urls = XmlHelper.LoadXmlDoc(urlsPath);
            // Only element children are copied, so comments and whitespace text between them are
            // left out. ImportNode with deep set to true brings each element and its subtree into
            // the urls document, which is saved once after the loop.
            foreach (XmlNode item in Config(dirPath).SelectSingleNode(xPath).ChildNodes)
            {
                if (item is XmlElement)
                {
                    urls.DocumentElement.AppendChild(urls.ImportNode(item, true));
                }
            }
            urls.Save(urlsPath);
        }

        /// <summary>
        /// 将插件的菜单节点追加到后台导航(navigation.config)中parentName节点下，地址前加navPath
        /// </summary>
        public void AppendMenuNodes(string navPath, string dirPath, string xPath, string parentName, string navType)
        {
            string navigationPath = Utils.GetMapPath("~/xmlconfig/navigation.config");
            XmlDocument navigation = XmlHelper.LoadXmlDoc(navigationPath);
            // An empty parentName, or a name that matches no nav element, places the menus
            // directly under the document root.
            XmlNode parent = parentName == "" ? navigation.DocumentElement
                : navigation.SelectSingleNode("//nav[@name='" + parentName + "']") ?? navigation.DocumentElement;
            foreach (XmlNode item in Config(dirPath).SelectSingleNode(xPath).ChildNodes)
            {
                if (item is XmlElement)
                {
                    XmlElement nav = (XmlElement)navigation.ImportNode(item, true);
                    // descendant-or-self covers the imported element and every nav nested in it.
                    // With navPath "admin/" and url "list.aspx" the result is "admin/list.aspx",
                    // and each of those nav elements also gets nav_type.
                    foreach (XmlElement xe in nav.SelectNodes("descendant-or-self::nav"))
                    {
                        xe.SetAttribute("url", navPath + xe.GetAttribute("url"));
                        xe.SetAttribute("nav_type", navType);
                    }
                    parent.AppendChild(nav);
                }
            }
            navigation.Save(navigationPath);
        }

        /// <summary>
        /// 修改plugin.config中节点的值
        /// </summary>
        public void UpdateNodeValue(string dirPath, string xPath, string value)
        {
            XmlDocument doc = Config(dirPath);
            // The matched node's text is replaced and the whole plugin.config is written back to
            // the same path it was read from.
            doc.SelectSingleNode(xPath).InnerText = value;
            doc.Save(dirPath + "plugin.config");
        }

        /// <summary>
        /// Loads the file fresh on each call, so no method sees another's unsaved changes.
        /// </summary>
        private XmlDocument Config(string dirPath)
        {
            return XmlHelper.LoadXmlDoc(dirPath + "plugin.config");
        }
    }
}
