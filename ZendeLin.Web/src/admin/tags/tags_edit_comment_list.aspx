<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_comment_list" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>评论列表标签</title></head>
<body>
<form id="form1" runat="server">
  <h1>评论列表标签</h1>
  <asp:HiddenField ID="hidID" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagMark" runat="server" /></p>
  <p>每页条数：<asp:TextBox ID="txtPgitem" runat="server" Text="10" /></p>
  <p>时间格式：<asp:RadioButtonList ID="tagTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">yyyy-MM-dd</asp:ListItem><asp:ListItem>MM-dd</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm</asp:ListItem></asp:RadioButtonList></p>
  <p>循环内容(#user_name #content #add_time #reply ...)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p>回复内容(#reply_content #reply_time)：<br /><asp:TextBox ID="txtReply" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
