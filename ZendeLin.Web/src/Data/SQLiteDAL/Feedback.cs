/*
 * Inserts one feedback row into the SQLite table dt_feedback. The model's fields are copied into
 * named parameters and passed to DbHelperSQLite.ExecuteSql. Add returns that call's result, or 0
 * when anything throws.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using ZendeLin.Web.Data.IDAL;
using ZendeLin.DBUtility;
using ZendeLin.Web.Data.Models;
namespace ZendeLin.Web.Data.SQLiteDAL
{
    /// <summary>
    ///留言反馈数据访问
    /// </summary>
    public class Feedback
    {
        #region  BasicMethod
        /// <summary>
        /// 增加一条数据
        ///</summary>
        public int Add(Data.Models.Feedback model)
        {
            int result;//返回0表示false 、1表示成功
            try
            {
                StringBuilder strSql = new StringBuilder();
                strSql.Append("insert into dt_feedback(");
                strSql.Append("title,content,user_name,user_ip,user_tel,user_qq,user_email,add_time,is_lock,channel_id)");
                strSql.Append(" values (");
                strSql.Append("@title,@content,@user_name,@user_ip,@user_tel,@user_qq,@user_email,@add_time,@is_lock,@channel_id)");
                // Array position matters: each parameter's index is the one used in the
                // assignments below, and its name must match a placeholder in the values list. The
                // lengths are declared sizes. add_time is typed DbType.Date and is_lock is a
                // single byte.
                SQLiteParameter[] parameters = {
                        new SQLiteParameter("@title", DbType.String,100),
				        new SQLiteParameter("@content", DbType.String),
				        new SQLiteParameter("@user_name", DbType.String,50),
				        new SQLiteParameter("@user_ip", DbType.String,50),
				        new SQLiteParameter("@user_tel", DbType.String,30),
				        new SQLiteParameter("@user_qq", DbType.String,30),
				        new SQLiteParameter("@user_email", DbType.String,100),
				        new SQLiteParameter("@add_time", DbType.Date),
                        new SQLiteParameter("@is_lock", DbType.Byte,1),
						new SQLiteParameter("@channel_id", DbType.Int32,4)};
                // Indexes 0 to 9 follow the array above. Reordering one side without the other
                // sends a value into the wrong column.
                parameters[0].Value = model.title;
                parameters[1].Value = model.content;
                parameters[2].Value = model.user_name;
                parameters[3].Value = model.user_ip;
                parameters[4].Value = model.user_tel;
                parameters[5].Value = model.user_qq;
                parameters[6].Value = model.user_email;
                parameters[7].Value = model.add_time;
                parameters[8].Value = model.is_lock;
                parameters[9].Value = model.channel_id;

                // Whatever ExecuteSql returns is passed through unchanged as the result.
                result = DbHelperSQLite.ExecuteSql(strSql.ToString(), parameters);
            }
            catch
            {
                // Any exception, whether from building the parameters or from the database, is
                // swallowed here. Callers see only 0, and nothing is logged.
                result = 0;
            }
            return result;
        }
        #endregion
    }
}
