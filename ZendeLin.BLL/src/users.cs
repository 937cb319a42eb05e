/*
 * Forwards user lookups by id or by user name, and updates, directly to the data access object
 * that GetDB.Createusers supplies, adding no logic of its own.
 */
using ZendeLin.DALFactory;
using ZendeLin.IDAL;

namespace ZendeLin.BLL
{
    /// <summary>
    /// 用户
    /// </summary>
    public class users : Iusers
    {
        private readonly Iusers dal = GetDB.Createusers();

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.users GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 根据用户名得到一个对象实体
        /// </summary>
        public ZendeLin.Model.users GetModel(string user_name)
        {
            return dal.GetModel(user_name);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(ZendeLin.Model.users model)
        {
            return dal.Update(model);
        }
    }
}
