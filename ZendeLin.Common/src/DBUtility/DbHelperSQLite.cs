/*
 * Gives access to the SQLite site database. Each public method opens its own connection with Open,
 * builds a command with Command, and disposes both before returning, so no connection outlives a
 * call. The connection string is read once, from the ConnectionString entry in Web.config. GetList
 * and GetPage append where, order by and limit/offset clauses to caller-supplied SQL, and pass the
 * limit values as parameters. The internal Query and GetConnectionString are shared with the
 * sqlite class, which uses a different connection string.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;

namespace ZendeLin.DBUtility
{
    /// <summary>
    /// 网站数据库(SQLite)访问类
    /// </summary>
    public static class DbHelperSQLite
    {
        /// <summary>
        /// 数据库连接字符串，取自Web.config的ConnectionString
        /// </summary>
        public static string connectionString = GetConnectionString("ConnectionString");

        /// <summary>
        /// Returns "" instead of throwing when the named entry is absent from the config file.
        /// </summary>
        internal static string GetConnectionString(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return settings == null ? "" : settings.ConnectionString;
        }

        /// <summary>
        /// 是否存在记录(首列首行大于0)
        /// </summary>
        public static bool Exists(string strSql, params SQLiteParameter[] cmdParms)
        {
            // GetSingle maps NULL and no rows to null, which gives false; otherwise the first
            // cell's text is parsed as a long, so a count of 3 gives true, and text that is not an
            // integer throws.
            object obj = GetSingle(strSql, cmdParms);
            return obj != null && long.Parse(obj.ToString()) > 0;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open(connectionString))
            using (SQLiteCommand cmd = Command(connection, SQLString, cmdParms))
            {
                // Returns the number of rows changed by the statement.
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 在一个事务中执行多条SQL语句，返回影响的记录总数
        /// </summary>
        public static int ExecuteSqlTran(List<KeyValuePair<string, SQLiteParameter[]>> sqlList)
        {
            // All statements run on one connection and one transaction. Commit happens only after
            // every statement has succeeded; if one throws, the uncommitted transaction is
            // disposed, and its changes are not kept.
            int count = 0;
            using (SQLiteConnection connection = Open(connectionString))
            using (SQLiteTransaction trans = connection.BeginTransaction())
            {
                foreach (KeyValuePair<string, SQLiteParameter[]> item in sqlList)
                {
                    using (SQLiteCommand cmd = Command(connection, item.Key, item.Value))
                    {
                        // Each command must be enlisted explicitly so that it runs inside the
                        // shared transaction.
                        cmd.Transaction = trans;
                        count += cmd.ExecuteNonQuery();
                    }
                }
                trans.Commit();
            }
            return count;
        }

        /// <summary>
        /// 返回查询结果的首行首列，无结果返回null
        /// </summary>
        public static object GetSingle(string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open(connectionString))
            using (SQLiteCommand cmd = Command(connection, SQLString, cmdParms))
            {
                object obj = cmd.ExecuteScalar();
                // Both a missing result and a database NULL come back as null, which Exists relies
                // on.
                return (obj == null || obj == System.DBNull.Value) ? null : obj;
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params SQLiteParameter[] cmdParms)
        {
            return Query(connectionString, SQLString, cmdParms);
        }

        /// <summary>
        /// 获得前几行数据(Top为0时全部)：select为不含条件的查询语句
        /// </summary>
        public static DataSet GetList(string select, int Top, string strWhere, string filedOrder, params SQLiteParameter[] cmdParms)
        {
            // The caller's parameters are copied into a new list with @top added; SQLite treats
            // LIMIT -1 as no limit, so a Top of 0 or less returns every row, while a Top of 10
            // gives limit 10.
            List<SQLiteParameter> parms = new List<SQLiteParameter>(cmdParms) { new SQLiteParameter("@top", Top > 0 ? Top : -1) };
            // A blank strWhere adds no where clause; filedOrder is always appended after order by,
            // so it must not be empty.
            return Query(select + (strWhere.Trim() == "" ? "" : " where " + strWhere) + " order by " + filedOrder + " limit @top", parms.ToArray());
        }

        /// <summary>
        /// 获得一页数据及总记录数：from为"from 表 where 条件"
        /// </summary>
        public static DataSet GetPage(string from, int pageSize, int pageIndex, string filedOrder, out int recordCount, params SQLiteParameter[] cmdParms)
        {
            // The count uses the same from text and parameters as the page query, so both see the
            // same filter.
            recordCount = System.Convert.ToInt32(GetSingle("select count(1) " + from, cmdParms));
            // pageIndex 3 with pageSize 20 gives offset 40; a pageIndex of 0 or less is treated as
            // 1, giving offset 0.
            List<SQLiteParameter> parms = new List<SQLiteParameter>(cmdParms) { new SQLiteParameter("@pageSize", pageSize), new SQLiteParameter("@offset", pageSize * (System.Math.Max(pageIndex, 1) - 1)) };
            // from must begin with the word from, because select * and select count(1) are put
            // directly before it.
            return Query("select * " + from + " order by " + filedOrder + " limit @pageSize offset @offset", parms.ToArray());
        }

        /// <summary>
        /// Fills a table named "ds"; the DataSet holds its rows in memory, so it stays usable after
        /// the connection is disposed.
        /// </summary>
        internal static DataSet Query(string connString, string SQLString, params SQLiteParameter[] cmdParms)
        {
            using (SQLiteConnection connection = Open(connString))
            using (SQLiteCommand cmd = Command(connection, SQLString, cmdParms))
            using (SQLiteDataAdapter da = new SQLiteDataAdapter(cmd))
            {
                DataSet ds = new DataSet();
                da.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose.
        /// </summary>
        internal static SQLiteConnection Open(string connString)
        {
            SQLiteConnection connection = new SQLiteConnection(connString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// A null parameter array leaves the command without parameters.
        /// </summary>
        private static SQLiteCommand Command(SQLiteConnection connection, string SQLString, SQLiteParameter[] cmdParms)
        {
            SQLiteCommand cmd = new SQLiteCommand(SQLString, connection);
            if (cmdParms != null)
            {
                cmd.Parameters.AddRange(cmdParms);
            }
            return cmd;
        }
    }
}
