<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.PageControl" %>
<asp:TextBox ID="txtPageSize" runat="server" Visible="false" />
<asp:TextBox ID="txtPageIndex" runat="server" Visible="false" />
<asp:TextBox ID="txtDataCount" runat="server" Visible="false" />
<div class="page">共<%= DataCount %>条
<% if (DataCount > 0) foreach (PageInfo p in new Paging { NowPage = PageIndex, PageSize = PageSize, Totalcount = DataCount, PageNumber = 10 }.GetPaging()) { %>
  <% if (p.PageType == PageType.省略号) { %>… <% } else if (p.PageType == PageType.当前页) { %><span><%= p.PageIndex %></span> <% } else { %><a href="<%= GetPageUrl(p.PageIndex) %>"><%= p.PageType == PageType.默认 ? p.PageIndex.ToString() : p.PageType.ToString() %></a> <% } %>
<% } %></div>
