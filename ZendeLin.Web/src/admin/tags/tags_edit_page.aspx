<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_page" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>单页标签</title></head>
<body>
<form id="form1" runat="server">
  <h1>单页标签</h1>
</form>
</body>
</html>
