/*
 * Lists rewrite rules from the site's xmlconfig/urls.config, the file that plugin.AppendNodes adds
 * to. Each call reads the child nodes of urls and keeps only rewrite elements that pass the
 * optional channel and type filters.
 */
using System.Collections.Generic;
using System.Xml;
using ZendeLin.Common;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:url_rewrite(xmlconfig/urls.config 的 rewrite 节点)
    /// </summary>
    public class url_rewrite : Iurl_rewrite
    {
        /// <summary>
        /// Resolved once when the instance is created; every GetList call on that instance uses the
        /// same path.
        /// </summary>
        private readonly string path = Utils.GetMapPath("~/xmlconfig/urls.config");

        /// <summary>
        /// 频道的页面模板，频道为空时返回全部
        /// </summary>
        public List<ZendeLin.Model.url_rewrite> GetList(string channel)
        {
            // Passes no type filter, so every rewrite element of the channel is returned.
            return GetList(channel, "");
        }

        /// <summary>
        /// 频道中某一类型的页面模板(参数为空时不限)
        /// </summary>
        public List<ZendeLin.Model.url_rewrite> GetList(string channel, string type)
        {
            List<ZendeLin.Model.url_rewrite> ls = new List<ZendeLin.Model.url_rewrite>();
            foreach (XmlNode node in XmlHelper.ReadNodes(path, "urls"))
            {
                XmlElement xe = node as XmlElement;
                // Non-element nodes and elements not named rewrite are skipped. A blank channel or
                // type does not filter: channel "news" with a blank type returns every rewrite
                // element whose channel attribute is "news".
                if (xe == null || xe.Name != "rewrite"
                    || (channel != "" && xe.GetAttribute("channel") != channel)
                    || (type != "" && xe.GetAttribute("type") != type))
                {
                    continue;
                }
                ls.Add(new ZendeLin.Model.url_rewrite
                {
                    name = xe.GetAttribute("name"),
                    type = xe.GetAttribute("type"),
                    page = xe.GetAttribute("page"),
                    inherit = xe.GetAttribute("inherit"),
                    templet = xe.GetAttribute("templet"),
                    channel = xe.GetAttribute("channel")
                });
            }
            return ls;
        }
    }
}
