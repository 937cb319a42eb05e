/*
 * Declares administrator-to-category assignments keyed by user, category and channel. It covers
 * existence checks, single or batch inserts, listing, deletion per channel and user, and a
 * category list string.
 */
using System.Collections.Generic;
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager_category
    /// </summary>
    public interface Imanager_category
    {
        bool Exists(int user_id, int category_id, int channel_id);
        int Add(List<ZendeLin.Model.manager_category> ls);
        int Add(ZendeLin.Model.manager_category model);
        DataSet GetList(string strWhere);
        bool Delete(int channel_id, int user_id);
        string get_category_list(int channel_id, int user_id);
    }
}
