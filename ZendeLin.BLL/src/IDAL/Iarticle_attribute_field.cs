/*
 * Declares the single channel extension-field listing that the BLL class forwards.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层article_attribute_field
    /// </summary>
    public interface Iarticle_attribute_field
    {
        DataSet GetList(int channel_id, string strWhere);
    }
}
