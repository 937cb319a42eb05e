<%@ Application Language="C#" Inherits="ZendeLin.Web.Global" %>
