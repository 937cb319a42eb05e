/*
 * Declares site operations, including the parameterless GetModel that
 * extconfig.getDefaultChannelId relies on, forwarded unchanged by BLL channel_category.
 */
using System.Data;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层channel_category
    /// </summary>
    public interface Ichannel_category
    {
        ZendeLin.Model.channel_category GetModel();
        DataSet GetList(int Top, string strWhere, string filedOrder);
        int GetRecordCount(string strWhere);
        void UpdateField(string build_path, string strValue);
    }
}
