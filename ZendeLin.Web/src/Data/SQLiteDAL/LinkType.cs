/*
 * Inserts link-type rows into the SQLite table dt_linkType and picks each new id itself. Add calls
 * GetMaxId to find the highest id in use, then writes that value plus one together with the
 * model's other fields through DbHelperSQLite.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SQLite;
using ZendeLin.DBUtility;
using ZendeLin.Web.Data.Models;
namespace ZendeLin.Web.Data.SQLiteDAL
{
	/// <summary>
	/// 数据访问类:LinkType
	/// </summary>
	public class LinkType
	{
        /// <summary>
        /// 取当前最大id
        /// </summary>
        public int GetMaxId()
		{
			// Sorting descending and taking a single row yields the current highest id; an empty
			// table yields no row at all.
			string strSql = "select id from dt_linkType order by id desc limit 1 offset 0";
			object obj = DbHelperSQLite.GetSingle(strSql);
			if (obj == null)
			{
				// A missing row means the table is empty, so the next id that Add writes is 1.
				return 0;
			}
			else
			{
				return int.Parse(obj.ToString());
			}
		}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Web.Data.Models.LinkType model)
        {
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into dt_linkType(");
			strSql.Append("id,typeName,channel_id,typeid,en_title)");
            strSql.Append(" values (");
            strSql.Append("@id,@typeName,@channel_id,@typeid,@en_title)");
			SQLiteParameter[] parameters = {
					new SQLiteParameter("@id", DbType.Int32,4),
					new SQLiteParameter("@typeName", DbType.String,255),
					new SQLiteParameter("@channel_id", DbType.Int32,4),
					new SQLiteParameter("@typeid", DbType.Int32,4),
					new SQLiteParameter("@en_title", DbType.String,255)};
			// Example: if the highest stored id is 7, the new row gets 8.
			parameters[0].Value = GetMaxId()+1;
			parameters[1].Value = model.typeName;
			parameters[2].Value = model.channel_id;
			parameters[3].Value = model.typeid;
			parameters[4].Value = model.en_title;

			// The method returns whatever DbHelperSQLite.ExecuteSql reports for the insert.
			return DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
		}
	}
}
