using System.Web.UI;

namespace ZendeLin.Web.UI
{
    /// <summary>
    /// 前台页面基类
    /// </summary>
    public class BasePage : Page
    {
    }
}
