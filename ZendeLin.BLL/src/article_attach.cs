/*
 * Business-layer wrapper for attachments. It forwards batch insert, conditional delete and
 * top-rows listing to the data instance from GetDB.Createarticle_attach without checks of its own.
 */
using System.Collections.Generic;
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 附件
    /// </summary>
    public class article_attach : Iarticle_attach
    {
        private readonly Iarticle_attach dal = GetDB.Createarticle_attach();

        /// <summary>
        /// 批量保存附件，返回条数
        /// </summary>
        public int Add(List<ZendeLin.Model.article_attach> list)
        {
            return dal.Add(list);
        }

        /// <summary>
        /// 删除符合条件的附件记录(条件为空时全部)
        /// </summary>
        public void DeleteAll(string strWhere)
        {
            // Nothing here guards against an empty strWhere, so that case reaches the data layer
            // exactly as given.
            dal.DeleteAll(strWhere);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
    }
}
