/*
 * Declares the one operation that records an administrator action with its user, remark and IP.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager_log
    /// </summary>
    public interface Imanager_log
    {
        int Add(int user_id, string user_name, string action_type, string remark, string user_ip);
    }
}
