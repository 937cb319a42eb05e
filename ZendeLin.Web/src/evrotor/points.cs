/*
 * Backs a page that shows articles through header, paging and footer controls. GetArticle turns a
 * raw id into an article model and never returns null.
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
    public class points : ZendeLin.Web.UI.BasePage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected header3 header3;
        protected PageControl PageControl;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {           
        }

        /// <summary>
        /// Any id that does not parse to a positive number, and any id for which GetModel returns
        /// null, gives an empty article. Its albums, attachments and fields are empty collections,
        /// and point, market_price and stock_quantity are set to "0". Callers can read these three
        /// fields without null checks.
        /// </summary>
        protected ZendeLin.Model.article GetArticle(object _id)
        {
            ZendeLin.Model.article model = null;

            int id = 0;
            // Concatenating with "" makes a null argument parse as 0 instead of throwing.
            int.TryParse(_id + "", out id);

            ZendeLin.BLL.article bll = new ZendeLin.BLL.article();
            if (id > 0)
            {
                model = bll.GetModel(id);
            }
            if (model == null)
            {
                model = new ZendeLin.Model.article();
                model.albums = new System.Collections.Generic.List<ZendeLin.Model.article_albums>();
                model.attach = new System.Collections.Generic.List<ZendeLin.Model.article_attach>();
                model.fields = new System.Collections.Generic.Dictionary<string, string>();
                model.fields["point"] = "0";
                model.fields["market_price"] = "0";
                model.fields["stock_quantity"] = "0";
            }
            return model;
        }
    }
}
