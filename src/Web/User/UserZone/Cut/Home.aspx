<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Home.aspx.cs" Inherits="Pcut_pucut" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>网页剪刀</title><script src="Cut.js"></script>
<script>
function renameMenu(id) {
    var title = prompt('页签名称');
    if (title) location.href = 'Home.aspx?act=updatemenu&id=' + id + '&title=' + encodeURIComponent(title);
}
</script>
</head>
<body>
<a href="../Pcutlist.aspx">剪刀列表</a> <a href="PortalList.aspx">门户列表</a> <a href="ModulePut.aspx">我的组件</a> <a href="ModuleTerrace.aspx">组件平台</a>
<ul>
<asp:Repeater ID="R_menu" runat="server"><ItemTemplate>
  <li><a href="Home.aspx?menuid=<%# Eval("Id") %>"><%# Eval("PageSign") %></a>
  <a href="javascript:renameMenu(<%# Eval("Id") %>)">改名</a> <a href="Home.aspx?act=delemenu&id=<%# Eval("Id") %>">删除</a></li>
</ItemTemplate></asp:Repeater>
</ul>
<form method="get" action="Home.aspx"><input type="hidden" name="act" value="addmenu" />页签 <input name="title" /> <input type="submit" value="添加页签" /></form>
<% if (Request.QueryString["menuid"] != null) { %>
<form method="get" action="/Index/Put_Pcuting.aspx"><input type="hidden" name="menuid" value="<%: Request.QueryString["menuid"] %>" />网址 <input name="url" /> <input type="submit" value="剪切网页" /></form>
<% } %>
<form id="Form1" runat="server">
  网址 <asp:TextBox ID="ass" runat="server" /> 标题 <asp:TextBox ID="assTitle" runat="server" /> <asp:Button ID="addbt" runat="server" Text="添加截屏页签" OnClick="addbt_Click" />
  <ul>
  <% foreach (System.Data.DataRow row in dtPlug.Rows) { %><li><a href="<%: row["Url"] %>"><%: row["Title"] %></a></li><% } %>
  </ul>
  <asp:Label ID="lblCount" runat="server" /> <asp:LinkButton ID="lbUp" runat="server" OnClick="lbUp_Click">上一页</asp:LinkButton> <asp:LinkButton ID="lbDown" runat="server" OnClick="lbDown_Click">下一页</asp:LinkButton>
</form>
<%= writeScript %>
<%= htmlText %>
<% if (Paget == 1) { foreach (ZoomLa.Model.User.M_Cut whole in Cuts) { %>
<iframe src="<%= ZoomLa.Common.function.UrlAttribute(whole.Url) %>" frameborder="0" style="width:100%;height:1500px;"></iframe>
<% } } else { for (int i = 0; i < Cuts.Count; i++) { cut = Cuts[i]; %>
<div class="<%= getClassName(cut) %>">
  <span><%: cut.Title %></span>
  <a class="<%= getsh(i)[1] %>" href="javascript:upd('type=1&Id=<%= cut.Id %>&isVisble=<%= cut.IsVisble > 0 ? 0 : 1 %>')"><%= getsh(i)[0] %></a>
  <a href="javascript:rename(<%= cut.Id %>)">重命名</a> <a href="javascript:upd('type=3&Id=<%= cut.Id %>')">删除</a>
  <% if (i > 0) { %><a href="javascript:upd('type=5&Id=<%= cut.Id %>&lx=<%= cut.LevelCut %>&ly=<%= Cuts[i - 1].VerticalCut %>&bLastIDs=&lLastIDs=<%= Cuts[i - 1].Id %>')">上移</a><% } %>
  <%= getCutDiv(i, cut) %>
</div>
<% } } %>
</body>
</html>
