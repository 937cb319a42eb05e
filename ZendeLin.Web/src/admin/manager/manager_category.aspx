<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.manager.manager_category" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>栏目权限</title></head>
<body>
<form id="form1" runat="server">
  <h1>栏目权限</h1>
  <p>站点：<asp:DropDownList ID="ddlChannel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChannel_SelectedIndexChanged" />
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click">保存</asp:LinkButton></p>
  <table border="1">
    <asp:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound">
      <HeaderTemplate>
        <tr><th><asp:CheckBox ID="chkRootId" runat="server" /></th><th>根栏目</th></tr>
      </HeaderTemplate>
      <ItemTemplate>
        <tr>
          <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%#Eval("id")%>' /></td>
          <td><%#new string('　', Convert.ToInt32(Eval("class_layer")) - 1) + (Convert.ToInt32(Eval("class_layer")) > 1 ? "├ " : "") + Eval("title")%></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
  <p><asp:Button ID="btnSubmit" runat="server" Text="保存设置" OnClick="btnSubmit_Click" /></p>
</form>
</body>
</html>
