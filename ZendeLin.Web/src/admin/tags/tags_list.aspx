<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_list" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>标签管理</title></head>
<body>
<form id="form1" runat="server">
  <h1>标签管理</h1>
  <p>站点：<asp:DropDownList ID="ddlChannel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChannel_SelectedIndexChanged" />
    类别：<asp:DropDownList ID="ddlTagType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTagType_SelectedIndexChanged" />
    <asp:DropDownList ID="ddlAdd" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAdd_SelectedIndexChanged" />
    <asp:LinkButton ID="btnDel" runat="server" OnClick="btnDel_Click">删除</asp:LinkButton></p>
  <table border="1">
    <asp:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound">
      <HeaderTemplate><tr><th>选择</th><th>标签名称</th><th>别名</th><th>类别</th><th>添加时间</th><th>操作</th></tr></HeaderTemplate>
      <ItemTemplate>
        <tr>
          <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hideID" runat="server" Value='<%#Eval("id")%>' /></td>
          <td><a id="aAdminUrl" runat="server"><%#Eval("name")%></a></td>
          <td><%#Eval("nick")%></td>
          <td><asp:Label ID="lblType" runat="server" Text='<%#Eval("type")%>' /></td>
          <td><%#Eval("addtime")%></td>
          <td><a id="aManager" runat="server"><%#Eval("type")%></a></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</form>
</body>
</html>
