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
            return dal.GetModel();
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
