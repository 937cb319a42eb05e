/*
 * Order list page for the signed-in user, whose helpers the markup calls per row. GetCheck marks a
 * drop-down option selected when it matches a query-string value. GetOrderStatus maps an order's
 * status to a display label and reports the user's comment score for finished orders. GetArticle
 * returns the first goods article of an order, or an empty article.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace ZendeLin.Web.evrotor
{
    public class order : ZendeLin.Web.UI.UserPage
    {
        protected HtmlForm form1;
        protected header header;
        protected PageControl PageControl;
        protected footer footer;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected string GetCheck(string name, object value)
        {
            // The comparison is trimmed and case-insensitive, and a missing parameter counts as
            // empty; a query value Done selects the option whose value is done.
            if ((Request.QueryString[name] ?? "").ToLower().Trim().Equals(value.ToString().Trim().ToLower()))
            {
                return " selected=\"selected\"";
            }
            return "";
        }
        /// <summary>
        /// fen is written only when a comment exists for a completed order; otherwise the caller's
        /// value stays as it was.
        /// </summary>
        protected string GetOrderStatus(int articleId, int orderid, ref int fen)
        {
            string ret = string.Empty;
            ZendeLin.BLL.orders ordersBll = new BLL.orders();
            ZendeLin.Model.orders ordersModel = ordersBll.GetModel(orderid);
            switch (ordersModel.status)
            {
                // Both the 等待确认 and 已确认 states show "待审核", whatever the payment or express status.
                case (int)Model.orders.order_status.等待确认:
                    if (ordersModel.payment_status > 0)
                    {
                        ret = "待审核";
                    }
                    else
                    {
                        ret = "待审核";
                    }
                    break;
                case (int)Model.orders.order_status.已确认:
                    if (ordersModel.express_status > 1)
                    {
                        ret = "待审核";
                    }
                    else
                    {
                        ret = "待审核";
                    }
                    break;
                case (int)Model.orders.order_status.已完成:

                    ZendeLin.BLL.article_comment cbll = new BLL.article_comment();
                    // Looks up this user's comment on this article for this order, newest id
                    // first; single quotes in the user name are doubled so the name stays inside
                    // the SQL string literal.
                    DataTable dt = cbll.GetList(1, "user_name='" + (userModel.user_name ?? "").Replace("'", "''") + "' and article_id=" + articleId + " and orderid=" + orderid, "id desc").Tables[0];
                    if (dt.Rows.Count>0)
                    {
                        // A found comment means the order has been reviewed: its score goes to fen
                        // and the label is "已完成"; otherwise "待评价" invites a review.
                        fen = Convert.ToInt32(dt.Rows[0]["fen"]);
                        ret = "已完成";
                    }
                    else
                    {
                        ret = "待评价";//订单完成
                    }
                    break;
                // Invalid, cancelled and unknown statuses show an empty label.
                case (int)Model.orders.order_status.无效:
                    ret = "";//无效
                    break;
                case (int)Model.orders.order_status.取消:
                    ret = "";//取消
                    break;

                default:
                    break;
            }

            return ret;
        }
        protected Model.article GetArticle(object orderid)
        {
            Model.article ret = null;
            int oid = 0;
            // Concatenating with an empty string turns null or any object into text before
            // parsing; unparsable values stay 0 and skip the lookup.
            int.TryParse(orderid + "", out oid);
            if (oid>0)
            {
                ZendeLin.Web.UI.article bll = new UI.article();
                var list = bll.get_order_goods_list(oid);
                if (list.Count>0)
                {
                    ret = list[0];
                }
            }
            if (ret==null)
            {
                // With no order or no goods, an empty article is returned with empty collections
                // and the listed field keys set to empty strings, so the markup can read them
                // without null or missing-key errors.
                ret = new Model.article();
                ret.albums = new System.Collections.Generic.List<ZendeLin.Model.article_albums>();
                ret.attach = new System.Collections.Generic.List<ZendeLin.Model.article_attach>();
                ret.fields = new System.Collections.Generic.Dictionary<string, string>();
                ret.fields["author"] = "";
                ret.fields["source"] = "";
                ret.fields["goods_no"] = "";
                ret.fields["sell_price"] = "";
                ret.fields["sponsor"] = "";
                ret.fields["curriculumremark"] = "";
                ret.fields["curriculumanpai"] = "";
                ret.fields["training"] = "";
                ret.fields["salePrice"] = "";
                ret.fields["contactinfo"] = "";
                ret.fields["remark"] = "";
                ret.fields["mechanismname"] = "";
                ret.fields["mechanismremark"] = "";
            }
            return ret;
        }
    }
}
