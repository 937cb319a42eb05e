/*
 * Business-layer wrapper for channels that forwards every call to the data instance from
 * GetDB.Createchannel.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 频道
    /// </summary>
    public class channel : Ichannel
    {
        private readonly Ichannel dal = GetDB.Createchannel();

        /// <summary>
        /// 站点的频道ID
        /// </summary>
        public int GetChannelId(int channel_category_id)
        {
            // extconfig.getDefaultChannelId passes the default site's id here. It uses the channel
            // id returned as the cache key suffix when a request names no channel.
            return dal.GetChannelId(channel_category_id);
        }

        /// <summary>
        /// 频道名称
        /// </summary>
        public string GetChannelName(int channel_id)
        {
            return dal.GetChannelName(channel_id);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }
    }
}
