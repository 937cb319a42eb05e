/*
 * Records installed plugins in dt_plugins. Add inserts a row and returns its new id, and
 * GetPluginId looks an id up by plugin name.
 */
using System;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:plugins(已安装的插件)
    /// </summary>
    public class plugins : Iplugins
    {
        /// <summary>
        /// 增加一条数据，返回新ID
        /// </summary>
        public int Add(ZendeLin.Model.plugins model)
        {
            // The insert and last_insert_rowid() run in one GetSingle call, so the returned value
            // is the row id just assigned.
            return Convert.ToInt32(DbHelperSQLite.GetSingle("insert into dt_plugins(plugin_name,plugin_desc) values (@plugin_name,@plugin_desc);select last_insert_rowid();",
                new SQLiteParameter("@plugin_name", model.plugin_name), new SQLiteParameter("@plugin_desc", model.plugin_desc)));
        }

        /// <summary>
        /// 插件的ID，没有返回0
        /// </summary>
        public int GetPluginId(string plugin_name)
        {
            // When several rows share a name, order by id desc with limit 1 returns the newest
            // one. No row gives 0.
            object obj = DbHelperSQLite.GetSingle("select id from dt_plugins where plugin_name=@plugin_name order by id desc limit 1",
                new SQLiteParameter("@plugin_name", plugin_name));
            return obj == null ? 0 : Convert.ToInt32(obj);
        }
    }
}
