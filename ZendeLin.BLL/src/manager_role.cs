/*
 * Business-layer wrapper for roles that forwards every call to the data instance from
 * GetDB.Createmanager_role.
 */
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 管理角色
    /// </summary>
    public class manager_role : Imanager_role
    {
        private readonly Imanager_role dal = GetDB.Createmanager_role();

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.manager_role GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 得到一个对象实体，只含导航名以nav_name开头的权限值
        /// </summary>
        public ZendeLin.Model.manager_role GetModel(int id, string nav_name)
        {
            return dal.GetModel(id, nav_name);
        }

        /// <summary>
        /// 增加一个角色及其权限值
        /// </summary>
        public int Add(ZendeLin.Model.manager_role model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 取当前最大ID
        /// </summary>
        public int GetMaxId()
        {
            // This is a separate query from Add, which already returns its own int; it reports the
            // maximum as it stands when it runs.
            return dal.GetMaxId();
        }
    }
}
