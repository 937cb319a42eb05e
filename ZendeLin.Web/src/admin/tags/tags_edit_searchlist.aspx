<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_searchlist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>搜索列表标签</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Label ID="tagAction" runat="server" Text="新增" />搜索列表标签</h1>
  <asp:HiddenField ID="hidID" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /></p>
  <p>外层内容(#keyword #totalcount，列表处为 #searchloop)：<br /><asp:TextBox ID="tagSerachAttr" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p>条数：<asp:TextBox ID="tagNum" runat="server" Text="10" /> 标题长度：<asp:TextBox ID="tagTitleLen" runat="server" Text="30" /> 摘要长度：<asp:TextBox ID="tagContentLen" runat="server" Text="100" /></p>
  <p>时间格式：<asp:RadioButtonList ID="tagTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">yyyy-MM-dd</asp:ListItem><asp:ListItem>MM-dd</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm</asp:ListItem></asp:RadioButtonList></p>
  <p>循环内容(#id #autoid #title #link #time ...)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
