<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.tags.tags_edit_articlelist" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文章列表标签</title></head>
<body>
<form id="form1" runat="server">
  <h1><asp:Label ID="tagAction" runat="server" Text="新增" />文章列表标签</h1>
  <asp:HiddenField ID="hidID" runat="server" /><asp:HiddenField ID="hidType" runat="server" />
  <p>标签名称：<asp:TextBox ID="tagName" runat="server" /> 调用别名：<asp:TextBox ID="tagMark" runat="server" /></p>
  <p>频道：<asp:RadioButtonList ID="tagChannel" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" /></p>
  <p>栏目类型：<asp:DropDownList ID="tagClassID" runat="server" AutoPostBack="true" OnSelectedIndexChanged="tagClassID_SelectedIndexChanged"><asp:ListItem Value="channel">栏目</asp:ListItem><asp:ListItem Value="area">首页区域</asp:ListItem></asp:DropDownList>
    <asp:DropDownList ID="ddlPointed" runat="server" /> <asp:CheckBox ID="tagSubClass" runat="server" Text="包含子栏目" /></p>
  <p>属性：<asp:RadioButtonList ID="tagAttr" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="0" Selected="True">全部</asp:ListItem><asp:ListItem Value="1">置顶</asp:ListItem><asp:ListItem Value="2">推荐</asp:ListItem><asp:ListItem Value="3">幻灯</asp:ListItem></asp:RadioButtonList></p>
  <p>排序：<asp:RadioButtonList ID="tagOrder" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Value="sort_id asc,add_time desc" Selected="True">排序</asp:ListItem><asp:ListItem Value="add_time desc">最新</asp:ListItem><asp:ListItem Value="click desc">点击</asp:ListItem></asp:RadioButtonList></p>
  <p>条数：<asp:TextBox ID="tagNum" runat="server" Text="10" /> 标题长度：<asp:TextBox ID="tagTitleLen" runat="server" Text="30" /> 摘要长度：<asp:TextBox ID="tagContentLen" runat="server" Text="100" /></p>
  <p>时间格式：<asp:RadioButtonList ID="tagTime" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow"><asp:ListItem Selected="True">yyyy-MM-dd</asp:ListItem><asp:ListItem>MM-dd</asp:ListItem><asp:ListItem>yyyy-MM-dd HH:mm</asp:ListItem></asp:RadioButtonList></p>
  <p>循环内容(#id #autoid #title #link #img_url #time #zhaiyao ...)：<br /><asp:TextBox ID="tagContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:CheckBox ID="tagIsTop" runat="server" Text="前几条另用置顶内容" /> 置顶条数：<asp:TextBox ID="tagTopNum" runat="server" /> 标题长度：<asp:TextBox ID="tagTopTitleLen" runat="server" /> 摘要长度：<asp:TextBox ID="tagTopContentLen" runat="server" /></p>
  <p>置顶内容(外层以 #inloop 分隔)：<br /><asp:TextBox ID="tagsubContent" runat="server" TextMode="MultiLine" Rows="6" Columns="80" /></p>
  <p><asp:Button ID="saveLabel" runat="server" Text="保存标签" OnClick="saveLabel_Click" /></p>
</form>
</body>
</html>
