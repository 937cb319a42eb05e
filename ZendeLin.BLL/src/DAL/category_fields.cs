/*
 * Returns the id and img_url of dt_category_fields rows whose img_url is not empty, optionally
 * narrowed by an extra condition.
 */
using System.Data;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:category_fields(栏目自定义字段)
    /// </summary>
    public class category_fields : Icategory_fields
    {
        /// <summary>
        /// 有图片的字段(id,img_url)
        /// </summary>
        public DataTable GetList(string strWhere)
        {
            // A non-blank strWhere is joined with " and " after the img_url<>'' condition.
            string where = strWhere.Trim() != "" ? " and " + strWhere : "";
            return DbHelperSQLite.Query("select id,img_url from dt_category_fields where img_url<>''" + where).Tables[0];
        }
    }
}
