/*
 * Loads an XML file from disk and either returns the children of the first node matching an XPath,
 * or imports a node under that match and saves the file. Every call reloads the file, so nothing
 * is cached between calls.
 */
using System.Xml;

namespace ZendeLin.Common
{
    /// <summary>
    /// XML操作类
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 加载XML文档
        /// </summary>
        public static XmlDocument LoadXmlDoc(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(filePath);
            return doc;
        }

        /// <summary>
        /// 读取指定节点的子节点
        /// </summary>
        /// <param name="filePath">XML文件路径</param>
        /// <param name="xPath">节点XPath</param>
        public static XmlNodeList ReadNodes(string filePath, string xPath)
        {
            XmlNode node = LoadXmlDoc(filePath).SelectSingleNode(xPath);
            // When nothing matches, the empty child list of a new document is returned, so callers
            // can loop over the result without a null check.
            return node == null ? new XmlDocument().ChildNodes : node.ChildNodes;
        }

        /// <summary>
        /// 将节点追加为指定节点的子节点并保存
        /// </summary>
        public static void AppendChild(string filePath, string xPath, XmlNode node)
        {
            XmlDocument doc = LoadXmlDoc(filePath);
            // ImportNode with deep copy is required because a node from another document cannot be
            // appended directly. If xPath matches nothing, SelectSingleNode returns null and this
            // line throws.
            doc.SelectSingleNode(xPath).AppendChild(doc.ImportNode(node, true));
            doc.Save(filePath);
        }
    }
}
