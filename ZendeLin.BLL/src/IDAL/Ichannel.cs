/*
 * Declares channel lookups (channel id from a site id, name from a channel id, and a top-rows
 * list), which BLL channel forwards.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层channel
    /// </summary>
    public interface Ichannel
    {
        int GetChannelId(int channel_category_id);
        string GetChannelName(int channel_id);
        DataSet GetList(int Top, string strWhere, string filedOrder);
    }
}
