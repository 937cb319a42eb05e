namespace ZendeLin.Common
{
	/// <summary>
	/// 插件接口
	/// </summary>
	public interface IPlugin
	{
        bool Install();
        bool Uninstall();
    }
}
