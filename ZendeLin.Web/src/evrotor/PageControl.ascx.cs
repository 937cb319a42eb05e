/*
 * Keeps paging state (page size, current page, total row count) in three text boxes, filled from
 * the query string on the first request. The properties parse those boxes and fall back to
 * defaults. GetPageUrl rebuilds the current URL for another page and carries the other query
 * parameters along. Setting DataCount to a value that differs from the one in the query string
 * redirects to a URL carrying the new count.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

//集合项类型枚举
public enum PageType
{
    默认,
    首页,
    上一页,
    下一页,
    省略号,
    末页,
    当前页
}

namespace ZendeLin.Web.evrotor
{
    public class PageControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// These boxes hold the only paging state; every property reads from and writes to their
        /// Text.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtPageSize;
        protected System.Web.UI.WebControls.TextBox txtPageIndex;
        protected System.Web.UI.WebControls.TextBox txtDataCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip Bind, so the boxes keep their posted values instead of being reset
            // from the URL.
            if (!this.Page.IsPostBack)
            {
                Bind();
            }
        }

        private void Bind()
        {
            // An absent or empty parameter leaves the box untouched, so an earlier assigned value
            // survives.
            if (!string.IsNullOrEmpty(Request.QueryString["PageSize"]))
            {
                txtPageSize.Text = Request.QueryString["PageSize"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["PageIndex"]))
            {
                txtPageIndex.Text = Request.QueryString["PageIndex"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["DataCount"]))
            {
                txtDataCount.Text = Request.QueryString["DataCount"];
            }
        }

        /// <summary>
        /// Example: for a page at list.aspx?cat=3&amp;PageIndex=2&amp;sorttype=1 with PageSize 10
        /// and DataCount 55, GetPageUrl(3) gives the absolute list.aspx address plus
        /// ?cat=3&amp;PageSize=10&amp;PageIndex=3&amp;DataCount=55.
        /// </summary>
        public string GetPageUrl(int pageIndex, string clearName = "")
        {
            System.Collections.Specialized.NameValueCollection querystring = Request.QueryString;
            string ls = "";
            querystring.AllKeys.ToList<string>().ForEach(t =>
            {
                // A query item without a name has a null key; it is dropped.
                if (t == null)
                {
                    return;
                }
                // The paging keys are dropped here and appended fresh below, so they never appear
                // twice.
                if (t.Trim().ToLower().Equals("pagesize"))
                {
                    return;
                }
                if (t.Trim().ToLower().Equals("pageindex"))
                {
                    return;
                }
                if (t.Trim().ToLower().Equals("datacount"))
                {
                    return;
                }
                // With the default empty clearName, no real key matches, so nothing extra is
                // removed.
                if (clearName.ToLower().Trim().Equals(t.Trim().ToLower()))
                {
                    return;
                }
                if (t.ToLower().Trim().Equals("sorttype"))
                {
                    return;
                }

                // The first kept pair opens the query with "?" and later pairs are joined with
                // "&".
                if (ls == "")
                {
                    ls = "?";
                }
                else
                {
                    ls += "&";
                }
                ls = ls + HttpUtility.UrlEncode(t) + "=" + HttpUtility.UrlEncode(querystring[t]);
            });


            // If no pair was kept, PageSize has to start the query instead.
            if (ls == "")
            {
                ls = ls + "?PageSize=" + this.PageSize;
            }
            else
            {
                ls = ls + "&PageSize=" + this.PageSize;
            }

            ls = ls + "&PageIndex=" + pageIndex;

            ls = ls + "&DataCount=" + this.DataCount;


            // GetLeftPart(UriPartial.Path) keeps the scheme, host and path and drops the old
            // query.
            return this.Request.Url.GetLeftPart(UriPartial.Path) + ls;
        }

        public int PageSize
        {
            get
            {
                int pageSize = 0;
                int.TryParse(txtPageSize.Text, out pageSize);
                // An empty or unparsable box, or a stored 0, gives 10; negative numbers pass
                // through.
                return pageSize == 0 ? 10 : pageSize;
            }
            set
            {
                this.txtPageSize.Text = value.ToString();
                this.Bind();
            }
        }
        //当前页数
        public int PageIndex
        {
            get
            {
                int pageIndex = 0;
                int.TryParse(txtPageIndex.Text, out pageIndex);
                // Page numbers start at 1, so 0 or unparsable text becomes 1.
                return pageIndex == 0 ? 1 : pageIndex;
            }
            set
            {
                this.txtPageIndex.Text = value.ToString();
                this.Bind();
            }
        }
        //载入数据总数
        public int DataCount
        {
            get
            {
                int dataCount = 0;
                int.TryParse(txtDataCount.Text, out dataCount);
                return dataCount;
            }
            set
            {
                // The box is written first so that GetPageUrl, which reads this.DataCount, puts
                // the new count in the redirect URL.
                txtDataCount.Text = value.ToString();
                if (!string.IsNullOrEmpty(Request.QueryString["DataCount"]))
                {
                    if (Request.QueryString["DataCount"] != value.ToString())
                    {
                        var url = GetPageUrl(this.PageIndex, "DataCount");
                        // Response.Redirect ends the current response, so the Bind call below runs
                        // only when no redirect happens.
                        Response.Redirect(url);
                    }
                }
                // Bind copies any query-string values back over the boxes, so a value in the URL
                // wins over the one just assigned.
                this.Bind();
            }
        }
    }
}
