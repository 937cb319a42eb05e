/*
 * Business-layer wrapper for administrators. It forwards the name check, the insert and both
 * lookups to the data instance from GetDB.Createmanager, adding no validation.
 */
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 管理员
    /// </summary>
    public class manager : Imanager
    {
        private readonly Imanager dal = GetDB.Createmanager();

        /// <summary>
        /// 用户名是否存在
        /// </summary>
        public bool Exists(string user_name)
        {
            return dal.Exists(user_name);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Model.manager model)
        {
            // Exists is a separate call; Add itself does not check whether the user name is
            // already taken.
            return dal.Add(model);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.manager GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 根据用户名得到一个对象实体
        /// </summary>
        public ZendeLin.Model.manager GetModel(string user_name)
        {
            return dal.GetModel(user_name);
        }
    }
}
