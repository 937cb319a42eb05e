/*
 * Lists the extra fields defined for a channel (or for every channel when the id is 0), ordered by
 * sort_id and then id. Article queries use that order as the order of the extra columns.
 */
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:article_attribute_field(频道的扩展字段)
    /// </summary>
    public class article_attribute_field : Iarticle_attribute_field
    {
        /// <summary>
        /// 频道的扩展字段列表(频道为0时为全部)
        /// </summary>
        public DataSet GetList(int channel_id, string strWhere)
        {
            // "where 1=1" lets strWhere always be joined with " and ". @channel_id is passed even
            // when the SQL does not use it.
            string where = channel_id > 0 ? " where channel_id=@channel_id" : " where 1=1";
            if (strWhere.Trim() != "")
            {
                where += " and " + strWhere;
            }
            return DbHelperSQLite.Query("select id,channel_id,name,title,sort_id from dt_article_attribute_field" + where + " order by sort_id asc,id asc",
                new SQLiteParameter("@channel_id", channel_id));
        }
    }
}
