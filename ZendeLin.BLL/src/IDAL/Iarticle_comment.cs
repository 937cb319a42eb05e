/*
 * Declares the top-rows comment listing that BLL article_comment forwards.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层article_comment
    /// </summary>
    public interface Iarticle_comment
    {
        DataSet GetList(int Top, string strWhere, string filedOrder);
    }
}
