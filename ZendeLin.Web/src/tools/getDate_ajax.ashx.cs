/*
 * Returns an HTML calendar table for the current month as plain text, rebuilt on every request.
 * ProcessRequest writes out whatever CreateDateHtml builds. CreateDateHtml writes a year-and-month
 * caption and a Sunday-first header row. It then fills the grid with leading blank cells, one cell
 * per day with today's cell given id 'today', and trailing blank cells. The handler holds no
 * state.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace ZendeLin.Web.tools
{
    public class getDate_ajax : IHttpHandler
    {

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string html = CreateDateHtml();
            context.Response.Write(html);
        }


         protected string CreateDateHtml()
         {
             StringBuilder strbHtml = new StringBuilder();
             strbHtml.Append("<table id='wp-calendar'>");
             strbHtml.Append("<caption>" + DateTime.Now.Year + "年"+DateTime.Now.Month+"月</caption>");
             strbHtml.Append("<thead><tr>");
             strbHtml.Append("<th scope='col' title='星期日'>日</th>");
             strbHtml.Append("<th scope='col' title='星期一'>一</th>");
             strbHtml.Append("<th scope='col' title='星期二'>二</th>");
             strbHtml.Append("<th scope='col' title='星期三'>三</th>");
             strbHtml.Append("<th scope='col' title='星期四'>四</th>");
             strbHtml.Append("<th scope='col' title='星期五'>五</th>");
             strbHtml.Append("<th scope='col' title='星期六'>六</th>");
             strbHtml.Append("</tr></thead>");
             strbHtml.Append("<tbody>");

             DateTime date = DateTime.Now;
             // DayOfWeek counts Sunday as 0, so its value is the number of blank cells before day
             // 1; a month starting on Wednesday gets 3.
             DateTime monthBegin = new DateTime(date.Year, date.Month, 1);
             //本月第一天是周几，根据这个值，来添加&nbsp;
             int monthBeginWeekDay = (int)monthBegin.DayOfWeek;
             //获取一个月的天数
             int monthDays = monthBegin.AddMonths(1).AddDays(-1).Day;
             strbHtml.Append("<tr>");//一行开始
             //构建第一行的&nbsp;
             if (monthBeginWeekDay > 0)
             {
                 for (int ii = 0; ii < monthBeginWeekDay; ii++)
                 {
                     strbHtml.Append("<td>&nbsp;</td>");
                 }
             }
             //生成这个月的所有天数
             for (int i = 1; i <= monthDays; i++)
             {
                 // Days are zero-padded to two digits plus two spaces, so day 5 renders as "05  ".
                 string timestr = string.Format("{0:00}", i) + "  ";
                 if (i == DateTime.Now.Day)
                 {
                     strbHtml.Append(string.Format("<td id='today'>{0}</td>", timestr));
                 }
                 else
                 {
                     strbHtml.Append(string.Format("<td>{0}</td>", timestr));
                 }
                 //如果是7的倍数，则换行
                 if ((i + monthBeginWeekDay) % 7 == 0)
                 {
                     // A row closes after each Saturday cell; with offset 3, day 4 gives (4+3)%7
                     // == 0.
                     strbHtml.Append("</tr><tr>");//换行
                 }
             }
             //最后一行补齐
             int lastInterval = (5 * 7) - monthBeginWeekDay - monthDays;
             int lastInterval2 = (6 * 7) - monthBeginWeekDay - monthDays;
             // Trailing blanks pad the grid to 35 cells when the month fits in five rows,
             // otherwise to 42; offset 3 with 31 days adds 35-34 = 1 blank, while offset 5 with 31
             // days gives -1 here and so adds 42-36 = 6.
             if (lastInterval > 0)
             {
                 for (int ii = 0; ii < lastInterval; ii++)
                 {
                     strbHtml.Append("<td>&nbsp;</td>");
                 }
             }
             else
             {
                 for (int ii = 0; ii < lastInterval2; ii++)
                 {
                     strbHtml.Append("<td>&nbsp;</td>");
                 }
             }

             strbHtml.Append("</tr>");
             strbHtml.Append("</tbody></table>");

             return strbHtml.ToString();
         }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler instance for each request.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
