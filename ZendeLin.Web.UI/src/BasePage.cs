/*
 * Base class for front-end pages. Its one helper calls a plugin's data method through reflection:
 * it loads the named assembly, creates an instance of the type assemblyName.BLL.className and
 * returns the DataTable produced by the named method.
 */
using System.Data;
using System.Reflection;
using System.Web.UI;

namespace ZendeLin.Web.UI
{
    /// <summary>
    /// 前台页面基类
    /// </summary>
    public class BasePage : Page
    {
        /// <summary>
        /// 调用bin目录中插件assemblyName的BLL类className的方法methodName，返回其DataTable
        /// </summary>
        public DataTable get_plugin_method(string assemblyName, string className, string methodName, object[] args)
        {
            Assembly assembly = Assembly.Load(assemblyName);
            // The type name is built by convention: assemblyName "Shop" with className "orders"
            // gives Shop.BLL.orders. CreateInstance returns null when that type is missing.
            object obj = assembly.CreateInstance(assemblyName + ".BLL." + className);
            // GetMethod matches a public method by name only, so an overloaded name throws
            // AmbiguousMatchException. The cast requires the method to return a DataTable.
            return (DataTable)obj.GetType().GetMethod(methodName).Invoke(obj, args);
        }
    }
}
