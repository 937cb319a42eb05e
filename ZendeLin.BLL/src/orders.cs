/*
 * Business-layer wrapper for orders that forwards single-order retrieval and paged listing to the
 * data instance from GetDB.Createorders.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 订单
    /// </summary>
    public class orders : Iorders
    {
        private readonly Iorders dal = GetDB.Createorders();

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.orders GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 获得一页数据
        /// </summary>
        public DataSet GetList(int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount)
        {
            // recordCount is assigned by the data layer call; this method only passes it through.
            return dal.GetList(pageSize, pageIndex, strWhere, filedOrder, out recordCount);
        }
    }
}
