/*
 * Reads and creates admin roles in dt_manager_role, whose permission rows live in
 * dt_manager_role_value and are linked by role_id. GetModel loads the role row first, then its
 * permission rows, optionally keeping only nav names with a given prefix. Add inserts the role,
 * reads back the new row id, stamps it on every permission and hands that list to
 * manager_role_value for a batch insert. GetMaxId reports the highest role id, or 0.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:manager_role
    /// </summary>
    public class manager_role : Imanager_role
    {
        /// <summary>
        /// 得到一个对象实体(含权限值)
        /// </summary>
        public ZendeLin.Model.manager_role GetModel(int id)
        {
            return GetModel(id, "");
        }

        /// <summary>
        /// 得到一个对象实体，只含导航名以nav_name开头的权限值
        /// </summary>
        public ZendeLin.Model.manager_role GetModel(int id, string nav_name)
        {
            DataSet ds = DbHelperSQLite.Query("select id,role_name,role_type,is_sys from dt_manager_role where id=@id",
                new SQLiteParameter("@id", id));
            // A role id with no row returns null before any permission query runs, so callers must
            // check the result.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow row = ds.Tables[0].Rows[0];
            ZendeLin.Model.manager_role model = new ZendeLin.Model.manager_role
            {
                id = Convert.ToInt32(row["id"]),
                role_name = row["role_name"].ToString(),
                role_type = Convert.ToInt32(row["role_type"]),
                is_sys = Convert.ToInt32(row["is_sys"])
            };
            // The filter compares the first length(@nav_name) characters of nav_name with
            // @nav_name. Prefix "sys_" keeps "sys_config" and "sys_user" but drops "user_list".
            // Rows come in id order.
            DataTable dt = DbHelperSQLite.Query("select id,nav_name,action_type from dt_manager_role_value where role_id=@role_id and substr(nav_name,1,length(@nav_name))=@nav_name order by id",
                new SQLiteParameter("@role_id", model.id), new SQLiteParameter("@nav_name", nav_name)).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // role_id is copied from the loaded role rather than read from the row, because
                // the query already filtered on it.
                model.manager_role_values.Add(new ZendeLin.Model.manager_role_value
                {
                    id = Convert.ToInt32(dr["id"]),
                    role_id = model.id,
                    nav_name = dr["nav_name"].ToString(),
                    action_type = dr["action_type"].ToString()
                });
            }
            return model;
        }

        /// <summary>
        /// 增加一个角色及其权限值，返回新ID
        /// </summary>
        public int Add(ZendeLin.Model.manager_role model)
        {
            // The insert and last_insert_rowid() run in one GetSingle call. The value read back is
            // the row id given to the role just inserted.
            int id = Convert.ToInt32(DbHelperSQLite.GetSingle("insert into dt_manager_role(role_name,role_type,is_sys) values (@role_name,@role_type,@is_sys);select last_insert_rowid();",
                new SQLiteParameter("@role_name", model.role_name),
                new SQLiteParameter("@role_type", model.role_type),
                new SQLiteParameter("@is_sys", model.is_sys)));
            // Every permission gets the new id before the batch insert, so the caller's model
            // objects are changed as well.
            model.manager_role_values.ForEach(p => p.role_id = id);
            // The role row already exists at this point; the permission rows go in through a
            // separate call.
            new manager_role_value().Add(model.manager_role_values);
            return id;
        }

        /// <summary>
        /// 取当前最大ID
        /// </summary>
        public int GetMaxId()
        {
            object obj = DbHelperSQLite.GetSingle("select max(id) from dt_manager_role");
            // A null result from GetSingle gives 0; any other value is converted to int.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }
    }
}
