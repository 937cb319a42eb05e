/*
 * Declares member retrieval by id or user name and a whole-model update with a success flag.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层users
    /// </summary>
    public interface Iusers
    {
        ZendeLin.Model.users GetModel(int id);
        ZendeLin.Model.users GetModel(string user_name);
        bool Update(ZendeLin.Model.users model);
    }
}
