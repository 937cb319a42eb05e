/*
 * Reads rows from the Article_Lt table through the shared OleDb helper and returns them as a
 * DataSet with a fixed column list, optionally narrowed by a caller-supplied filter.
 */
using System;
using System.Data;
using ZendeLin.DBUtility;

namespace ZendeLin.Web.Data.AccessDAL
{
    /// <summary>
    /// Ltcms文章
    /// </summary>
    public class LtArticle
    {
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            System.Text.StringBuilder strSql = new System.Text.StringBuilder();
            strSql.Append("select ID,ClassID,Title,IntactTitle,ActLink,Intro,Content,Hits,rev,KeyWords,author,CopyFrom,UpdateTime,TemplateUrl,FileName,isAccept,delif,UserID,ArticleInput,Slide,ChargeType,InfoPurview,PicUrl,Ismake,arrGroupID,Digg,down,ReadPoint,OrderID,commentscount,PitchTime,ReadTimes,DividePercent,ATT,IStop,Channel ");
            strSql.Append(" FROM Article_Lt ");
            // The filter text goes into the SQL as given after "where". A blank or whitespace-only
            // value returns every row, and a null value throws on Trim.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }
    }
}
