/*
 * Looks up channels in dt_channel: the first channel of a site, a channel's name, or a filtered
 * list.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:channel(频道)
    /// </summary>
    public class channel : Ichannel
    {
        /// <summary>
        /// 站点的频道ID，没有返回0
        /// </summary>
        public int GetChannelId(int channel_category_id)
        {
            // When a site has several channels, the one with the lowest sort_id wins, and id
            // breaks ties. Returns 0 when the site has no channel.
            object obj = DbHelperSQLite.GetSingle("select id from dt_channel where category_id=@category_id order by sort_id asc,id asc limit 1",
                new SQLiteParameter("@category_id", channel_category_id));
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string GetChannelName(int channel_id)
        {
            object obj = DbHelperSQLite.GetSingle("select name from dt_channel where id=@id",
                new SQLiteParameter("@id", channel_id));
            // Returns "" when no channel has this id.
            return obj == null ? "" : obj.ToString();
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return DbHelperSQLite.GetList("select id,category_id,name,title,sort_id from dt_channel", Top, strWhere, filedOrder);
        }
    }
}
