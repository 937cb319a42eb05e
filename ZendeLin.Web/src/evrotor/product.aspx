<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.product" %>
<%@ Import Namespace="System.Data" %>
<%@ Register TagPrefix="uc" TagName="header1" Src="header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="Shenfen" Src="Shenfen.ascx" %>
<%@ Register TagPrefix="uc" TagName="City" Src="city.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="PageControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>找课程</title></head>
<body>
<form id="form1" runat="server">
<uc:header1 ID="header1" runat="server" />
<div class="search">我是：<uc:Shenfen ID="Shenfen" runat="server" /></div>
<uc:City ID="City" runat="server" Visible="false" />
<p>课程分类：<a href="product.aspx"<%= GetCheck("category_id", "") %>>全部</a>
<% int channel = new ZendeLin.BLL.siteconfig().getDefaultChannelId();
   foreach (DataRow c in new ZendeLin.BLL.article_category().GetList(0, channel, 1).Rows) { %>
  <a href="product.aspx?category_id=<%= c["id"] %>"<%= GetCheck("category_id", c["id"]) %>><%= c["title"] %></a>
<% } %></p>
<table>
  <tr><th>课程</th><th>价格</th><th>地区</th><th>天数</th></tr>
<% int count;
   DataTable dt = new ZendeLin.BLL.article().GetList(channel, ZendeLin.Common.DTRequest.GetQueryInt("category_id"), PageControl.PageSize, PageControl.PageIndex, "is_weike=1 and is_recyle=0", "sort_id asc,id desc", out count).Tables[0];
   PageControl.DataCount = count;
   foreach (DataRow dr in dt.Rows) {
     int city = ZendeLin.Common.Utils.StrToInt(dr["city"].ToString(), 0); %>
  <tr><td><a href="content.aspx?id=<%= dr["id"] %>"><%= dr["title"] %></a></td><td><%= GetPrice(dr["id"].ToString()) %></td><td><%= city > 0 ? GetCityStr(city) : "" %></td><td><%= GetDays(dr["start_date"].ToString(), dr["end_date"].ToString()) %>天</td></tr>
<% } %>
</table>
<uc:PageControl ID="PageControl" runat="server" />
<uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
