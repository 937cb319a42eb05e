/*
 * Writes one admin action record to dt_manager_log. The time is taken from the server clock at
 * insert rather than from the caller.
 */
using System;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:manager_log
    /// </summary>
    public class manager_log : Imanager_log
    {
        /// <summary>
        /// 增加一条管理日志
        /// </summary>
        public int Add(int user_id, string user_name, string action_type, string remark, string user_ip)
        {
            // add_time is DateTime.Now, which is local server time, not UTC. The method returns
            // whatever ExecuteSql reports for the insert.
            return DbHelperSQLite.ExecuteSql("insert into dt_manager_log(user_id,user_name,action_type,remark,user_ip,add_time) values (@user_id,@user_name,@action_type,@remark,@user_ip,@add_time)",
                new SQLiteParameter("@user_id", user_id),
                new SQLiteParameter("@user_name", user_name),
                new SQLiteParameter("@action_type", action_type),
                new SQLiteParameter("@remark", remark),
                new SQLiteParameter("@user_ip", user_ip),
                new SQLiteParameter("@add_time", DateTime.Now));
        }
    }
}
