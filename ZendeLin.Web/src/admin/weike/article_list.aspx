<%@ Page Language="C#" AutoEventWireup="true" Inherits="ZendeLin.Web.admin.weike.article_list" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>课程管理</title></head>
<body>
<form id="form1" runat="server">
  <h1><%=channel_name %> 课程管理</h1>
  <p>站点：<asp:DropDownList ID="ddlChannel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlChannel_SelectedIndexChanged" />
    <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click">保存排序</asp:LinkButton>
    <asp:LinkButton ID="btnDelete" runat="server" OnClick="btnDelete_Click">删除</asp:LinkButton>
    <asp:DropDownList ID="ddlMove" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlMove_SelectedIndexChanged" /></p>
  <p><asp:DropDownList ID="ddlCategoryId" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCategoryId_SelectedIndexChanged" />
    <asp:DropDownList ID="ddlProperty" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProperty_SelectedIndexChanged">
      <asp:ListItem Value="">所有属性</asp:ListItem>
      <asp:ListItem Value="isLock">未审核</asp:ListItem>
      <asp:ListItem Value="unIsLock">已审核</asp:ListItem>
      <asp:ListItem Value="isMsg">评论</asp:ListItem>
      <asp:ListItem Value="isTop">置顶</asp:ListItem>
      <asp:ListItem Value="isSlide">幻灯片</asp:ListItem>
    </asp:DropDownList>
    <asp:TextBox ID="txtKeywords" runat="server" />
    <asp:LinkButton ID="lbtnSearch" runat="server" OnClick="btnSearch_Click">查询</asp:LinkButton>
    <asp:LinkButton ID="lbtnViewTxt" runat="server" OnClick="lbtnViewTxt_Click">文字列表</asp:LinkButton>
    <asp:LinkButton ID="lbtnViewImg" runat="server" OnClick="lbtnViewImg_Click">图片列表</asp:LinkButton></p>
  <asp:Repeater ID="rptList1" runat="server" OnItemCommand="rptList_ItemCommand">
    <HeaderTemplate><table border="1"><tr><th>选择</th><th>标题</th><th>发布时间</th><th>排序</th><th>属性</th></tr></HeaderTemplate>
    <ItemTemplate>
      <tr>
        <td><asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%#Eval("id")%>' /></td>
        <td><%#Eval("title")%></td>
        <td><%#Eval("add_time")%></td>
        <td><asp:TextBox ID="txtSortId" runat="server" Text='<%#Eval("sort_id")%>' /></td>
        <td><asp:LinkButton ID="lbtnIsMsg" runat="server" CommandName="lbtnIsMsg" Text='<%#"评论" + (Eval("is_msg").ToString() == "1" ? "√" : "×")%>' />
          <asp:LinkButton ID="lbtnIsTop" runat="server" CommandName="lbtnIsTop" Text='<%#"置顶" + (Eval("is_top").ToString() == "1" ? "√" : "×")%>' />
          <asp:LinkButton ID="lbtnIsSlide" runat="server" CommandName="lbtnIsSlide" Text='<%#"幻灯片" + (Eval("is_slide").ToString() == "1" ? "√" : "×")%>' /></td>
      </tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
  </asp:Repeater>
  <asp:Repeater ID="rptList2" runat="server" OnItemCommand="rptList_ItemCommand">
    <HeaderTemplate><ul></HeaderTemplate>
    <ItemTemplate>
      <li><img src='<%#Eval("img_url")%>' alt="" /> <%#Eval("title")%>
        <asp:CheckBox ID="chkId" runat="server" /><asp:HiddenField ID="hidId" runat="server" Value='<%#Eval("id")%>' />
        <asp:TextBox ID="txtSortId" runat="server" Text='<%#Eval("sort_id")%>' />
        <asp:LinkButton ID="lbtnIsMsg" runat="server" CommandName="lbtnIsMsg" Text='<%#"评论" + (Eval("is_msg").ToString() == "1" ? "√" : "×")%>' />
        <asp:LinkButton ID="lbtnIsTop" runat="server" CommandName="lbtnIsTop" Text='<%#"置顶" + (Eval("is_top").ToString() == "1" ? "√" : "×")%>' />
        <asp:LinkButton ID="lbtnIsSlide" runat="server" CommandName="lbtnIsSlide" Text='<%#"幻灯片" + (Eval("is_slide").ToString() == "1" ? "√" : "×")%>' /></li>
    </ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
  </asp:Repeater>
  <p>每页 <asp:TextBox ID="txtPageNum" runat="server" AutoPostBack="true" OnTextChanged="txtPageNum_TextChanged" /> 条，共 <%=totalCount %> 条</p>
  <div id="PageContent" runat="server"></div>
</form>
</body>
</html>
