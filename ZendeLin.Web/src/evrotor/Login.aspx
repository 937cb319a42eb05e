<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.Login" %>
<%@ Register TagPrefix="uc" TagName="header2" Src="header2.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<form id="form1" runat="server">
  <uc:header2 ID="header2" runat="server" />
  <h1>会员登录</h1>
  <p>用户名：<asp:TextBox ID="txtUserName" runat="server" /></p>
  <p>密　码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
  <p><asp:Button ID="btnSubmit" runat="server" Text="登录" OnClick="btnSubmit_Click" />
     <asp:Label ID="lblTip" runat="server" /></p>
</form>
</body>
</html>
