<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.manager.manager_cache" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>缓存管理</title></head>
<body>
<form id="form1" runat="server">
  <h1>缓存管理</h1>
  <p>
    <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelete_Click">删除选中</asp:LinkButton>
    <asp:LinkButton ID="btnClear" runat="server" OnClick="btnClear_Click">清除全部</asp:LinkButton>
  </p>
  <table border="1">
    <tr><th>选择</th><th>缓存名称</th><th>缓存值</th></tr>
    <asp:Repeater ID="rptList" runat="server">
      <ItemTemplate>
        <tr>
          <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidKey" runat="server" Value='<%#Eval("Key")%>' /></td>
          <td><%#Server.HtmlEncode(Eval("Key").ToString())%></td>
          <td><%#Server.HtmlEncode(Eval("Value").ToString())%></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</form>
</body>
</html>
