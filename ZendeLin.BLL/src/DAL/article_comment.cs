/*
 * Returns dt_article_comment rows through the shared GetList helper, which applies the given top
 * count, condition and order.
 */
using System.Data;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:article_comment
    /// </summary>
    public class article_comment : Iarticle_comment
    {
        /// <summary>
        /// 获得前几行数据(Top为0时全部)
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return DbHelperSQLite.GetList("select * from dt_article_comment", Top, strWhere, filedOrder);
        }
    }
}
