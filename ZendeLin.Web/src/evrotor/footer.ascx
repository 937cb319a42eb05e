<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.footer" %>
<div class="footer">版权所有</div>
