<%@ WebHandler Language="C#" Class="ZendeLin.Web.tools.getDate_ajax" %>
