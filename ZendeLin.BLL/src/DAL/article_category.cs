/*
 * Stores categories as a tree: parent_id links each category to its parent, class_list holds the
 * ids on the path from the root to it (such as ",3,8,"), and class_layer holds its depth. Add
 * computes both values from the parent. Delete and the article list queries use class_list to find
 * every descendant with a LIKE pattern. GetList builds an ordered tree in memory from one query
 * and recalculates each depth.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:article_category(栏目)
    /// </summary>
    public class article_category : Iarticle_category
    {
        private const string fields = "id,channel_id,title,call_index,parent_id,class_list,class_layer,sort_id,link_url,img_url,content,seo_title,seo_keywords,seo_description,template_type,is_show,is_system,is_weike,pagesize";

        /// <summary>
        /// 增加一条数据，返回新ID(栏目深度和ID列表按父栏目计算)
        /// </summary>
        public int Add(ZendeLin.Model.article_category model)
        {
            // Defaults for a category with no parent, or whose parent id is not found: its path
            // becomes ",id," and its depth 1.
            string parentList = ",";
            int layer = 1;
            ZendeLin.Model.article_category parent = model.parent_id > 0 ? GetModel(model.parent_id) : null;
            if (parent != null)
            {
                parentList = parent.class_list;
                layer = parent.class_layer + 1;
            }
            // class_list and class_layer are adjacent in fields, so this Replace removes both.
            // They cannot be set until the new id is known.
            string insert = fields.Substring(3).Replace(",class_list,class_layer", "");
            // Inserts the row and returns the id SQLite assigned.
            object obj = DbHelperSQLite.GetSingle("insert into dt_article_category(" + insert + ") values (@" + insert.Replace(",", ",@") + ");select last_insert_rowid();",
                new SQLiteParameter("@channel_id", model.channel_id),
                new SQLiteParameter("@title", model.title),
                new SQLiteParameter("@call_index", model.call_index),
                new SQLiteParameter("@parent_id", model.parent_id),
                new SQLiteParameter("@sort_id", model.sort_id),
                new SQLiteParameter("@link_url", model.link_url),
                new SQLiteParameter("@img_url", model.img_url),
                new SQLiteParameter("@content", model.content),
                new SQLiteParameter("@seo_title", model.seo_title),
                new SQLiteParameter("@seo_keywords", model.seo_keywords),
                new SQLiteParameter("@seo_description", model.seo_description),
                new SQLiteParameter("@template_type", model.template_type),
                new SQLiteParameter("@is_show", model.is_show),
                new SQLiteParameter("@is_system", model.is_system),
                new SQLiteParameter("@is_weike", model.is_weike),
                new SQLiteParameter("@pagesize", model.pagesize));
            int id = Convert.ToInt32(obj);
            // The path is the parent's path plus the new id. Example: the parent has ",3," and
            // depth 1, and the new id is 8, so the new row gets ",3,8," and depth 2. This is a
            // second statement, run separately from the insert.
            DbHelperSQLite.ExecuteSql("update dt_article_category set class_list=@class_list,class_layer=@class_layer where id=@id",
                new SQLiteParameter("@class_list", parentList + id + ","),
                new SQLiteParameter("@class_layer", layer),
                new SQLiteParameter("@id", id));
            return id;
        }

        /// <summary>
        /// 修改一列数据，如 sort_id=1
        /// </summary>
        public void UpdateField(int id, string strValue)
        {
            // strValue becomes the SET clause exactly as written, such as "sort_id=1".
            DbHelperSQLite.ExecuteSql("update dt_article_category set " + strValue + " where id=@id", new SQLiteParameter("@id", id));
        }

        /// <summary>
        /// 删除栏目及其子栏目
        /// </summary>
        public void Delete(int id)
        {
            // The pattern "%,5,%" matches every category whose path contains 5, so category 5 and
            // all categories below it are removed in one statement.
            DbHelperSQLite.ExecuteSql("delete from dt_article_category where id=@id or class_list like @class_list",
                new SQLiteParameter("@id", id), new SQLiteParameter("@class_list", "%," + id + ",%"));
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.article_category GetModel(int id)
        {
            // Returns null when no category has this id.
            DataTable dt = DbHelperSQLite.Query("select " + fields + " from dt_article_category where id=@id", new SQLiteParameter("@id", id)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            return new ZendeLin.Model.article_category
            {
                id = Convert.ToInt32(row["id"]),
                channel_id = Convert.ToInt32(row["channel_id"]),
                title = row["title"].ToString(),
                call_index = row["call_index"].ToString(),
                parent_id = Convert.ToInt32(row["parent_id"]),
                class_list = row["class_list"].ToString(),
                class_layer = Convert.ToInt32(row["class_layer"]),
                sort_id = Convert.ToInt32(row["sort_id"]),
                link_url = row["link_url"].ToString(),
                img_url = row["img_url"].ToString(),
                content = row["content"].ToString(),
                seo_title = row["seo_title"].ToString(),
                seo_keywords = row["seo_keywords"].ToString(),
                seo_description = row["seo_description"].ToString(),
                template_type = row["template_type"].ToString(),
                is_show = Convert.ToInt32(row["is_show"]),
                is_system = Convert.ToInt32(row["is_system"]),
                is_weike = Convert.ToInt32(row["is_weike"]),
                pagesize = Convert.ToInt32(row["pagesize"])
            };
        }

        /// <summary>
        /// 父栏目ID，没有返回0
        /// </summary>
        public int GetParentId(int id)
        {
            object obj = DbHelperSQLite.GetSingle("select parent_id from dt_article_category where id=@id", new SQLiteParameter("@id", id));
            // Returns 0 when no row has this id.
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 频道中一个栏目的直接子栏目
        /// </summary>
        public DataTable GetChildList(int parent_id, int channel_id)
        {
            // Returns only categories whose parent_id equals the given id, not deeper descendants.
            return DbHelperSQLite.Query("select " + fields + " from dt_article_category where parent_id=@parent_id and channel_id=@channel_id order by sort_id asc,id asc",
                new SQLiteParameter("@parent_id", parent_id), new SQLiteParameter("@channel_id", channel_id)).Tables[0];
        }

        /// <summary>
        /// 频道的栏目树：父栏目在前，子栏目随后，class_layer为深度
        /// </summary>
        /// <param name="parent_id">从哪个栏目开始(0为全部)</param>
        /// <param name="channel_id">频道ID</param>
        /// <param name="is_weike">0普通栏目，1微课栏目，2全部</param>
        public DataTable GetList(int parent_id, int channel_id, int is_weike)
        {
            // When is_weike is 2 the SQL has no is_weike condition. The @is_weike parameter is
            // passed in every case.
            DataTable all = DbHelperSQLite.Query("select " + fields + " from dt_article_category where channel_id=@channel_id"
                + (is_weike == 2 ? "" : " and is_weike=@is_weike") + " order by sort_id asc,id asc",
                new SQLiteParameter("@channel_id", channel_id), new SQLiteParameter("@is_weike", is_weike)).Tables[0];
            // Clone copies the columns but no rows, so tree starts empty with the same schema.
            DataTable tree = all.Clone();
            GetChilds(all, tree, parent_id, 1);
            return tree;
        }

        /// <summary>
        /// Depth-first walk: each child row is copied into tree and its own children follow it at
        /// once, so every category appears right after its parent. class_layer is set from the
        /// recursion depth, not from the stored value. With parent_id 0, top-level categories get 1
        /// and their children get 2. Rows that cannot be reached from the starting parent are left
        /// out.
        /// </summary>
        private void GetChilds(DataTable all, DataTable tree, int parent_id, int layer)
        {
            foreach (DataRow dr in all.Select("parent_id=" + parent_id, "sort_id asc,id asc"))
            {
                DataRow row = tree.NewRow();
                row.ItemArray = dr.ItemArray;
                row["class_layer"] = layer;
                tree.Rows.Add(row);
                GetChilds(all, tree, Convert.ToInt32(dr["id"]), layer + 1);
            }
        }
    }
}
