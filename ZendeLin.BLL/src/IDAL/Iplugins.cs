/*
 * Declares installed-plugin insertion and id lookup by plugin name.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层plugins(已安装的插件)
    /// </summary>
    public interface Iplugins
    {
        int Add(ZendeLin.Model.plugins model);
        int GetPluginId(string plugin_name);
    }
}
