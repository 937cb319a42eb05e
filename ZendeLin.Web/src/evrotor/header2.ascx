<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.header2" %>
<div class="header">
  <a href="index.aspx">首页</a> |
  <a href="product.aspx">课程</a> |
  <a href="points.aspx">积分商城</a> |
  <a href="Login.aspx">登录</a> |
  <a href="../houtai.aspx">机构注册</a>
</div>
