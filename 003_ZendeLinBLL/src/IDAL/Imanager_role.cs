namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层manager_role
    /// </summary>
    public interface Imanager_role
    {
        ZendeLin.Model.manager_role GetModel(int id);
    }
}
