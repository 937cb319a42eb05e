<%@ WebHandler Language="C#" Class="ZendeLin.Web.install.install" %>
