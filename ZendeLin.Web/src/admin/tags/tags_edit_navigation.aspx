<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_navigation" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>导航菜单标签</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Label ID="tagAction" runat="server" Text="新增" />导航菜单标签</h1>
  <asp:RadioButtonList ID="tagSite" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /><asp:RadioButtonList ID="tagChannel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagNick" runat="server" /> 样式：<asp:TextBox ID="tagCss" runat="server" /></p>
  <p>栏目：<asp:RadioButtonList ID="tagClassID" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="tagClassID_SelectedIndexChanged"><asp:ListItem Value="top" Selected="True">一级栏目</asp:ListItem><asp:ListItem Value="select">指定父栏目</asp:ListItem></asp:RadioButtonList>
    <asp:Panel ID="selectClassID" runat="server">父栏目：<asp:DropDownList ID="ddlParentId" runat="server" /></asp:Panel></p>
  <p>层数：<asp:TextBox ID="tagLevel" runat="server" Text="1" /> 条数：<asp:TextBox ID="tagNum" runat="server" Text="10" /> 标题长度：<asp:TextBox ID="tagTitleLen" runat="server" Text="20" /></p>
  <p>菜单内容：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p>子菜单内容：<br /><asp:TextBox ID="tagSubContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
