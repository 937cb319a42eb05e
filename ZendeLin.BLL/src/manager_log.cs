/*
 * Business-layer wrapper that records an administrator action by passing user id, name, action
 * type, remark and IP unchanged to the data instance from GetDB.Createmanager_log.
 */
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 管理日志
    /// </summary>
    public class manager_log : Imanager_log
    {
        private readonly Imanager_log dal = GetDB.Createmanager_log();

        /// <summary>
        /// 增加一条管理日志
        /// </summary>
        public int Add(int user_id, string user_name, string action_type, string remark, string user_ip)
        {
            return dal.Add(user_id, user_name, action_type, remark, user_ip);
        }
    }
}
