/*
 * Writes attachment rows to dt_article_attach in batches, removes them by a condition, and lists
 * them. Add queues all of its statements and runs them as one transaction, so a batch is saved
 * completely or not at all.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:article_attach(附件)
    /// </summary>
    public class article_attach : Iarticle_attach
    {
        /// <summary>
        /// 批量保存附件：列表中每个来源(article_id,point)原有的记录被列表替换，
        /// 列表中的文件不再有无引用(article_id=0)的记录。上传目录的扫描(article_id=0)
        /// 因此替换全部无引用记录，其后引用到的文件即不再是无引用附件。返回条数。
        /// </summary>
        public int Add(List<ZendeLin.Model.article_attach> list)
        {
            var sqlList = new List<KeyValuePair<string, SQLiteParameter[]>>();
            // Holds each "article_id,point" pair already seen, so the old rows for a pair are
            // deleted only once, before the first insert for that pair. Example: two items for
            // article 7, point 1 produce one delete followed by two inserts, and the second insert
            // does not wipe out the first.
            var owners = new HashSet<string>();
            foreach (ZendeLin.Model.article_attach model in list)
            {
                if (owners.Add(model.article_id + "," + model.point))
                {
                    sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>("delete from dt_article_attach where article_id=@article_id and point=@point",
                        new SQLiteParameter[] { new SQLiteParameter("@article_id", model.article_id), new SQLiteParameter("@point", model.point) }));
                }
                // Before each insert, any row with article_id 0 for the same file path is removed.
                // A file that an article now uses therefore has no leftover unreferenced row.
                sqlList.Add(new KeyValuePair<string, SQLiteParameter[]>("delete from dt_article_attach where article_id=0 and file_path=@file_path;"
                    + "insert into dt_article_attach(article_id,file_name,file_path,file_size,file_ext,down_num,point,add_time)"
                    + " values (@article_id,@file_name,@file_path,@file_size,@file_ext,@down_num,@point,@add_time)",
                    new SQLiteParameter[] {
                        new SQLiteParameter("@article_id", model.article_id),
                        new SQLiteParameter("@file_name", model.file_name),
                        new SQLiteParameter("@file_path", model.file_path),
                        new SQLiteParameter("@file_size", model.file_size),
                        new SQLiteParameter("@file_ext", model.file_ext),
                        new SQLiteParameter("@down_num", model.down_num),
                        new SQLiteParameter("@point", model.point),
                        new SQLiteParameter("@add_time", model.add_time) }));
            }
            DbHelperSQLite.ExecuteSqlTran(sqlList);
            // Returns the number of items given, not a count of the rows the database changed.
            return list.Count;
        }

        /// <summary>
        /// 删除符合条件的附件记录(条件为空时全部)
        /// </summary>
        public void DeleteAll(string strWhere)
        {
            // An empty or blank strWhere deletes every attachment row.
            DbHelperSQLite.ExecuteSql("delete from dt_article_attach" + (strWhere.Trim() != "" ? " where " + strWhere : ""));
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return DbHelperSQLite.GetList("select * from dt_article_attach", Top, strWhere, filedOrder);
        }
    }
}
