<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.houtai" %>
<%@ Register TagPrefix="uc" TagName="header" Src="~/evrotor/header.ascx" %>
<%@ Register TagPrefix="uc" TagName="City" Src="~/evrotor/city.ascx" %>
<%@ Register TagPrefix="uc" TagName="footer" Src="~/evrotor/footer.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>机构注册</title></head>
<body>
<form id="form1" runat="server">
  <uc:header ID="header" runat="server" />
  <h1>机构注册</h1>
  <table>
    <tr><td>用户名：</td><td><input id="username" runat="server" type="text" /></td></tr>
    <tr><td>密码：</td><td><input id="password" runat="server" type="password" /></td></tr>
    <tr><td>确认密码：</td><td><input id="password1" runat="server" type="password" /></td></tr>
    <tr><td>机构名称：</td><td><input id="mechanismName" runat="server" type="text" /></td></tr>
    <tr><td>法人姓名：</td><td><input id="legalPersonName" runat="server" type="text" /></td></tr>
    <tr><td>法人身份证：</td><td><asp:TextBox ID="txtLegalPersonCardId1" runat="server" /> <asp:TextBox ID="txtLegalPersonCardId2" runat="server" /></td></tr>
    <tr><td>营业执照：</td><td><asp:TextBox ID="txtLicense" runat="server" /></td></tr>
    <tr><td>所在城市：</td><td>
      <asp:ScriptManager ID="ScriptManager1" runat="server" />
      <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate>
        <uc:City ID="City" runat="server" />
      </ContentTemplate></asp:UpdatePanel>
    </td></tr>
    <tr><td>地址：</td><td><input id="address" runat="server" type="text" /></td></tr>
    <tr><td>手机：</td><td><input id="mobile" runat="server" type="text" /></td></tr>
    <tr><td>电话：</td><td><input id="phone1" runat="server" type="text" /> - <input id="phone2" runat="server" type="text" /></td></tr>
    <tr><td>邮箱：</td><td><input id="email" runat="server" type="text" /></td></tr>
    <tr><td>学校规模：</td><td><input id="schooleScale" runat="server" type="text" /></td></tr>
    <tr><td>学校简介：</td><td><textarea id="chooleContent" runat="server" rows="4" cols="40"></textarea></td></tr>
  </table>
  <p><asp:Button ID="Button1" runat="server" Text="提交注册" OnClick="Button1_Click" /></p>
  <uc:footer ID="footer" runat="server" />
</form>
</body>
</html>
