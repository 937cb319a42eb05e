<%@ WebHandler Language="C#" Class="ZendeLin.Web.tools.attach_ajax" %>
