/*
 * Declares operations on a plugin directory's plugin.config: listing plugins under a root and
 * reading one plugin's info. It also covers running, appending or updating the nodes an XPath
 * selects, and BLL plugin forwards each call.
 */
using System.Collections.Generic;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层plugin(插件目录的plugin.config)
    /// </summary>
    public interface Iplugin
    {
        List<ZendeLin.Model.plugin> GetList(string dirPath);
        ZendeLin.Model.plugin GetInfo(string dirPath);
        void ExeSqlStr(string dirPath, string xPath);
        void AppendNodes(string dirPath, string xPath);
        void AppendMenuNodes(string navPath, string dirPath, string xPath, string parentName, string navType);
        void UpdateNodeValue(string dirPath, string xPath, string value);
    }
}
