/*
 * Declares tag type listing, id lookup by name, an existence check and model retrieval by id.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层tag_type
    /// </summary>
    public interface Itag_type
    {
        DataSet GetList(string strWhere);
        int GetTypeID(string name);
        bool Exists(int id);
        ZendeLin.Model.tag_type GetModel(int id);
    }
}
