/*
 * Declares the article data contract. The BLL article class implements it and forwards every call
 * unchanged to the instance from GetDB.Createarticle, so both layers share these signatures.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层article
    /// </summary>
    public interface Iarticle
    {
        int Add(ZendeLin.Model.article model);
        void UpdateField(int id, string strValue);
        bool boolUpdateField(int id, string strValue);
        bool Delete(int id);
        ZendeLin.Model.article GetModel(int id);
        DataSet GetList(int Top, string strWhere, string filedOrder);
        DataSet GetList(int channel_id, int category_id, int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount);
    }
}
