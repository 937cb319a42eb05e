<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_pagelist" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>分页列表标签</title></head>
<body>
<form id="form1" runat="server">
  <h1>分页列表标签</h1>
  <asp:HiddenField ID="hidID" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagMark" runat="server" /> <asp:CheckBox ID="tagSubClass" runat="server" Text="包含子栏目" /></p>
  <p>排序：<asp:RadioButtonList ID="tagOrder" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="sort_id asc,add_time desc" Selected="True">排序</asp:ListItem><asp:ListItem Value="add_time desc">最新</asp:ListItem><asp:ListItem Value="click desc">点击</asp:ListItem></asp:RadioButtonList></p>
  <p>标题长度：<asp:TextBox ID="tagTitleLen" runat="server" Text="30" /> 摘要长度：<asp:TextBox ID="tagContentLen" runat="server" Text="100" /></p>
  <p>时间格式：<asp:RadioButtonList ID="tagTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">yyyy-MM-dd</asp:ListItem><asp:ListItem>MM-dd</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm</asp:ListItem></asp:RadioButtonList></p>
  <p>循环内容(#id #autoid #title #link #time ...)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
