<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.order" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="PageControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的订单</title></head>
<body>
<uc:header ID="header" runat="server" />
<h1>我的订单</h1>
<form method="get" action="order.aspx">
  订单状态：<select name="status"><option value="">全部</option>
  <% foreach (ZendeLin.Model.orders.order_status s in Enum.GetValues(typeof(ZendeLin.Model.orders.order_status))) { %><option value="<%= (int)s %>"<%= GetCheck("status", (int)s) %>><%= s %></option><% } %>
  </select> <input type="submit" value="查询" />
</form>
<form id="form1" runat="server">
<table>
  <tr><th>订单号</th><th>课程</th><th>价格</th><th>下单时间</th><th>状态</th></tr>
<% int count, status = ZendeLin.Common.DTRequest.GetQueryInt("status");
   DataTable dt = new ZendeLin.BLL.orders().GetList(PageControl.PageSize, PageControl.PageIndex, "user_id=" + userModel.id + (status > 0 ? " and status=" + status : ""), "id desc", out count).Tables[0];
   PageControl.DataCount = count;
   foreach (DataRow dr in dt.Rows) {
     ZendeLin.Model.article course = GetArticle(dr["id"]);
     int fen = 0;
     string state = GetOrderStatus(course.id, Convert.ToInt32(dr["id"]), ref fen); %>
  <tr><td><%= dr["order_no"] %></td><td><a href="content.aspx?id=<%= course.id %>"><%= course.title %></a></td><td><%= course.fields["sell_price"] %></td><td><%= string.Format("{0:yyyy-MM-dd HH:mm}", dr["add_time"]) %></td><td><%= state %><%= state == "已完成" ? " 评分：" + fen : "" %></td></tr>
<% } %>
</table>
<uc:PageControl ID="PageControl" runat="server" />
</form>
<uc:footer ID="footer" runat="server" />
</body>
</html>
