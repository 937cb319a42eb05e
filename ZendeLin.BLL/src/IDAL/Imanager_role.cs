/*
 * Declares role retrieval (optionally narrowed by a navigation name), role insertion and the
 * maximum id query.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager_role
    /// </summary>
    public interface Imanager_role
    {
        ZendeLin.Model.manager_role GetModel(int id);
        ZendeLin.Model.manager_role GetModel(int id, string nav_name);
        int Add(ZendeLin.Model.manager_role model);
        int GetMaxId();
    }
}
