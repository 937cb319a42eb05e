/*
 * Inserts one member menu entry for a plugin into dt_plugins_menu and returns the new row id. The
 * id is read with last_insert_rowid() in the same GetSingle call as the insert.
 */
using System;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:plugins_menu(插件的会员菜单)
    /// </summary>
    public class plugins_menu : Iplugins_menu
    {
        /// <summary>
        /// 增加一条数据，返回新ID
        /// </summary>
        public int Add(ZendeLin.Model.plugins_menu model)
        {
            // plugin_id and parent_id are stored exactly as the model carries them; this method
            // does not check either against other rows.
            return Convert.ToInt32(DbHelperSQLite.GetSingle("insert into dt_plugins_menu(plugin_id,menu_name,menu_desc,menu_url,parent_id,menu_show)"
                + " values (@plugin_id,@menu_name,@menu_desc,@menu_url,@parent_id,@menu_show);select last_insert_rowid();",
                new SQLiteParameter("@plugin_id", model.plugin_id),
                new SQLiteParameter("@menu_name", model.menu_name),
                new SQLiteParameter("@menu_desc", model.menu_desc),
                new SQLiteParameter("@menu_url", model.menu_url),
                new SQLiteParameter("@parent_id", model.parent_id),
                new SQLiteParameter("@menu_show", model.menu_show)));
        }
    }
}
