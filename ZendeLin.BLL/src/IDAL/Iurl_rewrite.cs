/*
 * Declares URL rewrite rule listing for a channel, optionally narrowed by type.
 */
using System.Collections.Generic;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层url_rewrite
    /// </summary>
    public interface Iurl_rewrite
    {
        List<ZendeLin.Model.url_rewrite> GetList(string channel);
        List<ZendeLin.Model.url_rewrite> GetList(string channel, string type);
    }
}
