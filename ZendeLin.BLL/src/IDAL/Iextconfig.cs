/*
 * Declares loading one channel's extension settings from a file path and saving one model or an
 * id-keyed dictionary. BLL extconfig adds cached and default-path overloads.
 */
using System.Collections.Generic;

namespace ZendeLin.IDAL
{
    /// <summary>
    /// 接口层extconfig
    /// </summary>
    public interface Iextconfig
    {
        ZendeLin.Model.extconfig loadConfig(string configFilePath, int channel_id);
        ZendeLin.Model.extconfig saveConifg(ZendeLin.Model.extconfig model, string configFilePath);
        Dictionary<int, ZendeLin.Model.extconfig> saveConifg(Dictionary<int, ZendeLin.Model.extconfig> dict, string configFilePath);
    }
}
