/*
 * Reads orders from dt_orders: either the status fields of one order by id, or one page of rows
 * through DbHelperSQLite.GetPage. A missing id gives null.
 */
using System;
using System.Data;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.IDAL;

namespace ZendeLin.DAL
{
    /// <summary>
    /// 数据访问类:orders
    /// </summary>
    public class orders : Iorders
    {
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public ZendeLin.Model.orders GetModel(int id)
        {
            // Only id and the three status columns are selected, so every other property of the
            // returned model keeps its default value.
            DataTable dt = DbHelperSQLite.Query("select id,status,payment_status,express_status from dt_orders where id=@id", new SQLiteParameter("@id", id)).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            return new ZendeLin.Model.orders
            {
                id = Convert.ToInt32(dt.Rows[0]["id"]),
                status = Convert.ToInt32(dt.Rows[0]["status"]),
                payment_status = Convert.ToInt32(dt.Rows[0]["payment_status"]),
                express_status = Convert.ToInt32(dt.Rows[0]["express_status"])
            };
        }

        /// <summary>
        /// 获得一页数据
        /// </summary>
        public DataSet GetList(int pageSize, int pageIndex, string strWhere, string filedOrder, out int recordCount)
        {
            // The from-clause, with an optional where, is passed to GetPage together with page
            // size, page index and order text. recordCount is whatever GetPage sets through its
            // out parameter.
            return DbHelperSQLite.GetPage("from dt_orders" + (strWhere.Trim() == "" ? "" : " where " + strWhere), pageSize, pageIndex, filedOrder, out recordCount);
        }
    }
}
