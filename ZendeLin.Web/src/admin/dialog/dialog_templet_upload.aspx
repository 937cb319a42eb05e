<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.dialog.dialog_templet_upload" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>上传模板</title></head>
<body>
  <p>模板类型：<span id="type"><%=Server.HtmlEncode(type) %></span></p>
  <p>模板名称：<span id="skinName"><%=Server.HtmlEncode(skinName) %></span></p>
</body>
</html>
