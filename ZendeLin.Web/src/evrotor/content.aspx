<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.content" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="System.Linq" %>
<%@ Register TagPrefix="uc" TagName="header1" Src="header1.ascx" %>
<%@ Register TagPrefix="uc" TagName="Shenfen" Src="Shenfen.ascx" %>
<%@ Register TagPrefix="uc" TagName="City" Src="city.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="PageControl.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>课程详情</title></head>
<body>
<form id="form1" runat="server">
<uc:header1 ID="header1" runat="server" />
<div class="search">我是：<uc:Shenfen ID="Shenfen" runat="server" /></div>
<uc:City ID="City" runat="server" Visible="false" />
<% ZendeLin.Model.article m = (ZendeLin.Model.article)ViewState["Model"];
   Func<string, string> f = k => m.fields.ContainsKey(k) ? m.fields[k] : ""; %>
<h1><%= m.title %></h1>
<p>课程编号：<%= f("goods_no") %></p>
<p>价格：<%= f("sell_price") %>　优惠价：<%= f("salePrice") %></p>
<p>地区：<%= GetCityStr(ZendeLin.Common.Utils.StrToInt(f("city"), 0)) %></p>
<p>时间：<%= f("start_date") %> 至 <%= f("end_date") %>，共<%= GetDays(f("start_date"), f("end_date")) %>天</p>
<p>主办方：<%= f("sponsor") %>　作者：<%= f("author") %>　来源：<%= f("source") %></p>
<p>培训对象：<%= f("training") %></p>
<p>课程介绍：<%= f("curriculumremark") %></p>
<p>课程安排：<%= f("curriculumanpai") %></p>
<p>联系方式：<%= f("contactinfo") %></p>
<p>备注：<%= f("remark") %></p>
<p>机构：<%= f("mechanismname") %>　<%= f("mechanismremark") %></p>
<p>平均评分：<%= GetFF() %></p>
<h2>课程评价</h2>
<% DataTable comments = new ZendeLin.BLL.article_comment().GetList(0, "article_id=" + m.id, "id desc").Tables[0];
   PageControl.DataCount = comments.Rows.Count;
   foreach (DataRow r in comments.Rows.Cast<DataRow>().Skip((PageControl.PageIndex - 1) * PageControl.PageSize).Take(PageControl.PageSize)) { %>
  <p><%= r["user_name"] %>：<%= r["fen"] %>分 <%= r["content"] %></p>
<% } %>
<uc:PageControl ID="PageControl" runat="server" />
<uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
