using ZendeLin.IDAL;

namespace ZendeLin.DALFactory
{
    /// <summary>
    /// 数据访问类工厂
    /// </summary>
    public static class GetDB
    {
        public static Imanager_role_value Createmanager_role_value()
        {
            return new ZendeLin.DAL.manager_role_value();
        }
    }
}
