/*
 * Keeps template tags in an XML file with root tags, always read and written as a whole through
 * one XmlSerializer for a list of tag. Each change loads the full list, edits it in memory and
 * rewrites the file while holding a static lock; reads load fresh each time and take no lock.
 * Lookup and delete match a tag by property name through reflection, comparing the property
 * value's text form.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:tag，皮肤的 tags.config(根节点 tags，每个标签一个 tag 节点)
    /// </summary>
    public class tag : Itag
    {
        private static readonly object lockHelper = new object();
        /// <summary>
        /// Built once and shared. The root is renamed to "tags" so the list maps onto the file's
        /// root element.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<ZendeLin.Model.tag>), new XmlRootAttribute("tags"));

        /// <summary>
        /// 某类型的标签，类型为空时返回全部
        /// </summary>
        public List<ZendeLin.Model.tag> GetTagLs(string path, string type)
        {
            // The tag's type is compared in text form, so a type value of 3 matches the argument
            // "3".
            return Load(path).FindAll(p => type == "" || p.type.ToString() == type);
        }

        /// <summary>
        /// 字段等于某值的标签，没有返回null
        /// </summary>
        public ZendeLin.Model.tag GetModel(string path, string field, string value)
        {
            // Returns the first match only. field must name a public property of tag, since
            // GetProperty is used directly.
            return Load(path).Find(p => Field(p, field) == value);
        }

        /// <summary>
        /// 增加一个标签
        /// </summary>
        public bool Add(string path, ZendeLin.Model.tag model)
        {
            // No check for an existing id is made, so the same id can be stored twice. The method
            // returns true unless an exception is thrown.
            lock (lockHelper)
            {
                List<ZendeLin.Model.tag> ls = Load(path);
                ls.Add(model);
                Save(path, ls);
            }
            return true;
        }

        /// <summary>
        /// 更新一个标签(保留其ID)
        /// </summary>
        public bool Update(string path, ZendeLin.Model.tag model, string id)
        {
            lock (lockHelper)
            {
                List<ZendeLin.Model.tag> ls = Load(path);
                // Only the first tag with this id is replaced. The caller's model has its id
                // overwritten with the old id before it is stored.
                int index = ls.FindIndex(p => p.id == id);
                if (index < 0)
                {
                    return false;
                }
                model.id = id;
                ls[index] = model;
                Save(path, ls);
            }
            return true;
        }

        /// <summary>
        /// 删除字段等于某值的标签
        /// </summary>
        public bool Delete(string path, string field, string value)
        {
            lock (lockHelper)
            {
                List<ZendeLin.Model.tag> ls = Load(path);
                // Every matching tag is removed, and the file is rewritten only when at least one
                // was removed.
                if (ls.RemoveAll(p => Field(p, field) == value) == 0)
                {
                    return false;
                }
                Save(path, ls);
            }
            return true;
        }

        private static string Field(ZendeLin.Model.tag model, string field)
        {
            // Reads the named property's value and compares its ToString result.
            return typeof(ZendeLin.Model.tag).GetProperty(field).GetValue(model, null).ToString();
        }

        private static List<ZendeLin.Model.tag> Load(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                return (List<ZendeLin.Model.tag>)serializer.Deserialize(fs);
            }
        }

        private static void Save(string path, List<ZendeLin.Model.tag> ls)
        {
            // File.Create truncates any existing file before the serializer writes the new list.
            using (FileStream fs = File.Create(path))
            {
                serializer.Serialize(fs, ls);
            }
        }
    }
}
