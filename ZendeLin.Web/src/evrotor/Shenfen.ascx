<%@ Control Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.evrotor.Shenfen" %>
<asp:DropDownList ID="ddlShenfen" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShenfen_SelectedIndexChanged">
  <asp:ListItem Value="0" Text="--请选择身份--" />
  <asp:ListItem Value="1" Text="学生" />
  <asp:ListItem Value="2" Text="家长" />
  <asp:ListItem Value="3" Text="教师" />
  <asp:ListItem Value="4" Text="其他" />
</asp:DropDownList>
