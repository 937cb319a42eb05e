/*
 * Reads users from dt_users by id or by user name and updates their profile fields. Both reads
 * share the fields column list and DataRowToModel, which maps the first row to a model or returns
 * null. Update writes every listed field except user_name, password and salt.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:users
    /// </summary>
    public class users : Iusers
    {
        /// <summary>
        /// DataRowToModel reads each of these columns by name, so a column added here must also be
        /// mapped there.
        /// </summary>
        private const string fields = "id,user_name,password,salt,nick_name,avatar,email,telphone,mobile,qq,msn,area,address,exp,point";

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.users GetModel(int id)
        {
            return DataRowToModel(DbHelperSQLite.Query("select " + fields + " from dt_users where id=@id",
                new SQLiteParameter("@id", id)));
        }

        /// <summary>
        /// 根据用户名得到一个对象实体
        /// </summary>
        public ZendeLin.Model.users GetModel(string user_name)
        {
            // Exact name match. If several rows share the name, only the first row returned is
            // used.
            return DataRowToModel(DbHelperSQLite.Query("select " + fields + " from dt_users where user_name=@user_name",
                new SQLiteParameter("@user_name", user_name)));
        }

        /// <summary>
        /// 更新一条数据(用户名、密码除外)
        /// </summary>
        public bool Update(ZendeLin.Model.users model)
        {
            // user_name, password and salt are not in the SET list, so this method cannot change
            // them. Returns true when ExecuteSql reports more than zero rows.
            return DbHelperSQLite.ExecuteSql("update dt_users set nick_name=@nick_name,avatar=@avatar,email=@email,telphone=@telphone,mobile=@mobile,qq=@qq,msn=@msn,area=@area,address=@address,exp=@exp,point=@point where id=@id",
                new SQLiteParameter("@nick_name", model.nick_name),
                new SQLiteParameter("@avatar", model.avatar),
                new SQLiteParameter("@email", model.email),
                new SQLiteParameter("@telphone", model.telphone),
                new SQLiteParameter("@mobile", model.mobile),
                new SQLiteParameter("@qq", model.qq),
                new SQLiteParameter("@msn", model.msn),
                new SQLiteParameter("@area", model.area),
                new SQLiteParameter("@address", model.address),
                new SQLiteParameter("@exp", model.exp),
                new SQLiteParameter("@point", model.point),
                new SQLiteParameter("@id", model.id)) > 0;
        }

        private ZendeLin.Model.users DataRowToModel(DataSet ds)
        {
            // No row gives null, so callers of both GetModel overloads must check for it.
            if (ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow row = ds.Tables[0].Rows[0];
            // Text columns go through ToString, so a DBNull value becomes an empty string. exp and
            // point go through Convert.ToInt32.
            return new ZendeLin.Model.users
            {
                id = Convert.ToInt32(row["id"]),
                user_name = row["user_name"].ToString(),
                password = row["password"].ToString(),
                salt = row["salt"].ToString(),
                nick_name = row["nick_name"].ToString(),
                avatar = row["avatar"].ToString(),
                email = row["email"].ToString(),
                telphone = row["telphone"].ToString(),
                mobile = row["mobile"].ToString(),
                qq = row["qq"].ToString(),
                msn = row["msn"].ToString(),
                area = row["area"].ToString(),
                address = row["address"].ToString(),
                exp = Convert.ToInt32(row["exp"]),
                point = Convert.ToInt32(row["point"])
            };
        }
    }
}
