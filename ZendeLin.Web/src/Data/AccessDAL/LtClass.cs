/*
 * Reads the Class_Lt table through DbHelperOleDb. Exists asks whether any row has a given ParentID
 * by running a parameterized count. GetList returns rows filtered and ordered by raw text that the
 * caller supplies.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using ZendeLin.Web.Data.IDAL;
using ZendeLin.DBUtility;
using ZendeLin.Web.Data.Models;
namespace ZendeLin.Web.Data.AccessDAL
{
    /// <summary>
    ///栏目数据访问
    /// </summary>
    public class LtClass
    {

        /// <summary>
        ///判断是否存在该记录
        /// </summary>
        public bool Exists(string ParentID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Class_Lt");
            strSql.Append(" where ParentID=@ParentID");
            // ParentID is bound as a VarChar(50) parameter rather than spliced into the text, and
            // the count query goes to DbHelperOleDb.Exists.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ParentID", OleDbType.VarChar,50)			};
            parameters[0].Value = ParentID;

            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        ///获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, string strOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * FROM Class_Lt ");
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            // strOrder is appended with no separator, so it must carry its own leading space and
            // keyword. For example, " order by ID" gives "... FROM Class_Lt  order by ID". An
            // empty string leaves the rows unordered.
            strSql.Append(strOrder);
            return DbHelperOleDb.Query(strSql.ToString());
        }

    }
}
