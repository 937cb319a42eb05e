/*
 * Loads and saves per-channel site settings in ~/xmlconfig/site.config through the data instance
 * from GetDB.Createsiteconfig, caching loads per channel. The default channel comes from
 * extconfig.getDefaultChannelId, so site settings and extension settings use the same default
 * channel.
 */
using ZendeLin.Common;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 站点配置
    /// </summary>
    public class siteconfig : Isiteconfig
    {
        private readonly Isiteconfig dal = GetDB.Createsiteconfig();
        protected string path = Utils.GetMapPath("~/xmlconfig/site.config");

        /// <summary>
        /// 默认站点的频道ID
        /// </summary>
        public int getDefaultChannelId()
        {
            // Builds a new extconfig, which also maps ext.config and creates its own data
            // instance, just to reuse its default-channel lookup.
            return new extconfig().getDefaultChannelId();
        }

        /// <summary>
        /// 默认站点的配置
        /// </summary>
        public ZendeLin.Model.siteconfig loadConfig()
        {
            return loadConfig(getDefaultChannelId());
        }

        /// <summary>
        /// 缓存方式返回频道的配置(配置文件改变时失效)
        /// </summary>
        public ZendeLin.Model.siteconfig loadConfig(int channel_id)
        {
            // The prefix differs from extconfig's ext_dt_cache_site_config, so channel 2 uses
            // dt_cache_site_config2 and the two kinds of settings never share an entry.
            var config = CacheHelper.Get<ZendeLin.Model.siteconfig>("dt_cache_site_config" + channel_id);
            if (config == null)
            {
                // On a miss the file is loaded and cached with path as the third argument, then
                // read back from the cache before returning.
                CacheHelper.Insert("dt_cache_site_config" + channel_id, dal.loadConfig(path, channel_id), path);
                config = CacheHelper.Get<ZendeLin.Model.siteconfig>("dt_cache_site_config" + channel_id);
            }
            return config;
        }

        /// <summary>
        /// 读取指定文件中频道的配置
        /// </summary>
        public ZendeLin.Model.siteconfig loadConfig(string configFilePath, int channel_id)
        {
            return dal.loadConfig(configFilePath, channel_id);
        }

        /// <summary>
        /// 保存频道的配置
        /// </summary>
        public ZendeLin.Model.siteconfig saveConifg(ZendeLin.Model.siteconfig model)
        {
            return dal.saveConifg(model, path);
        }

        /// <summary>
        /// 保存频道的配置到指定文件
        /// </summary>
        public ZendeLin.Model.siteconfig saveConifg(ZendeLin.Model.siteconfig model, string configFilePath)
        {
            return dal.saveConifg(model, configFilePath);
        }
    }
}
