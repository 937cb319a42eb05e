/*
 * Keeps per-channel settings in an XML file whose root holds one extconfig element per channel,
 * identified by an id attribute. loadConfig reads one element and deserializes it. saveConifg
 * rewrites the elements for the given channels, leaves other channels' elements in place, and
 * saves the whole file.
 */
using System.Collections.Generic;
using System.Xml;
using ZendeLin.Common;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:extconfig，根节点 extconfig 下每个频道一个 extconfig 节点(id 为频道ID)
    /// </summary>
    public class extconfig : Iextconfig
    {
        /// <summary>
        /// Static, so every instance in this process shares it. Two saves cannot interleave their
        /// load, edit and save of the file.
        /// </summary>
        private static readonly object lockHelper = new object();

        /// <summary>
        /// 读取频道的配置，没有则返回null
        /// </summary>
        public ZendeLin.Model.extconfig loadConfig(string configFilePath, int channel_id)
        {
            // Selects the extconfig child of the root whose id attribute equals the channel id.
            // Returns null when no such element exists.
            XmlNode node = XmlHelper.LoadXmlDoc(configFilePath).SelectSingleNode("extconfig/extconfig[@id='" + channel_id + "']");
            if (node == null)
            {
                return null;
            }
            // The element's children are wrapped in a new extconfig root for deserialization. True
            // and False are lowercased to the true and false forms that XML booleans use.
            return (ZendeLin.Model.extconfig)SerializationHelper.LoadByXml(typeof(ZendeLin.Model.extconfig),
                ("<extconfig>" + node.InnerXml + "</extconfig>").Replace("True", "true").Replace("False", "false"));
        }

        /// <summary>
        /// 保存频道的配置
        /// </summary>
        public ZendeLin.Model.extconfig saveConifg(ZendeLin.Model.extconfig model, string configFilePath)
        {
            // Saves through the dictionary overload, keyed by the model's own channel_id.
            saveConifg(new Dictionary<int, ZendeLin.Model.extconfig> { { model.channel_id, model } }, configFilePath);
            return model;
        }

        /// <summary>
        /// 保存各频道的配置(键为频道ID)，其他频道的配置不变
        /// </summary>
        public Dictionary<int, ZendeLin.Model.extconfig> saveConifg(Dictionary<int, ZendeLin.Model.extconfig> dict, string configFilePath)
        {
            lock (lockHelper)
            {
                // The file is loaded inside the lock, so every entry is applied to the current
                // content. The file is written once after all entries are applied.
                XmlDocument doc = XmlHelper.LoadXmlDoc(configFilePath);
                foreach (KeyValuePair<int, ZendeLin.Model.extconfig> item in dict)
                {
                    XmlElement node = doc.CreateElement("extconfig");
                    node.SetAttribute("id", item.Key.ToString());
                    // The new element holds only channel_id and filtermode, written as lowercase
                    // true/false. Replacing an existing element drops any other child elements it
                    // had.
                    node.InnerXml = "<channel_id>" + item.Value.channel_id + "</channel_id><filtermode>"
                        + (item.Value.filtermode ? "true" : "false") + "</filtermode>";
                    XmlNode old = doc.DocumentElement.SelectSingleNode("extconfig[@id='" + item.Key + "']");
                    if (old == null)
                    {
                        doc.DocumentElement.AppendChild(node);
                    }
                    else
                    {
                        doc.DocumentElement.ReplaceChild(node, old);
                    }
                }
                doc.Save(configFilePath);
            }
            return dict;
        }
    }
}
