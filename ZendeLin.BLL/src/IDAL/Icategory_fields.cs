/*
 * Declares the single filtered table query that BLL category_fields forwards.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层category_fields
    /// </summary>
    public interface Icategory_fields
    {
        DataTable GetList(string strWhere);
    }
}
