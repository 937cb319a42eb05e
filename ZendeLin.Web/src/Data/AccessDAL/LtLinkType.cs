/*
 * Reads ID, ClassLinkName, Description and AddDate from ClassLink_Lt through DbHelperOleDb.Query,
 * adding the caller's text as a where clause only when it is not blank.
 */
namespace ZendeLin.Web.Data.AccessDAL
{
    using ZendeLin.DBUtility;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Text;

    public class LtLinkType
    {
        public DataSet GetList(string strWhere)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select ID,ClassLinkName,Description,AddDate ");
            builder.Append(" FROM ClassLink_Lt ");
            if (strWhere.Trim() != "")
            {
                builder.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(builder.ToString());
        }
    }
}
