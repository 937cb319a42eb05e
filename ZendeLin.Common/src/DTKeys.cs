namespace ZendeLin.Common
{
    /// <summary>
    /// 常量
    /// </summary>
    public class DTKeys
    {
        /// <summary>
        /// 站点根目录的虚拟路径
        /// </summary>
        public static readonly string webpath = "/";
    }
}
