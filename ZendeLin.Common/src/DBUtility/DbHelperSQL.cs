/*
 * Runs query text written for SQL Server against the SQLite site database by delegating to
 * DbHelperSQLite with its connection string. The static constructor registers two SQLite scalar
 * functions, decimal and CONVERT, so that an expression such as CONVERT(decimal(18,2), price) can
 * run. decimal reduces its type arguments to the scale, and CONVERT rounds the value to that
 * scale.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace ZendeLin.DBUtility
{
    /// <summary>
    /// SQL Server语句的访问类。
    /// 替代：本程序没有SQL Server，语句在同一个SQLite网站数据库上执行，
    /// 语句用到的SQL Server函数(CONVERT、decimal)注册为SQLite函数。
    /// </summary>
    public static class DbHelperSQL
    {
        /// <summary>
        /// Runs once, before the first Query call, so both functions are registered before any
        /// query that uses them.
        /// </summary>
        static DbHelperSQL()
        {
            SQLiteFunction.RegisterFunction(typeof(DecimalFunction));
            SQLiteFunction.RegisterFunction(typeof(ConvertFunction));
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            return DbHelperSQLite.Query(DbHelperSQLite.connectionString, SQLString);
        }

        /// <summary>
        /// decimal(精度,小数位)：类型说明，返回小数位数
        /// </summary>
        [SQLiteFunction(Name = "decimal", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class DecimalFunction : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                // Only the scale is kept: decimal(18,2) evaluates to 2, and CONVERT receives that
                // as its first argument.
                return Convert.ToInt64(args[1]);
            }
        }

        /// <summary>
        /// CONVERT(decimal(精度,小数位),值)：按小数位数舍入，返回定点小数文本
        /// </summary>
        [SQLiteFunction(Name = "CONVERT", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class ConvertFunction : SQLiteFunction
        {
            public override object Invoke(object[] args)
            {
                // A NULL value stays SQL NULL instead of becoming text.
                if (args[1] == null || args[1] is DBNull)
                {
                    return DBNull.Value;
                }
                // For example, CONVERT(decimal(18,2), 3.145) gives scale 2, rounds 3.145 away from
                // zero to 3.15, and returns the text "3.15"; with 2.5 and scale 0 it returns "3".
                int scale = Convert.ToInt32(args[0]);
                decimal value = Convert.ToDecimal(args[1], CultureInfo.InvariantCulture);
                return Math.Round(value, scale, MidpointRounding.AwayFromZero).ToString("F" + scale, CultureInfo.InvariantCulture);
            }
        }
    }
}
