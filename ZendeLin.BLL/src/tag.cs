/*
 * Reads and writes the tags kept in the tags.config file of the current site's skin. The site is
 * fixed when the object is built: it comes from the tags_site_id cookie, or from the default
 * channel when the cookie is missing or is not a number. Each CRUD call reads path, which resolves
 * channel to site to skin to file, and passes it to the data access object. Every call that
 * touches path therefore runs one database query through getSite.
 */
using System.Collections.Generic;
using System.Data;
using ZendeLin.Common;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 标签：存于当前站点皮肤的 templates/皮肤/tags.config
    /// </summary>
    public class tag
    {
        private readonly Itag dal = GetDB.Createtag();

        /// <summary>
        /// 当前站点的频道ID：标签列表中选定的站点(cookie tags_site_id)，否则默认站点
        /// </summary>
        public int channel_id { get; } = Utils.StrToInt(Utils.GetCookie("tags_site_id"), new siteconfig().getDefaultChannelId());

        private string path
        {
            // When no site is found the skin name is empty, and the path becomes
            // ~/templates//tags.config.
            get { return Utils.GetMapPath("~/templates/" + getSkinName(channel_id) + "/tags.config"); }
        }

        /// <summary>
        /// 频道所在的站点(build_path、templet_path)，没有返回null
        /// </summary>
        public DataRow getSite(int channel_id)
        {
            // Looks up the channel's category_id in dt_channel and selects the channel_category
            // row whose id matches it; only the first returned row is used.
            DataTable dt = new channel_category().GetList(1, "id=(select category_id from dt_channel where id=" + channel_id + ")", "id asc").Tables[0];
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        /// <summary>
        /// 频道所在站点的皮肤(模板目录)，没有返回空
        /// </summary>
        public string getSkinName(int channel_id)
        {
            DataRow site = getSite(channel_id);
            return site == null ? "" : site["templet_path"].ToString();
        }

        /// <summary>
        /// 某类型ID的标签，类型为空时返回全部
        /// </summary>
        public List<ZendeLin.Model.tag> GetTagLs(string type)
        {
            return dal.GetTagLs(path, type);
        }

        /// <summary>
        /// 字段等于某值的标签
        /// </summary>
        public ZendeLin.Model.tag GetModel(string field, string value)
        {
            return dal.GetModel(path, field, value);
        }

        /// <summary>
        /// 增加一个标签
        /// </summary>
        public bool Add(ZendeLin.Model.tag model)
        {
            return dal.Add(path, model);
        }

        /// <summary>
        /// 更新一个标签
        /// </summary>
        public bool Update(ZendeLin.Model.tag model, string id)
        {
            return dal.Update(path, model, id);
        }

        /// <summary>
        /// 删除字段等于某值的标签
        /// </summary>
        public bool Delete(string field, string value)
        {
            return dal.Delete(path, field, value);
        }
    }
}
