<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.weike.category_list" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>课程类型</title></head>
<body>
<form id="form1" runat="server">
  <h1><%=channel_name %> 课程类型</h1>
  <p>站点：<asp:DropDownList ID="ddlChannel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChannel_SelectedIndexChanged" />
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click">保存排序</asp:LinkButton>
    <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelete_Click">删除</asp:LinkButton></p>
  <table border="1">
    <tr><th>选择</th><th>类别名称</th><th>模板类型</th><th>状态</th><th>排序</th></tr>
    <asp:Repeater ID="rptList" runat="server" OnItemDataBound="rptList_ItemDataBound">
      <ItemTemplate>
        <tr>
          <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%#Eval("id")%>' /><asp:HiddenField ID="hidLayer" runat="server" Value='<%#Eval("class_layer")%>' /></td>
          <td><asp:Literal ID="LitFirst" runat="server" /><%#Eval("title")%></td>
          <td><%#getTempateType(Eval("template_type").ToString())%></td>
          <td><%#getCategoryState(Eval("is_show").ToString())%></td>
          <td><asp:TextBox ID="txtSortId" runat="server" Text='<%#Eval("sort_id")%>' /></td>
        </tr>
      </ItemTemplate>
    </asp:Repeater>
  </table>
</form>
</body>
</html>
