/*
 * Selects the Link_Lt columns, appends the caller's text as a where clause only when it is not
 * blank after trimming, and returns what DbHelperOleDb.Query gives back.
 */
namespace ZendeLin.Web.Data.AccessDAL
{
    using ZendeLin.DBUtility;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Text;

    public class LtLink
    {
        public DataSet GetList(string strWhere)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("select ID,ClassLinkID,SiteName,Webadmin,Email,Url,LinkType,Logo,Description,Rec,AddDate,Locked,sh ");
            builder.Append(" FROM Link_Lt ");
            if (strWhere.Trim() != "")
            {
                builder.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(builder.ToString());
        }
    }
}
