/*
 * Manages per-channel extension settings held as extconfig nodes in ~/xmlconfig/ext.config.
 * Single-model and dictionary reads and saves go through the data instance from
 * GetDB.Createextconfig, and loadConfig caches each channel's result under a key built from the
 * channel id. addSiteConfig, delSiteConfig and getConfigs read or edit the same file directly
 * through XmlHelper and XmlDocument. The parameterless loadConfig reads channel_id from the
 * request and, when it is 0, falls back to the default channel found through channel_category and
 * channel.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using ZendeLin.Model;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;
using ZendeLin.Common;
namespace ZendeLin.BLL
{
	/// <summary>
	/// public 扩展配置管理
	/// </summary>
	public class extconfig:Iextconfig
    {
        private readonly Iextconfig dal = GetDB.Createextconfig();
		/// <summary>
		/// Every method without a file path argument uses this mapped path, and loadConfig also
		/// passes it as the third CacheHelper.Insert argument.
		/// </summary>
		protected string path = Utils.GetMapPath("~/xmlconfig/ext.config");

       
        /// <summary>
        /// 获取默认的通道标识
        /// </summary>
        public int getDefaultChannelId()
        {
            int id = 1;
            var model = new ZendeLin.BLL.channel_category().GetModel();
            if (model != null) 
            {
                id = new ZendeLin.BLL.channel().GetChannelId(model.id);
            }            
            return id;
        }

        /// <summary>
        /// 缓存方式返回配置
        /// </summary>
        /// <returns></returns>
        public ZendeLin.Model.extconfig loadConfig(int channel_id)
        {
            // The key is the fixed prefix plus the channel id, so channel 3 uses
            // ext_dt_cache_site_config3 and each channel is cached separately.
            var config = CacheHelper.Get<ZendeLin.Model.extconfig>("ext_dt_cache_site_config" + channel_id);
            if (config == null)
            {
                // On a miss the file is read through the data layer and inserted, then read back
                // from the cache, so the value returned is always the cached one.
                CacheHelper.Insert("ext_dt_cache_site_config" + channel_id, dal.loadConfig(path, channel_id), path);
                config = CacheHelper.Get<ZendeLin.Model.extconfig>("ext_dt_cache_site_config" + channel_id);//从缓存中取结果
            }
            return config;
        }

        /// <summary>
        /// 缓存方式返回配置
        /// </summary>
        /// <returns></returns>
        public ZendeLin.Model.extconfig loadConfig()
        {
            int channel_id = DTRequest.GetQueryInt("channel_id");
            // A channel_id of 0 from the request means the default channel is used instead.
            if (channel_id == 0)
            {
                channel_id = getDefaultChannelId();
            }

            // Uses the same key and steps as loadConfig(int), so both overloads share one cache
            // entry per channel.
            var config = CacheHelper.Get<ZendeLin.Model.extconfig>("ext_dt_cache_site_config" + channel_id);
            if (config == null)
            {
                CacheHelper.Insert("ext_dt_cache_site_config" + channel_id, dal.loadConfig(path,channel_id), path);
                config = CacheHelper.Get<ZendeLin.Model.extconfig>("ext_dt_cache_site_config" + channel_id);//从缓存中取结果
            }
            return config;
        }


        /// <summary>
        /// public 获取XML配置文件实体,指定文件路径
        /// </summary>
        /// <returns>extconfig 的模型类</returns>
        public ZendeLin.Model.extconfig loadConfig(string configFilePath,int channel_id)
        {
            return dal.loadConfig(configFilePath,channel_id);
        }

        /// <summary>
        /// public 保存XML配置,返回保存结果,如果操作成功则返回配置模型
        /// </summary>
        /// <param name="model">extconfig 的模型类</param>  
        /// <returns>操作结果 extconfig模型类 ,为null说明失败</returns>
        public ZendeLin.Model.extconfig saveConifg(ZendeLin.Model.extconfig model)
        {
            return dal.saveConifg(model, path);
        }

        /// <summary>
        /// public 保存XML配置,返回保存结果,如果操作成功则返回配置模型
        /// </summary>
        /// <param name="dict">各站点的 extconfig 模型类</param>  
        /// <returns>操作结果,为null说明失败</returns>
        public Dictionary<int, ZendeLin.Model.extconfig> saveConifg(
            Dictionary<int, ZendeLin.Model.extconfig> dict)
        {
           
            return dal.saveConifg(dict, path);
        }

        /// <summary>
        /// public 保存XML配置,返回保存结果,如果操作成功则返回配置模型
        /// </summary>
        /// <param name="model">extconfig 的模型类</param>  
        /// <param name="configFilePath">配置文件路径</param>  
        /// <returns>操作结果 extconfig模型类 ,为null说明失败</returns>
        public ZendeLin.Model.extconfig saveConifg(ZendeLin.Model.extconfig model,string configFilePath)
        {
            return dal.saveConifg(model, configFilePath);
        }


        /// <summary>
        /// 添加一个站点
        /// </summary>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public bool addSiteConfig(int siteID)
        {
            bool result = false;

            try
            {
                XmlNodeList nodeList = XmlHelper.ReadNodes(path, "extconfig");
                // The first extconfig node is the template: its id, channel_id and filtermode are
                // overwritten and its other values carry over to the new site. A missing node, id
                // attribute or child element throws into the catch, and the method returns false.
                XmlNode model = nodeList.Item(0);
                //修改item
               
                model.Attributes["id"].Value = siteID.ToString();
                // For example, siteID 5 sets id="5" and channel_id text 5.
                model.SelectSingleNode("channel_id").InnerText = siteID.ToString();
                // true.ToString() writes "True"; getConfigs lowercases it before deserializing, so
                // it reads back as a boolean.
                model.SelectSingleNode("filtermode").InnerText = true.ToString();
                XmlHelper.AppendChild(path, "extconfig", model);
                result = true;
            }
            catch (Exception)
            {
                result = false;

            }

            return result;
        }


        /// <summary>
        /// 删除站点配置文件
        /// </summary>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public bool delSiteConfig(int siteID)
        {
            bool result = false;
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(path);
                // ChildNodes[1] is expected to be the root element. This holds when exactly one
                // node, such as an XML declaration, precedes it.
                foreach (XmlNode no in xmlDoc.ChildNodes[1].ChildNodes)
                {
                    // Nodes without an id are skipped, and ids compare as text, so siteID 7
                    // matches "7" but not "07".
                    if (no.Attributes["id"] != null &&
                        no.Attributes["id"].Value.Equals(siteID.ToString()))
                    {
                        no.ParentNode.RemoveChild(no);
                        // Leaving at the first match means ChildNodes is not enumerated after it
                        // changes; any second node with the same id stays in the file.
                        break;
                    }
                }
                // The file is saved, and true is returned, even when no node matched.
                xmlDoc.Save(path);

                result = true;
            }
            catch (Exception)
            {
                result = false;

            }

            return result;
        }



        /// <summary>
        /// 总配置文件内容
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, ZendeLin.Model.extconfig> getConfigs()
        {
            var dict = new Dictionary<int, ZendeLin.Model.extconfig>();
            var nodeList = XmlHelper.ReadNodes(path, "extconfig");
           
            ZendeLin.Model.extconfig model;
            string xml;
            foreach (XmlNode no in nodeList)
            {
               
                model = new ZendeLin.Model.extconfig();

                // Rewrapping only the inner XML drops the outer id attribute, which is read
                // separately below to key the dictionary.
                xml = "<extconfig>" + no.InnerXml.ToString() + "</extconfig>";

                // Every True and False in the text is lowercased so that bool.ToString output
                // deserializes. This also changes text values, for example TrueType becomes
                // trueType.
                model = (ZendeLin.Model.extconfig)SerializationHelper.LoadByXml(typeof(ZendeLin.Model.extconfig),
                    xml.Replace("True", "true")
                    .Replace("False", "false"));

                // Missing or empty ids are skipped. A non-numeric id makes Convert.ToInt32 throw
                // and a repeated id makes Dictionary.Add throw, and there is no catch here.
                if (no.Attributes["id"] != null &&
                    !string.IsNullOrEmpty(no.Attributes["id"].Value))
                {
                    dict.Add(Convert.ToInt32(no.Attributes["id"].Value), model);
                }
            }
            return dict;
        }


        public Dictionary<int, ZendeLin.Model.extconfig> saveConifg(Dictionary<int, ZendeLin.Model.extconfig> dict, string configFilePath)
        {
            return dal.saveConifg(dict, configFilePath);
        }
    
	}
}
