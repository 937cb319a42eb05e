/*
 * Declares single-order retrieval and a paged listing that also returns a record count through an
 * out parameter.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层orders
    /// </summary>
    public interface Iorders
    {
        ZendeLin.Model.orders GetModel(int id);
        DataSet GetList(int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount);
    }
}
