<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.dialog.dialog_template_type" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择模板</title></head>
<body>
<form id="form1" runat="server">
  <ul>
    <asp:Repeater ID="rptList" runat="server">
      <ItemTemplate>
        <li class="<%#isCurTemplet(Eval("name").ToString())%>"><%#Eval("name")%>（<%#Eval("templet")%>）</li>
      </ItemTemplate>
    </asp:Repeater>
  </ul>
</form>
</body>
</html>
