<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.member" %>
<%@ Register TagPrefix="uc" TagName="header" Src="header.ascx" %>
<%@ Register TagPrefix="uc" TagName="Shenfen" Src="Shenfen.ascx" %>
<%@ Register TagPrefix="uc" TagName="City" Src="city.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员资料</title></head>
<body>
<form id="form1" runat="server">
  <uc:header ID="header" runat="server" />
  <h1>会员资料</h1>
  <p>昵　　称：<asp:TextBox ID="nickName" runat="server" /></p>
  <p>身　　份：<uc:Shenfen ID="Shenfen" runat="server" /></p>
  <p>所在地区：<uc:City ID="City" runat="server" /></p>
  <p>详细地址：<asp:TextBox ID="address" runat="server" /></p>
  <p>手　　机：<asp:TextBox ID="mobile" runat="server" /></p>
  <p>电　　话：<asp:TextBox ID="phone1" runat="server" />-<asp:TextBox ID="phone2" runat="server" /></p>
  <p>邮　　箱：<asp:TextBox ID="email" runat="server" /></p>
  <p><asp:Button ID="btnSubmit" runat="server" Text="保存" OnClick="btnSubmit_Click" /></p>
  <uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
