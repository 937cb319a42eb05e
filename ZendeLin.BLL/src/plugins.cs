/*
 * Business-layer wrapper for installed plugins that forwards insertion and id lookup by name to
 * the data instance from GetDB.Createplugins.
 */
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 已安装的插件
    /// </summary>
    public class plugins : Iplugins
    {
        private readonly Iplugins dal = GetDB.Createplugins();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.plugins model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 插件的ID
        /// </summary>
        public int GetPluginId(string plugin_name)
        {
            return dal.GetPluginId(plugin_name);
        }
    }
}
