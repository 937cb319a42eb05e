/*
 * Declares adding one member-menu row; plugins_menu.AddMenus uses the returned id.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层plugins_menu(插件的会员菜单)
    /// </summary>
    public interface Iplugins_menu
    {
        int Add(ZendeLin.Model.plugins_menu model);
    }
}
