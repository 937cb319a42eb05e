/*
 * Builds a select over the listed Book_Lt columns, optionally filtered by a condition from the
 * caller, and returns the rows from DbHelperOleDb.Query as a DataSet.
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
    ///留言本数据访问
    /// </summary>
    public class LtBook
    {

        /// <summary>
        ///获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,show,name,qq,mail,url,xq,nr,addtime,hf,ip,sh,ClassID ");
            strSql.Append(" FROM Book_Lt ");
            // strWhere is appended verbatim after "where". An empty or whitespace-only string
            // returns every row, and a null string throws at Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

    }
}
