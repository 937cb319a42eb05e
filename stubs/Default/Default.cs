// Stand-in for the Default plugin (网站导航, the portal page of a multi-site install), a separate
// product that cannot be had: only the members the site calls, working on the site database
// (its table: plugin.config).
using System.Data.SQLite;
using ZendeLin.Common;
using ZendeLin.DBUtility;

namespace ZendeLin.Web.Plugin.Default.Model
{
    public class yd
    {
        public string name { get; set; }
        public string url { get; set; }
        public string ico { get; set; }
        public int type_id { get; set; }
        public int sort_id { get; set; }
        public int is_show { get; set; }
    }
}

namespace ZendeLin.Web.Plugin.Default.BLL
{
    public class yd
    {
        public int Add(Model.yd model)
        {
            return DbHelperSQLite.ExecuteSql("insert into dt_yd(name,url,ico,type_id,sort_id,is_show) values (@name,@url,@ico,@type_id,@sort_id,@is_show)",
                new SQLiteParameter("@name", model.name), new SQLiteParameter("@url", model.url), new SQLiteParameter("@ico", model.ico),
                new SQLiteParameter("@type_id", model.type_id), new SQLiteParameter("@sort_id", model.sort_id), new SQLiteParameter("@is_show", model.is_show));
        }
    }
}

namespace ZendeLin.Web.Plugin.Default
{
    /// <summary>the class the generated default.aspx inherits</summary>
    public class index : System.Web.UI.Page
    {
    }

    public class Plugin : IPlugin
    {
        public bool Install() { return true; }
        public bool Uninstall() { return true; }
    }
}
