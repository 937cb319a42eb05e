/*
 * Declares administrator lookups by id or user name, a name existence check and insertion,
 * forwarded by BLL manager.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager
    /// </summary>
    public interface Imanager
    {
        bool Exists(string user_name);
        int Add(ZendeLin.Model.manager model);
        ZendeLin.Model.manager GetModel(int id);
        ZendeLin.Model.manager GetModel(string user_name);
    }
}
