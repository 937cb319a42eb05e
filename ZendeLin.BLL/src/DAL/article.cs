/*
 * Stores articles in dt_article and keeps each article's extra fields as name/value rows in
 * dt_article_attribute_value, so the set of extra fields can vary by channel. Add inserts the
 * article row first and then uses the new id to write its extra-field rows in one transaction.
 * Delete removes the extra-field rows and the article together in one transaction. GetModel and
 * both GetList overloads call FieldNames, which reads the field names a channel defines through
 * article_attribute_field. ArticleView turns each name into a result column and adds one SQL
 * parameter per name to the caller's list, so that same list must be handed to the query helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Text;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:article。扩展字段的值存在 dt_article_attribute_value(article_id,name,value)，
    /// 查询时每个扩展字段成为结果中的一列，条件和排序可以使用。
    /// </summary>
    public class article : Iarticle
    {
        /// <summary>
        /// Column list shared by Add and GetModel; id must stay first because Add drops it with
        /// Substring(3), and every name must equal its parameter name without the @, because Add
        /// builds the placeholders from this string.
        /// </summary>
        private const string fields = "id,channel_id,category_id,call_index,title,link_url,img_url,seo_title,seo_keywords,seo_description,zhaiyao,content,sort_id,click,status,is_msg,is_top,is_red,is_hot,is_slide,is_sys,user_name,add_time,update_time,is_weike,weike_url,groupids_view,vote_id,is_recyle,comm_id";

        /// <summary>
        /// 增加一条数据及其扩展字段，返回新ID
        /// </summary>
        public int Add(ZendeLin.Model.article model)
        {
            // Removing "id," leaves the other 29 columns, so SQLite assigns the id itself.
            string insert = fields.Substring(3);
            // Placeholders are the column names with @ in front, so "channel_id,category_id"
            // becomes "@channel_id,@category_id". Both statements run in one call, and
            // last_insert_rowid() returns the id of the row just inserted. A null update_time is
            // boxed to null and sent as DBNull, which stores SQL NULL.
            object obj = DbHelperSQLite.GetSingle("insert into dt_article(" + insert + ") values (@" + insert.Replace(",", ",@") + ");select last_insert_rowid();",
                new SQLiteParameter("@channel_id", model.channel_id),
                new SQLiteParameter("@category_id", model.category_id),
                new SQLiteParameter("@call_index", model.call_index),
                new SQLiteParameter("@title", model.title),
                new SQLiteParameter("@link_url", model.link_url),
                new SQLiteParameter("@img_url", model.img_url),
                new SQLiteParameter("@seo_title", model.seo_title),
                new SQLiteParameter("@seo_keywords", model.seo_keywords),
                new SQLiteParameter("@seo_description", model.seo_description),
                new SQLiteParameter("@zhaiyao", model.zhaiyao),
                new SQLiteParameter("@content", model.content),
                new SQLiteParameter("@sort_id", model.sort_id),
                new SQLiteParameter("@click", model.click),
                new SQLiteParameter("@status", model.status),
                new SQLiteParameter("@is_msg", model.is_msg),
                new SQLiteParameter("@is_top", model.is_top),
                new SQLiteParameter("@is_red", model.is_red),
                new SQLiteParameter("@is_hot", model.is_hot),
                new SQLiteParameter("@is_slide", model.is_slide),
                new SQLiteParameter("@is_sys", model.is_sys),
                new SQLiteParameter("@user_name", model.user_name),
                new SQLiteParameter("@add_time", model.add_time),
                new SQLiteParameter("@update_time", (object)model.update_time ?? DBNull.Value),
                new SQLiteParameter("@is_weike", model.is_weike),
                new SQLiteParameter("@weike_url", model.weike_url),
                new SQLiteParameter("@groupids_view", model.groupids_view),
                new SQLiteParameter("@vote_id", model.vote_id),
                new SQLiteParameter("@is_recyle", model.is_recyle),
                new SQLiteParameter("@comm_id", model.comm_id));
            int id = Convert.ToInt32(obj);
            // This runs after the insert above because each extra-field row needs the new article
            // id. Each dictionary entry becomes one row, and a null value is stored as an empty
            // string.
            var sqlList = new List<KeyValuePair<string, SQLiteParameter[]>>();
            foreach (KeyValuePair<string, string> field in model.fields)
            {
                sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>(
                    "insert into dt_article_attribute_value(article_id,name,value) values (@article_id,@name,@value)",
                    new SQLiteParameter[] {
                        new SQLiteParameter("@article_id", id),
                        new SQLiteParameter("@name", field.Key),
                        new SQLiteParameter("@value", field.Value ?? "") }));
            }
            DbHelperSQLite.ExecuteSqlTran(sqlList);
            return id;
        }

        /// <summary>
        /// 修改一列数据，如 is_top=1
        /// </summary>
        public void UpdateField(int id, string strValue)
        {
            // Same update as boolUpdateField; the success flag is discarded.
            boolUpdateField(id, strValue);
        }

        /// <summary>
        /// 修改一列数据，返回是否成功
        /// </summary>
        public bool boolUpdateField(int id, string strValue)
        {
            // strValue becomes the SET clause exactly as written, so "is_top=1" yields "update
            // dt_article set is_top=1 where id=@id". The result is false when no row has that id.
            return DbHelperSQLite.ExecuteSql("update dt_article set " + strValue + " where id=@id", new SQLiteParameter("@id", id)) > 0;
        }

        /// <summary>
        /// 删除一条数据及其扩展字段
        /// </summary>
        public bool Delete(int id)
        {
            // The extra-field rows are removed before the article row, and both deletes run in one
            // transaction, so either both take effect or neither does.
            var sqlList = new List<KeyValuePair<string, SQLiteParameter[]>>();
            sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>("delete from dt_article_attribute_value where article_id=@id", new SQLiteParameter[] { new SQLiteParameter("@id", id) }));
            sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>("delete from dt_article where id=@id", new SQLiteParameter[] { new SQLiteParameter("@id", id) }));
            return DbHelperSQLite.ExecuteSqlTran(sqlList) > 0;
        }

        /// <summary>
        /// 得到一个对象实体，扩展字段为频道的全部字段
        /// </summary>
        public ZendeLin.Model.article GetModel(int id)
        {
            // Returns null when no article has this id.
            DataTable dt = DbHelperSQLite.Query("select " + fields + " from dt_article where id=@id", new SQLiteParameter("@id", id)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            ZendeLin.Model.article model = new ZendeLin.Model.article
            {
                id = Convert.ToInt32(row["id"]),
                channel_id = Convert.ToInt32(row["channel_id"]),
                category_id = Convert.ToInt32(row["category_id"]),
                call_index = row["call_index"].ToString(),
                title = row["title"].ToString(),
                link_url = row["link_url"].ToString(),
                img_url = row["img_url"].ToString(),
                seo_title = row["seo_title"].ToString(),
                seo_keywords = row["seo_keywords"].ToString(),
                seo_description = row["seo_description"].ToString(),
                zhaiyao = row["zhaiyao"].ToString(),
                content = row["content"].ToString(),
                sort_id = Convert.ToInt32(row["sort_id"]),
                click = Convert.ToInt32(row["click"]),
                status = Convert.ToInt32(row["status"]),
                is_msg = Convert.ToInt32(row["is_msg"]),
                is_top = Convert.ToInt32(row["is_top"]),
                is_red = Convert.ToInt32(row["is_red"]),
                is_hot = Convert.ToInt32(row["is_hot"]),
                is_slide = Convert.ToInt32(row["is_slide"]),
                is_sys = Convert.ToInt32(row["is_sys"]),
                user_name = row["user_name"].ToString(),
                add_time = Convert.ToDateTime(row["add_time"]),
                update_time = row["update_time"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(row["update_time"]),
                is_weike = Convert.ToInt32(row["is_weike"]),
                weike_url = row["weike_url"].ToString(),
                groupids_view = row["groupids_view"].ToString(),
                vote_id = Convert.ToInt32(row["vote_id"]),
                is_recyle = Convert.ToInt32(row["is_recyle"]),
                comm_id = Convert.ToInt32(row["comm_id"])
            };
            // Every field the article's channel defines is first set to "", so the model has every
            // channel field even when no value row is stored. The loop below then overwrites these
            // defaults with the stored values. Example: the channel defines author and source and
            // only author="x" is stored; the result is author="x", source="".
            foreach (string name in FieldNames(model.channel_id))
            {
                model.fields[name] = "";
            }
            // Stored names the channel no longer defines are added too, because the indexer
            // inserts any key it does not already have.
            foreach (DataRow dr in DbHelperSQLite.Query("select name,value from dt_article_attribute_value where article_id=@id", new SQLiteParameter("@id", id)).Tables[0].Rows)
            {
                model.fields[dr["name"].ToString()] = dr["value"].ToString();
            }
            return model;
        }

        /// <summary>
        /// 获得前几行数据(含扩展字段列)
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            List<SQLiteParameter> parms = new List<SQLiteParameter>();
            // Channel 0 adds a column for every field name across all channels. This works because
            // C# evaluates arguments left to right: ArticleView fills parms before parms.ToArray()
            // copies it.
            return DbHelperSQLite.GetList("select * from " + ArticleView(0, parms), Top, strWhere, filedOrder, parms.ToArray());
        }

        /// <summary>
        /// 获得频道一页数据(含扩展字段列)，栏目大于0时含其子栏目
        /// </summary>
        public DataSet GetList(int channel_id, int category_id, int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount)
        {
            // class_list holds the ids on the path from the root to a category, each wrapped in
            // commas (for example ",3,8,"). The pattern "%,8,%" therefore matches category 8 and
            // every category beneath it. Both parameters are always added, even when category 0
            // leaves @class_list unused.
            List<SQLiteParameter> parms = new List<SQLiteParameter> { new SQLiteParameter("@channel_id", channel_id), new SQLiteParameter("@class_list", "%," + category_id + ",%") };
            StringBuilder where = new StringBuilder(" where channel_id=@channel_id");
            if (category_id > 0)
            {
                where.Append(" and category_id in (select id from dt_article_category where class_list like @class_list)");
            }
            // strWhere is appended as written, after the channel condition. It may refer to
            // extra-field columns because the where clause applies to the subquery t. It must not
            // be null, because Trim is called on it.
            if (strWhere.Trim() != "")
            {
                where.Append(" and " + strWhere);
            }
            // ArticleView is called with two parameters already in the list, so its field
            // parameters are numbered from @field2 and do not clash with @channel_id or
            // @class_list.
            return DbHelperSQLite.GetPage("from " + ArticleView(channel_id, parms) + where, pageSize, pageIndex, filedOrder, out recordCount, parms.ToArray());
        }

        /// <summary>
        /// 文章及其扩展字段列的子查询，字段名作为参数加入parms
        /// </summary>
        private string ArticleView(int channel_id, List<SQLiteParameter> parms)
        {
            // Builds a derived table t that holds every dt_article column plus one column per
            // extra field.
            StringBuilder view = new StringBuilder("(select a.*");
            foreach (string name in FieldNames(channel_id))
            {
                // A correlated subquery returns this article's value for the field, or NULL when
                // no value row exists. The parameter number is parms.Count read before the Add
                // below, so the SQL name and the parameter name match. For example, with an empty
                // list the first field uses @field0 and the second @field1. The field name is
                // placed in brackets as the column alias.
                view.Append(",(select value from dt_article_attribute_value v where v.article_id=a.id and v.name=@field" + parms.Count + ") as [" + name + "]");
                parms.Add(new SQLiteParameter("@field" + parms.Count, name));
            }
            view.Append(" from dt_article a) t");
            return view.ToString();
        }

        /// <summary>
        /// 频道的扩展字段名(频道为0时为全部)
        /// </summary>
        private List<string> FieldNames(int channel_id)
        {
            // Names are kept in the order article_attribute_field returns them (sort_id, then id).
            // A repeated name keeps only its first occurrence. This matters for channel 0, where
            // several channels may define the same name and the view would otherwise get duplicate
            // columns.
            List<string> names = new List<string>();
            DataTable dt = new article_attribute_field().GetList(channel_id, "").Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                if (!names.Contains(dr["name"].ToString()))
                {
                    names.Add(dr["name"].ToString());
                }
            }
            return names;
        }
    }
}
