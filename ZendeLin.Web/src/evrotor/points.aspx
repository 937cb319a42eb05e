<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.points" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="uc" TagName="header3" Src="header3.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="PageControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>积分商城</title></head>
<body>
<form id="form1" runat="server">
<uc:header3 ID="header3" runat="server" />
<h1>积分商城</h1>
<table>
  <tr><th>商品</th><th>兑换积分</th><th>市场价</th><th>库存</th></tr>
<% int count;
   DataTable dt = new ZendeLin.BLL.article().GetList(new ZendeLin.BLL.siteconfig().getDefaultChannelId(), 0, PageControl.PageSize, PageControl.PageIndex, "is_recyle=0 and cast(point as integer)>0", "sort_id asc,id desc", out count).Tables[0];
   PageControl.DataCount = count;
   foreach (DataRow dr in dt.Rows) {
     ZendeLin.Model.article goods = GetArticle(dr["id"]); %>
  <tr><td><%= goods.title %></td><td><%= goods.fields["point"] %></td><td><%= goods.fields["market_price"] %></td><td><%= goods.fields["stock_quantity"] %></td></tr>
<% } %>
</table>
<uc:PageControl ID="PageControl" runat="server" />
<uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
