/*
 * Code-behind of a detail page. On first load it reads the "Id" query value and loads the matching
 * article, or an empty one with empty collections and blank fields if none exists, and keeps it in
 * ViewState for later requests. The public helpers serve the markup: a region name through the
 * City control, the average comment score, and an inclusive day count between two date strings.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class content : UI.BasePage
    {
        protected HtmlForm form1;
        protected header1 header1;
        protected City City;
        protected Shenfen Shenfen;
        protected PageControl PageControl;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int articleId = 0;
                // A missing or non-numeric Id leaves articleId at 0.
                int.TryParse(Request.QueryString["Id"], out articleId);
                ZendeLin.BLL.article bll = new ZendeLin.BLL.article();
                ZendeLin.Model.article model = bll.GetModel(articleId);
                if (model == null)
                {
                    // Gives the page an empty article whose fields dictionary already holds these
                    // keys with empty values, so lookups of them do not fail with a missing key.
                    model = new Model.article();
                    model.albums = new System.Collections.Generic.List<ZendeLin.Model.article_albums>();
                    model.attach = new System.Collections.Generic.List<ZendeLin.Model.article_attach>();
                    model.fields = new System.Collections.Generic.Dictionary<string, string>();
                    model.fields["author"] = "";
                    model.fields["source"] = "";
                    model.fields["goods_no"] = "";
                    model.fields["sell_price"] = "";
                    model.fields["sponsor"] = "";
                    model.fields["curriculumremark"] = "";
                    model.fields["curriculumanpai"] = "";
                    model.fields["training"] = "";
                    model.fields["salePrice"] = "";
                    model.fields["contactinfo"] = "";
                    model.fields["remark"] = "";
                    model.fields["mechanismname"] = "";
                    model.fields["mechanismremark"] = "";
                }
                ViewState["Model"] = model;
            }
        }

        public string GetCityStr(int city)
        {
            // Setting SelectValue rebinds the City control's lists, so the control on the page
            // shows the region last passed here.
            this.City.SelectValue = city;
            return this.City.SelectText.Replace("-", "").Replace("请选择","");
        }

        public string GetFF()
        {
            int articleId = 0;
            int.TryParse(Request.QueryString["id"], out articleId);
            // Averages the fen column of the article's comments, rounded to two decimals; with no
            // comments AVG is NULL, and the cell's ToString gives an empty string.
            string sql = "select CONVERT(decimal(18,2),AVG(CONVERT(decimal(18,2),fen))) from dt_article_comment where article_id=" + articleId;
            return ZendeLin.DBUtility.DbHelperSQL.Query(sql).Tables[0].Rows[0][0].ToString();
        }

        public double GetDays(string d1,string d2)
        {
            DateTime t1;
            DateTime.TryParse(d1, out t1);
            DateTime t2;
            DateTime.TryParse(d2, out t2);
            TimeSpan ts = t2 - t1;
            // Both ends are counted: dates three days apart give 4, and fractions carry over, so
            // 1.5 days gives 2.5. Equal or reversed dates give 1, and an unparsable date becomes
            // DateTime.MinValue.
            if (ts.TotalDays > 0)
            {
                return ts.TotalDays + 1;
            }
            return 1d;
        }
    }
}
