/*
 * Stores which categories an admin user may manage on each channel in dt_manager_category, one row
 * per user, category and channel triple. The existence check and both inserts bind that triple
 * through the shared Parameters helper, so their @names always match the SQL text. Delete removes
 * all of a user's rows for one channel. get_category_list turns the rows that remain into a
 * comma-separated id string.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:manager_category
    /// </summary>
    public class manager_category : Imanager_category
    {
        private const string insertSql = "insert into dt_manager_category(user_id,category_id,channel_id) values (@user_id,@category_id,@channel_id)";

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int user_id, int category_id, int channel_id)
        {
            // All three ids must match. A user who holds category 5 on channel 2 but not on
            // channel 3 gives true for (user, 5, 2) and false for (user, 5, 3).
            return DbHelperSQLite.Exists("select count(1) from dt_manager_category where user_id=@user_id and category_id=@category_id and channel_id=@channel_id",
                Parameters(user_id, category_id, channel_id));
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        public int Add(List<ZendeLin.Model.manager_category> ls)
        {
            // Each model becomes its own insert statement with its own parameter array. An empty
            // list gives an empty statement list. The whole list goes to ExecuteSqlTran in one
            // call, and its result is returned unchanged.
            var sqlList = new List<KeyValuePair<string, SQLiteParameter[]>>();
            foreach (ZendeLin.Model.manager_category model in ls)
            {
                sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>(insertSql, Parameters(model.user_id, model.category_id, model.channel_id)));
            }
            return DbHelperSQLite.ExecuteSqlTran(sqlList);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.manager_category model)
        {
            return DbHelperSQLite.ExecuteSql(insertSql, Parameters(model.user_id, model.category_id, model.channel_id));
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // A blank or whitespace-only strWhere leaves the query unfiltered; any other text is
            // appended after " where " as given. strWhere must not be null, since Trim is called
            // on it.
            return DbHelperSQLite.Query("select id,user_id,category_id,channel_id from dt_manager_category" + (strWhere.Trim() == "" ? "" : " where " + strWhere));
        }

        /// <summary>
        /// 删除管理员在一个站点的栏目权限
        /// </summary>
        public bool Delete(int channel_id, int user_id)
        {
            // True when at least one row was removed, so false means the user had no rows for that
            // channel.
            return DbHelperSQLite.ExecuteSql("delete from dt_manager_category where channel_id=@channel_id and user_id=@user_id",
                new SQLiteParameter("@channel_id", channel_id), new SQLiteParameter("@user_id", user_id)) > 0;
        }

        /// <summary>
        /// 管理员在一个站点可管理的栏目ID(逗号分隔)
        /// </summary>
        public string get_category_list(int channel_id, int user_id)
        {
            // Ordered by category_id so the joined string is stable: stored ids 7, 3 and 12 give
            // "3,7,12". With no rows the list stays empty.
            DataTable dt = DbHelperSQLite.Query("select category_id from dt_manager_category where channel_id=@channel_id and user_id=@user_id order by category_id",
                new SQLiteParameter("@channel_id", channel_id), new SQLiteParameter("@user_id", user_id)).Tables[0];
            List<string> ids = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                ids.Add(dr[0].ToString());
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Builds a new array on every call, so no parameter object is shared between statements of
        /// one batch.
        /// </summary>
        private static SQLiteParameter[] Parameters(int user_id, int category_id, int channel_id)
        {
            return new SQLiteParameter[] {
                new SQLiteParameter("@user_id", user_id),
                new SQLiteParameter("@category_id", category_id),
                new SQLiteParameter("@channel_id", channel_id) };
        }
    }
}
