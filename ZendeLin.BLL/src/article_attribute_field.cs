/*
 * Business-layer wrapper that returns a channel's extension fields by forwarding the channel id
 * and filter to the data instance from GetDB.Createarticle_attribute_field.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 频道的扩展字段
    /// </summary>
    public class article_attribute_field : Iarticle_attribute_field
    {
        private readonly Iarticle_attribute_field dal = GetDB.Createarticle_attribute_field();

        /// <summary>
        /// 频道的扩展字段列表
        /// </summary>
        public DataSet GetList(int channel_id, string strWhere)
        {
            return dal.GetList(channel_id, strWhere);
        }
    }
}
