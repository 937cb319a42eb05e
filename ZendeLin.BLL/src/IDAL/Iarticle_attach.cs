/*
 * Declares the attachment contract shared by BLL article_attach and the data instance it forwards
 * to.
 */
using System.Collections.Generic;
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层article_attach
    /// </summary>
    public interface Iarticle_attach
    {
        int Add(List<ZendeLin.Model.article_attach> list);
        void DeleteAll(string strWhere);
        DataSet GetList(int Top, string strWhere, string filedOrder);
    }
}
