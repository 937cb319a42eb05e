/*
 * Declares tag operations on a tags.config at a given path: listing by type, finding by field
 * value, and adding, updating by id or deleting with success flags.
 */
using System.Collections.Generic;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层tag(皮肤的 tags.config)
    /// </summary>
    public interface Itag
    {
        List<ZendeLin.Model.tag> GetTagLs(string path, string type);
        ZendeLin.Model.tag GetModel(string path, string field, string value);
        bool Add(string path, ZendeLin.Model.tag model);
        bool Update(string path, ZendeLin.Model.tag model, string id);
        bool Delete(string path, string field, string value);
    }
}
