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
            DataSet ds = DbHelperSQLite.Query("select id,role_name,role_type,is_sys from dt_manager_role where id=@id",
                new SQLiteParameter("@id", id));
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
            DataTable dt = new manager_role_value().GetList("role_id=" + model.id).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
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
    }
}
