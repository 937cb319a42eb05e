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
    }
}
