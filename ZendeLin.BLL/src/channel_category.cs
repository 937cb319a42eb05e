/*
 * Business-layer wrapper for sites that forwards every call to the data instance from
 * GetDB.Createchannel_category.
 */
using System.Data;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 站点
    /// </summary>
    public class channel_category : Ichannel_category
    {
        private readonly Ichannel_category dal = GetDB.Createchannel_category();

        /// <summary>
        /// 得到默认站点
        /// </summary>
        public ZendeLin.Model.channel_category GetModel()
        {
            // extconfig.getDefaultChannelId checks this result for null and falls back to channel
            // id 1, so a null default site is handled by that caller.
            return dal.GetModel();
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 站点数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }

        /// <summary>
        /// 修改一个站点的一列数据
        /// </summary>
        public void UpdateField(string build_path, string strValue)
        {
            // The site row is selected by build_path rather than by id, so the value passed must
            // match that column.
            dal.UpdateField(build_path, strValue);
        }
    }
}
