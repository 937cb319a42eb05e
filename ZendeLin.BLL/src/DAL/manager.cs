/*
 * Reads and creates administrator accounts in dt_manager. Both GetModel overloads run the same
 * column list through DataRowToModel, and Add inserts those columns without id.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:manager
    /// </summary>
    public class manager : Imanager
    {
        /// <summary>
        /// id must stay first because Add drops it with Substring(3). Each name must equal its
        /// parameter name without the @.
        /// </summary>
        private const string fields = "id,role_id,role_type,user_name,password,salt,real_name,telephone,email,is_lock,add_time,LegalPersonName,LegalPersonCardId,License,City,Address,Phone,SchooleScale,ChooleContent";

        /// <summary>
        /// 用户名是否存在
        /// </summary>
        public bool Exists(string user_name)
        {
            // True when at least one row has this user name.
            return DbHelperSQLite.Exists("select count(1) from dt_manager where user_name=@user_name",
                new SQLiteParameter("@user_name", user_name));
        }

        /// <summary>
        /// 增加一条数据，返回新ID
        /// </summary>
        public int Add(ZendeLin.Model.manager model)
        {
            // Builds the placeholders from the column names (for example "role_id,role_type"
            // becomes "@role_id,@role_type"), then returns the id SQLite assigned.
            string strSql = "insert into dt_manager(" + fields.Substring(3) + ") values (@" + fields.Substring(3).Replace(",", ",@") + ");select last_insert_rowid();";
            object obj = DbHelperSQLite.GetSingle(strSql,
                new SQLiteParameter("@role_id", model.role_id),
                new SQLiteParameter("@role_type", model.role_type),
                new SQLiteParameter("@user_name", model.user_name),
                new SQLiteParameter("@password", model.password),
                new SQLiteParameter("@salt", model.salt),
                new SQLiteParameter("@real_name", model.real_name),
                new SQLiteParameter("@telephone", model.telephone),
                new SQLiteParameter("@email", model.email),
                new SQLiteParameter("@is_lock", model.is_lock),
                new SQLiteParameter("@add_time", model.add_time),
                new SQLiteParameter("@LegalPersonName", model.LegalPersonName),
                new SQLiteParameter("@LegalPersonCardId", model.LegalPersonCardId),
                new SQLiteParameter("@License", model.License),
                new SQLiteParameter("@City", model.City),
                new SQLiteParameter("@Address", model.Address),
                new SQLiteParameter("@Phone", model.Phone),
                new SQLiteParameter("@SchooleScale", model.SchooleScale),
                new SQLiteParameter("@ChooleContent", model.ChooleContent));
            // Returns 0 when the insert statement yields no value.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.manager GetModel(int id)
        {
            return DataRowToModel(DbHelperSQLite.Query("select " + fields + " from dt_manager where id=@id",
                new SQLiteParameter("@id", id)));
        }

        /// <summary>
        /// 根据用户名得到一个对象实体
        /// </summary>
        public ZendeLin.Model.manager GetModel(string user_name)
        {
            // Lookup by user name; when several rows share the name, DataRowToModel takes only the
            // first.
            return DataRowToModel(DbHelperSQLite.Query("select " + fields + " from dt_manager where user_name=@user_name",
                new SQLiteParameter("@user_name", user_name)));
        }

        /// <summary>
        /// Returns null when the query found no row; otherwise maps the first row. City is read as
        /// a number while the other text columns are read as strings.
        /// </summary>
        private ZendeLin.Model.manager DataRowToModel(DataSet ds)
        {
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow row = ds.Tables[0].Rows[0];
            return new ZendeLin.Model.manager
            {
                id = Convert.ToInt32(row["id"]),
                role_id = Convert.ToInt32(row["role_id"]),
                role_type = Convert.ToInt32(row["role_type"]),
                user_name = row["user_name"].ToString(),
                password = row["password"].ToString(),
                salt = row["salt"].ToString(),
                real_name = row["real_name"].ToString(),
                telephone = row["telephone"].ToString(),
                email = row["email"].ToString(),
                is_lock = Convert.ToInt32(row["is_lock"]),
                add_time = Convert.ToDateTime(row["add_time"]),
                LegalPersonName = row["LegalPersonName"].ToString(),
                LegalPersonCardId = row["LegalPersonCardId"].ToString(),
                License = row["License"].ToString(),
                City = Convert.ToInt32(row["City"]),
                Address = row["Address"].ToString(),
                Phone = row["Phone"].ToString(),
                SchooleScale = row["SchooleScale"].ToString(),
                ChooleContent = row["ChooleContent"].ToString()
            };
        }
    }
}
