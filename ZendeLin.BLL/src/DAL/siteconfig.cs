/*
 * Keeps per-channel site settings in one XML file. Its root, siteconfigs, holds one siteconfig
 * element per channel, with the channel id in the id attribute. loadConfig finds that element and
 * deserializes its children into the model. saveConifg serializes the model, keeps only the
 * children of the serializer's root, and replaces or appends the channel's element before saving
 * the whole file under a static lock.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ZendeLin.Common;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:siteconfig，每个频道一个 siteconfig 节点(id 为频道ID)
    /// </summary>
    public class siteconfig : Isiteconfig
    {
        /// <summary>
        /// Static, so saves from every instance in the process take turns. loadConfig does not take
        /// it.
        /// </summary>
        private static readonly object lockHelper = new object();

        /// <summary>
        /// 读取频道的配置，没有则返回默认配置
        /// </summary>
        public ZendeLin.Model.siteconfig loadConfig(string configFilePath, int channel_id)
        {
            // A channel with no element gets a new model with only channel_id set; every other
            // field keeps its class default.
            XmlNode node = XmlHelper.LoadXmlDoc(configFilePath).SelectSingleNode("siteconfigs/siteconfig[@id='" + channel_id + "']");
            if (node == null)
            {
                return new ZendeLin.Model.siteconfig { channel_id = channel_id };
            }
            // Only the element's inner XML is taken and wrapped in a plain siteconfig root, so the
            // id attribute is not part of what gets deserialized. channel_id is set from the
            // argument afterwards.
            var model = (ZendeLin.Model.siteconfig)SerializationHelper.LoadByXml(typeof(ZendeLin.Model.siteconfig),
                "<siteconfig>" + node.InnerXml + "</siteconfig>");
            model.channel_id = channel_id;
            return model;
        }

        /// <summary>
        /// 保存频道的配置
        /// </summary>
        public ZendeLin.Model.siteconfig saveConifg(ZendeLin.Model.siteconfig model, string configFilePath)
        {
            lock (lockHelper)
            {
                XmlDocument doc = XmlHelper.LoadXmlDoc(configFilePath);
                XmlElement node = doc.CreateElement("siteconfig");
                node.SetAttribute("id", model.channel_id.ToString());
                using (StringWriter writer = new StringWriter())
                {
                    // An empty prefix mapped to an empty namespace stops xsi and xsd declarations
                    // from being written on the serialized root.
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    ns.Add("", "");
                    new XmlSerializer(typeof(ZendeLin.Model.siteconfig)).Serialize(writer, model, ns);
                    XmlDocument item = new XmlDocument();
                    item.LoadXml(writer.ToString());
                    // Only the children of the serialized root are kept, because the new element
                    // already carries its own id attribute.
                    node.InnerXml = item.DocumentElement.InnerXml;
                }
                XmlNode root = doc.SelectSingleNode("siteconfigs");
                // An existing channel element is replaced in place and keeps its position; a new
                // channel is appended at the end of the root.
                XmlNode old = root.SelectSingleNode("siteconfig[@id='" + model.channel_id + "']");
                if (old == null)
                {
                    root.AppendChild(node);
                }
                else
                {
                    root.ReplaceChild(node, old);
                }
                doc.Save(configFilePath);
            }
            return model;
        }
    }
}
