<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="User_UserZone_Pcut" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>网页剪刀</title><script src="Cut.js"></script></head>
<body>
<div class="<%= getWidth()[0] %>">
<a href="/stubs/login.html">登录</a>
<form method="get" action="/Index/Put_Pcuting.aspx"><input type="hidden" name="menuid" value="<%= menuid %>" />网址 <input name="url" /> <input type="submit" value="剪切网页" /></form>
<%= htmlText %>
<% for (int i = 0; Cuts != null && i < Cuts.Count; i++) { cut = Cuts[i]; %>
<div class="<%= getClassName(cut) %>">
  <span class="<%= getClass()[1] %>"><%: cut.Title %></span>
  <a class="<%= getsh(i)[1] %>" href="javascript:upd('type=1&Id=<%= cut.Id %>&isVisble=<%= cut.IsVisble > 0 ? 0 : 1 %>')"><%= getsh(i)[0] %></a>
  <a href="javascript:rename(<%= cut.Id %>)">重命名</a> <a href="javascript:upd('type=3&Id=<%= cut.Id %>')">删除</a>
  <%= getCutDiv(i, cut) %>
</div>
<% } %>
</div>
</body>
</html>
