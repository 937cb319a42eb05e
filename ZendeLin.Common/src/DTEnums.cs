namespace ZendeLin.Common
{
    /// <summary>
    /// 枚举
    /// </summary>
    public class DTEnums
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public enum ActionEnum
        {
            View,
            Add,
            Edit,
            Delete,
            Setup
        }

        /// <summary>
        /// 导航类型
        /// </summary>
        public enum NavigationEnum
        {
            ZeroNav
        }
    }
}
