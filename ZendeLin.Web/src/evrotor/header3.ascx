<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.header3" %>
<div class="header">
  <a href="index.aspx">首页</a> |
  <a href="points.aspx">积分商城</a> |
  <a href="member.aspx">会员中心</a>
</div>
