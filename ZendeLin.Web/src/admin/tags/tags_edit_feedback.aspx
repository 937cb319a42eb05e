<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_feedback" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>留言列表标签</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Label ID="tagAction" runat="server" Text="新增" />留言列表标签</h1>
  <asp:HiddenField ID="hidID" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagMark" runat="server" /></p>
  <p>列表：<asp:RadioButtonList ID="tagType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">分页</asp:ListItem><asp:ListItem Value="1">不分页</asp:ListItem></asp:RadioButtonList></p>
  <p>条数：<asp:TextBox ID="tagNum" runat="server" Text="10" /> 内容长度：<asp:TextBox ID="tagTitleLen" runat="server" Text="0" /> 回复长度：<asp:TextBox ID="tagContentLen" runat="server" Text="0" /></p>
  <p>时间格式：<asp:RadioButtonList ID="tagTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">yyyy-MM-dd</asp:ListItem><asp:ListItem>MM-dd</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm</asp:ListItem></asp:RadioButtonList></p>
  <p>循环内容(#num #user_name #content #add_time，回复处为 #inloop)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p>回复内容(#reply_content #reply_time)：<br /><asp:TextBox ID="tagSubContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
