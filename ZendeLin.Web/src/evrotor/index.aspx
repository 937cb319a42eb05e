<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.index" %>
<%@ Register TagPrefix="uc" TagName="header2" Src="header2.ascx" %>
<%@ Register TagPrefix="uc" TagName="Shenfen" Src="Shenfen.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="footer.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>首页</title></head>
<body>
<form id="form1" runat="server">
  <uc:header2 ID="header2" runat="server" />
  <div class="search">
    我是：<uc:Shenfen ID="Shenfen" runat="server" />
    <a href="product.aspx">找课程</a>
  </div>
  <uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
