/*
 * Wraps the ASP.NET application cache (HttpRuntime.Cache) for typed reads, inserts that expire
 * when a file changes, and removal of one entry or all entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Caching;

namespace ZendeLin.Common
{
    /// <summary>
    /// 缓存操作类
    /// </summary>
    public static class CacheHelper
    {
        /// <summary>
        /// 读取缓存项，不存在返回默认值
        /// </summary>
        public static T Get<T>(string key)
        {
            object value = HttpRuntime.Cache.Get(key);
            // Returns default(T) both when the key is missing and when the stored value is of
            // another type; for example, an int stored under a key and read as string gives null.
            return value is T ? (T)value : default(T);
        }

        /// <summary>
        /// 插入缓存项，文件改变时失效
        /// </summary>
        public static void Insert(string key, object value, string fileDependencyPath)
        {
            // Null values are skipped because Cache.Insert does not accept a null value.
            if (value == null)
            {
                return;
            }
            HttpRuntime.Cache.Insert(key, value, new CacheDependency(fileDependencyPath));
        }

        /// <summary>
        /// 删除缓存项
        /// </summary>
        public static void Remove(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }

        /// <summary>
        /// 删除全部缓存项
        /// </summary>
        public static void RemoveAll()
        {
            // Keys are collected first, so the cache is not changed while it is being enumerated.
            List<string> keys = new List<string>();
            IDictionaryEnumerator enumerator = HttpRuntime.Cache.GetEnumerator();
            while (enumerator.MoveNext())
            {
                keys.Add(enumerator.Key.ToString());
            }
            foreach (string key in keys)
            {
                HttpRuntime.Cache.Remove(key);
            }
        }
    }
}
