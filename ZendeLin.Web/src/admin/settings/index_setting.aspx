<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.settings.index_setting" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>首页设置</title></head>
<body>
<form id="form1" runat="server">
  <h1>首页设置</h1>
  <h2>首页区域绑定栏目</h2>
  <asp:Repeater ID="rpt_area" runat="server" OnItemDataBound="rpt_area_ItemDataBound"><ItemTemplate>
  <p><asp:DropDownList ID="ddl_area" runat="server" ToolTip='<%#Eval("ID")%>' /> 区域<%#Eval("ID")%>：<%#Eval("Name")%></p></ItemTemplate></asp:Repeater>
  <asp:Panel ID="Panel_banner" runat="server">
    <h2>横幅文字</h2>
    <p>横幅：<asp:DropDownList ID="ddlList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlList_SelectedIndexChanged" /></p>
    <p>文字：<asp:TextBox ID="txtTitle" runat="server" /></p>
    <p>左边距：<asp:TextBox ID="txtLeft" runat="server" /> 上边距：<asp:TextBox ID="txtTop" runat="server" /></p>
    <p>字号：<asp:TextBox ID="txtSize" runat="server" /> 颜色：<asp:TextBox ID="txtColor" runat="server" />
      字体：<asp:DropDownList ID="ddlFont" runat="server"><asp:ListItem>微软雅黑</asp:ListItem><asp:ListItem>宋体</asp:ListItem><asp:ListItem>黑体</asp:ListItem></asp:DropDownList></p>
    <p>样式：<asp:RadioButtonList ID="ddlBold" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="normal">常规</asp:ListItem><asp:ListItem Value="bold">加粗</asp:ListItem><asp:ListItem Value="italic">倾斜</asp:ListItem></asp:RadioButtonList></p>
  </asp:Panel>
  <p><asp:Button ID="btnSave" runat="server" Text="保存设置" OnClick="btnSave_Click" /></p>
</form>
</body>
</html>
