/*
 * Returns page template rewrite entries by forwarding to the data access object from
 * GetDB.Createurl_rewrite; the second overload filters by type as well as channel.
 */
using System.Collections.Generic;
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// URL伪静态(页面模板)
    /// </summary>
    public class url_rewrite : Iurl_rewrite
    {
        private readonly Iurl_rewrite dal = GetDB.Createurl_rewrite();

        /// <summary>
        /// 频道的页面模板，频道为空时返回全部
        /// </summary>
        public List<ZendeLin.Model.url_rewrite> GetList(string channel)
        {
            return dal.GetList(channel);
        }

        /// <summary>
        /// 频道中某一类型的页面模板
        /// </summary>
        public List<ZendeLin.Model.url_rewrite> GetList(string channel, string type)
        {
            return dal.GetList(channel, type);
        }
    }
}
