<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.header1" %>
<div class="header">
  <a href="index.aspx">首页</a> |
  <a href="product.aspx">找课程</a> |
  <a href="member.aspx">会员中心</a>
</div>
