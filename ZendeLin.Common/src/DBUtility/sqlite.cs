/*
 * Runs queries against the sample database for installation, whose connection string is read from
 * the SampleConnectionString entry in Web.config, using DbHelperSQLite's shared query code.
 */
using System.Data;

namespace ZendeLin.DBUtility
{
    /// <summary>
    /// 安装示例数据库(SQLite)访问类，连接字符串取自Web.config的SampleConnectionString
    /// </summary>
    public static class sqlite
    {
        public static string connectionString = DbHelperSQLite.GetConnectionString("SampleConnectionString");

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return DbHelperSQLite.Query(connectionString, SQLString);
        }

        /// <summary>
        /// 是否存在记录(首列首行大于0)
        /// </summary>
        public static bool Exists(string strSql)
        {
            DataTable dt = Query(strSql).Tables[0];
            // An empty result gives false; otherwise the text of the first cell of the first row
            // is parsed as a long and compared with 0.
            return dt.Rows.Count > 0 && long.Parse(dt.Rows[0][0].ToString()) > 0;
        }
    }
}
