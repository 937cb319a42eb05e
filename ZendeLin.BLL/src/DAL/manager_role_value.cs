/*
 * Checks, batch-inserts and lists rows of dt_manager_role_value, each tying a role_id to a
 * nav_name and an action_type. manager_role.Add uses the batch insert after it has set the new
 * role id on every item.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:manager_role_value
    /// </summary>
    public class manager_role_value : Imanager_role_value
    {
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            // True when a row with this id exists, based on the count the query returns.
            return DbHelperSQLite.Exists("select count(1) from dt_manager_role_value where id=@id",
                new SQLiteParameter("@id", id));
        }

        /// <summary>
        /// 批量增加数据
        /// </summary>
        public int Add(List<ZendeLin.Model.manager_role_value> ls)
        {
            // Each item becomes one insert with its own parameters, and all of them go to
            // ExecuteSqlTran in a single call. An empty list passes an empty statement list, and
            // the helper's result is returned unchanged.
            var sqlList = new List<KeyValuePair<string, SQLiteParameter[]>>();
            foreach (ZendeLin.Model.manager_role_value model in ls)
            {
                sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>(
                    "insert into dt_manager_role_value(role_id,nav_name,action_type) values (@role_id,@nav_name,@action_type)",
                    new SQLiteParameter[] {
                        new SQLiteParameter("@role_id", model.role_id),
                        new SQLiteParameter("@nav_name", model.nav_name),
                        new SQLiteParameter("@action_type", model.action_type) }));
            }
            return DbHelperSQLite.ExecuteSqlTran(sqlList);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,role_id,nav_name,action_type from dt_manager_role_value");
            // A blank or whitespace-only filter leaves the query unfiltered. strWhere must not be
            // null, since Trim is called on it.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperSQLite.Query(strSql.ToString());
        }
    }
}
