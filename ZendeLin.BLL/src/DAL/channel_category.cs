/*
 * Reads and updates sites in dt_channel_category. GetModel reuses GetList with a fixed order to
 * pick the default site.
 */
using System;
using System.Data;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:channel_category(站点)
    /// </summary>
    public class channel_category : Ichannel_category
    {
        /// <summary>
        /// 得到默认站点
        /// </summary>
        public ZendeLin.Model.channel_category GetModel()
        {
            // Takes one row: a site with the highest is_default comes first, then the lowest
            // sort_id, then the lowest id. Returns null when the table is empty.
            DataTable dt = GetList(1, "", "is_default desc,sort_id asc,id asc").Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            return new ZendeLin.Model.channel_category
            {
                id = Convert.ToInt32(row["id"]),
                title = row["title"].ToString(),
                build_path = row["build_path"].ToString(),
                templet_path = row["templet_path"].ToString(),
                domain = row["domain"].ToString(),
                is_default = Convert.ToInt32(row["is_default"]),
                sort_id = Convert.ToInt32(row["sort_id"])
            };
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return DbHelperSQLite.GetList("select id,title,build_path,templet_path,domain,is_default,sort_id from dt_channel_category", Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 站点数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            // A blank strWhere counts every site.
            return Convert.ToInt32(DbHelperSQLite.GetSingle("select count(1) from dt_channel_category" + (strWhere.Trim() == "" ? "" : " where " + strWhere)));
        }

        /// <summary>
        /// 修改生成目录为build_path的站点的一列数据，如 templet_path='default'
        /// </summary>
        public void UpdateField(string build_path, string strValue)
        {
            // Changes every site whose build_path matches, not just one. strValue becomes the SET
            // clause exactly as written.
            DbHelperSQLite.ExecuteSql("update dt_channel_category set " + strValue + " where build_path=@build_path",
                new System.Data.SQLite.SQLiteParameter("@build_path", build_path));
        }
    }
}
