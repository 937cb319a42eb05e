/*
 * Declares role permission values: an id existence check, batch insertion from a list, and
 * filtered listing.
 */
using System.Collections.Generic;
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager_role_value
    /// </summary>
    public interface Imanager_role_value
    {
        bool Exists(int id);
        int Add(List<ZendeLin.Model.manager_role_value> ls);
        DataSet GetList(string strWhere);
    }
}
