<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.header" %>
<div class="header">
  <a runat="server" href="index.aspx">首页</a> |
  <a runat="server" href="product.aspx">课程</a> |
  <a runat="server" href="points.aspx">积分商城</a> |
  <a runat="server" href="member.aspx">会员资料</a> |
  <a runat="server" href="order.aspx">我的订单</a> |
  <a runat="server" href="loginaout.aspx">退出</a>
</div>
