/*
 * Inserts one friendly-link row into dt_link through DbHelperSQLite, binding every column as a
 * named parameter filled from the model.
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
	/// 数据访问类:Link
	/// </summary>
	public class Link
	{
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ZendeLin.Web.Data.Models.Link model)
        {
			
			try{
				// The statement lists fifteen columns and their matching @ placeholders in the
				// same order.
				StringBuilder strSql=new StringBuilder();
				strSql.Append("insert into dt_link(");
				strSql.Append("title,user_name,user_tel,email,site_url,img_url,is_image,sort_id,is_red,is_lock,target,add_time,typeid,channel_id,en_title)");
                strSql.Append(" values (");
                strSql.Append("@title,@user_name,@user_tel,@email,@site_url,@img_url,@is_image,@sort_id,@is_red,@is_lock,@target,@add_time,@typeid,@channel_id,@en_title)");
				// This array and the value assignments below are matched by index, e.g.
				// parameters[8] is @is_red. Reordering one without the other binds values to the
				// wrong columns.
				SQLiteParameter[] parameters = {
					new SQLiteParameter("@title", DbType.String,255),
					new SQLiteParameter("@user_name", DbType.String,50),
					new SQLiteParameter("@user_tel", DbType.String,20),
					new SQLiteParameter("@email", DbType.String,50),
					new SQLiteParameter("@site_url", DbType.String,255),
					new SQLiteParameter("@img_url", DbType.String,255),
					new SQLiteParameter("@is_image", DbType.Int32,4),
					new SQLiteParameter("@sort_id", DbType.Int32,4),
					new SQLiteParameter("@is_red", DbType.Byte,1),
					new SQLiteParameter("@is_lock", DbType.Byte,1),
					new SQLiteParameter("@target", DbType.String,50),
					new SQLiteParameter("@add_time", DbType.Date),
					new SQLiteParameter("@typeid", DbType.Int32,4),
					new SQLiteParameter("@channel_id", DbType.Int32,4),
					new SQLiteParameter("@en_title", DbType.String,255)};
				parameters[0].Value = model.title;
				parameters[1].Value = model.user_name;
				parameters[2].Value = model.user_tel;
				parameters[3].Value = model.email;
				parameters[4].Value = model.site_url;
				parameters[5].Value = model.img_url;
				parameters[6].Value = model.is_image;
				parameters[7].Value = model.sort_id;
				parameters[8].Value = model.is_red;
				parameters[9].Value = model.is_lock;
				parameters[10].Value = model.target;
				parameters[11].Value = model.add_time;
				parameters[12].Value = model.typeid;
				parameters[13].Value = model.channel_id;
				parameters[14].Value = model.en_title;

				// Returns whatever ExecuteSql reports for the insert; this method hands back no
				// new row id.
				return DbHelperSQLite.ExecuteSql(strSql.ToString(),parameters);
			}catch(Exception ex){
				// Any failure, from a null model to a database error, is logged and reported as 0
				// instead of thrown, so callers must check the result.
				ZendeLin.Common.Log.Error(ex.ToString());
				return 0;
			}
		}
	}
}
