/*
 * Declares category operations: add, update, delete, parent lookup, direct children and a filtered
 * list. BLL article_category forwards each one unchanged to its data instance.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层article_category
    /// </summary>
    public interface Iarticle_category
    {
        int Add(ZendeLin.Model.article_category model);
        void UpdateField(int id, string strValue);
        void Delete(int id);
        ZendeLin.Model.article_category GetModel(int id);
        int GetParentId(int id);
        DataTable GetChildList(int parent_id, int channel_id);
        DataTable GetList(int parent_id, int channel_id, int is_weike);
    }
}
