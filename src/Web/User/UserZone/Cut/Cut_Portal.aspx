<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Cut_Portal.aspx.cs" Inherits="User_UserZone_Cut_Portal" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>网页剪刀门户</title></head>
<body>
<a href="Home.aspx">网页剪刀</a> <a href="PortalList.aspx">门户列表</a>
<form id="Form1" runat="server">
<h1><%: userName %></h1>
<ul>
<asp:Repeater ID="R_menu" runat="server"><ItemTemplate>
  <li><a href="Cut_Portal.aspx?Uid=<%# Uid %>&menuid=<%# Eval("Id") %>"><%# Eval("PageSign") %></a></li>
</ItemTemplate></asp:Repeater>
</ul>
</form>
<% if (Paget == 1) { foreach (ZoomLa.Model.User.M_Cut whole in Cuts) { %>
<iframe src="<%= ZoomLa.Common.function.UrlAttribute(whole.Url) %>" frameborder="0" style="width:100%;height:1500px;"></iframe>
<% } } else { for (int i = 0; i < Cuts.Count; i++) { cut = Cuts[i]; %>
<div>
  <span><%: cut.Title %></span>
  <a class="<%= getsh(i)[1] %>" href="javascript:void(0)" onclick="var d = document.getElementById('divUrl<%= i %>'); d.style.display = d.style.display == 'none' ? 'block' : 'none';"><%= getsh(i)[0] %></a>
  <%= getCutDiv(i, cut) %>
</div>
<% } } %>
</body>
</html>
