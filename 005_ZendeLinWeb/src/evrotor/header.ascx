<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.header" %>
<div class="header">
  <a href="index.aspx">首页</a> |
  <a href="product.aspx">课程</a> |
  <a href="points.aspx">积分商城</a> |
  <a href="member.aspx">会员资料</a> |
  <a href="order.aspx">我的订单</a> |
  <a href="loginaout.aspx">退出</a>
</div>
