/*
 * Helper methods for a product listing page. They mark the selected filter link, turn a city code
 * into display text through the City control, look up an article's sell price and count the days
 * in a date range.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class product : ZendeLin.Web.UI.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected City City;
        protected header1 header1;
        protected Shenfen Shenfen;
        protected PageControl PageControl;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the class attribute when the query parameter equals the value, ignoring case and
        /// surrounding spaces; a missing parameter compares as "".
        /// </summary>
        protected string GetCheck(string name, object value)
        {
            if ((this.Request.QueryString[name] ?? "").ToLower().Trim().Equals(value.ToString().Trim().ToLower()))
            {
                return " class=\"check\"";
            }
            return "";
        }

        public string GetCityStr(int city)
        {
            // SelectText is read after SelectValue is set, so it reflects this city. Hyphens and
            // the second literal are then removed.
            this.City.SelectValue = city;
            return this.City.SelectText.Replace("-", "").Replace("请选择","");
        }

        public string GetPrice(string id)
        {
            // A non-numeric id, a model that cannot be found or a missing sell_price key each
            // throws; all of them end up returning "".
            try
            {
                ZendeLin.BLL.article articleBll = new ZendeLin.BLL.article();
                var item = articleBll.GetModel(Convert.ToInt32(id));
                return item.fields["sell_price"];
            }
            catch
            {
                
            }
            return "";
        }

        public double GetDays(string d1,string d2)
        {
            DateTime sdt;
            // Unparsable dates stay DateTime.MinValue, so a bad end date gives a negative span.
            DateTime.TryParse(d1, out sdt);
            
            DateTime stop;
            DateTime.TryParse(d2, out stop);

            var ts=stop-sdt;

            // A positive span counts both ends and keeps any fraction: start at day 1 and stop at
            // day 3 gives 2 + 1 = 3, and 1.5 days gives 2.5. A zero or negative span gives 1.
            if(ts.TotalDays>0)
                return ts.TotalDays + 1; 

            return 1;
        }
    }
}
