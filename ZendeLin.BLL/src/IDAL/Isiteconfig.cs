/*
 * Declares loading and saving one channel's site settings at an explicit file path; BLL siteconfig
 * adds caching.
 */
namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层siteconfig
    /// </summary>
    public interface Isiteconfig
    {
        ZendeLin.Model.siteconfig loadConfig(string configFilePath, int channel_id);
        ZendeLin.Model.siteconfig saveConifg(ZendeLin.Model.siteconfig model, string configFilePath);
    }
}
