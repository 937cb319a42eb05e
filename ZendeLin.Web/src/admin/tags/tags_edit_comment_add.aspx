<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_comment_add" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>评论表单标签</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Label ID="tagAction" runat="server" Text="新增" />评论表单标签</h1>
  <asp:HiddenField ID="hidID" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagMark" runat="server" /></p>
  <p>表单内容(#valiCode #envaliCode 为验证码)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
