/*
 * Plain data holder for one area item: an integer ID, a name and an integer Value. Each is a
 * get/set property over its own private field, with no checks and no defaults beyond the type
 * defaults of 0 and null.
 */
using System.Web;
using System.Web.SessionState;
using ZendeLin.BLL;
using ZendeLin.Common;

namespace ZendeLin.Web.admin.settings
{
    /// <summary>
    /// 地区项
    /// </summary>
    public class areaitem
    {
        public areaitem()
        { }
        #region Model
        private int _id;
        private string _name;
        private int _value;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 代码ID
        /// </summary>
        public int Value
        {
            set { _value = value; }
            get { return _value; }
        }
        #endregion Model
    }
}
