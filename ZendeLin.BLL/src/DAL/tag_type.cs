/*
 * Reads tag types from dt_tag_type: a filtered list in id order, a type id found by name, an
 * existence check and a single model by id.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:tag_type(标签类型)
    /// </summary>
    public class tag_type : Itag_type
    {
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            // A blank or whitespace-only strWhere gives no where clause. The order by is always
            // appended after any filter text.
            return DbHelperSQLite.Query("select id,title,name from dt_tag_type"
                + (strWhere.Trim() != "" ? " where " + strWhere : "") + " order by id asc");
        }

        /// <summary>
        /// 名称对应的类型ID，没有返回0
        /// </summary>
        public int GetTypeID(string name)
        {
            // Exact name match. No row gives 0; otherwise the first value returned by GetSingle is
            // converted to int.
            object obj = DbHelperSQLite.GetSingle("select id from dt_tag_type where name=@name", new SQLiteParameter("@name", name));
            return obj == null ? 0 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 是否存在该类型
        /// </summary>
        public bool Exists(int id)
        {
            return DbHelperSQLite.Exists("select count(1) from dt_tag_type where id=@id", new SQLiteParameter("@id", id));
        }

        /// <summary>
        /// 得到一个对象实体，没有返回null
        /// </summary>
        public ZendeLin.Model.tag_type GetModel(int id)
        {
            // A missing id returns null; otherwise id, title and name are read from the first row.
            DataTable dt = DbHelperSQLite.Query("select id,title,name from dt_tag_type where id=@id", new SQLiteParameter("@id", id)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            return new ZendeLin.Model.tag_type
            {
                id = Convert.ToInt32(dt.Rows[0]["id"]),
                title = dt.Rows[0]["title"].ToString(),
                name = dt.Rows[0]["name"].ToString()
            };
        }
    }
}
