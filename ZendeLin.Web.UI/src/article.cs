/*
 * Loads the article models of an order's goods for front-end pages.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZendeLin.Web.UI
{
    /// <summary>
    /// 前台页面取文章数据
    /// </summary>
    public class article
    {
        /// <summary>
        /// 订单的商品(课程)
        /// </summary>
        public List<ZendeLin.Model.article> get_order_goods_list(int order_id)
        {
            List<ZendeLin.Model.article> list = new List<ZendeLin.Model.article>();
            ZendeLin.BLL.article bll = new ZendeLin.BLL.article();
            // Filters articles by the order's goods rows and sorts each by the lowest goods row id
            // it has in that order. Each article therefore appears once, placed by when it was
            // first added.
            foreach (DataRow dr in bll.GetList(0, "id in (select article_id from dt_order_goods where order_id=" + order_id + ")", "(select min(g.id) from dt_order_goods g where g.article_id=t.id and g.order_id=" + order_id + ")").Tables[0].Rows)
            {
                list.Add(bll.GetModel(Convert.ToInt32(dr["id"])));
            }
            return list;
        }
    }
}
