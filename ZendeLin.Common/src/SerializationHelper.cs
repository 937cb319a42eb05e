/*
 * Deserializes an XML string into an object of the given type, using XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace ZendeLin.Common
{
    /// <summary>
    /// 序列化操作类
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// 从XML字符串反序列化
        /// </summary>
        public static object LoadByXml(Type type, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                // A new serializer is built for each call, and the reader is disposed once the
                // object is read.
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
