// Stand-in for the Link plugin (友情链接), a separate product that cannot be had: only the members
// the site calls by reflection, working on the site database (its tables: plugin.config).
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using ZendeLin.Common;
using ZendeLin.DBUtility;

namespace ZendeLin.Web.Plugin.Link.Model
{
    public class link
    {
        public string title { get; set; }
        public int is_image { get; set; }
        public string img_url { get; set; }
        public int typeid { get; set; }
        public DateTime add_time { get; set; }
        public int sort_id { get; set; }
        public int is_lock { get; set; }
        public string target { get; set; }
        public string user_name { get; set; }
        public string user_tel { get; set; }
        public string email { get; set; }
        public string site_url { get; set; }
        public int channel_id { get; set; }
        public string en_title { get; set; }
    }

    public class linkType
    {
        public int id { get; set; }
        public string typeName { get; set; }
        public int channel_id { get; set; }
        public int typeid { get; set; }
        public string en_title { get; set; }
    }
}

namespace ZendeLin.Web.Plugin.Link.BLL
{
    public class link
    {
        public int Add(Model.link model)
        {
            return Insert("dt_link", model);
        }

        /// <summary>links (all columns, id and img_url among them), top 0 for all</summary>
        public DataTable get_link_list(int top, string strWhere)
        {
            return DbHelperSQLite.GetList("select * from dt_link", top, strWhere, "sort_id asc,id asc").Tables[0];
        }

        /// <summary>inserts the model's properties into the columns of the same names</summary>
        internal static int Insert(string table, object model)
        {
            var props = model.GetType().GetProperties();
            return DbHelperSQLite.ExecuteSql("insert into " + table + "(" + string.Join(",", props.Select(p => p.Name))
                + ") values (" + string.Join(",", props.Select(p => "@" + p.Name)) + ")",
                props.Select(p => new SQLiteParameter("@" + p.Name, p.GetValue(model) ?? "")).ToArray());
        }
    }

    public class linkType
    {
        public int GetMaxId()
        {
            return Convert.ToInt32(DbHelperSQLite.GetSingle("select max(id) from dt_linkType"));
        }

        public int Add(Model.linkType model)
        {
            return link.Insert("dt_linkType", model);
        }
    }
}

namespace ZendeLin.Web.Plugin.Link
{
    public class Plugin : IPlugin
    {
        public bool Install() { return true; }
        public bool Uninstall() { return true; }
    }
}
