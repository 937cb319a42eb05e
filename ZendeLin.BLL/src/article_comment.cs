/*
 * Business-layer wrapper that returns the first Top comment rows for a filter and order by
 * forwarding them to the data instance from GetDB.Createarticle_comment.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 课程评价
    /// </summary>
    public class article_comment : Iarticle_comment
    {
        private readonly Iarticle_comment dal = GetDB.Createarticle_comment();

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
    }
}
