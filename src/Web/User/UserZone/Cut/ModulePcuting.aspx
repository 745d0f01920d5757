<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModulePcuting.aspx.cs" Inherits="User_UserZone_Cut_ModulePcuting" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>剪切组件</title></head>
<body>
<form method="get" action="ModulePcutmanage.aspx">
  <input type="hidden" name="url" value="<%: url %>" />
  标题 <input name="title" /> 上 <input name="top" value="0" /> 左 <input name="left" value="0" />
  宽 <input name="width" value="300" /> 高 <input name="height" value="200" />
  分类 <select name="ClassID"><% ZoomLa.BLL.Component.B_CutModule bcm = new ZoomLa.BLL.Component.B_CutModule(); for (int i = 0; bcm.SelectClassTitle(i + 1) != ""; i++) { %><option value="<%= i %>"><%: bcm.SelectClassTitle(i + 1) %></option><% } %></select>
  <input type="submit" value="保存组件" />
</form>
<iframe src="<%= ZoomLa.Common.function.UrlAttribute(url) %>" frameborder="0" style="width:1024px;height:1500px;"></iframe>
</body>
</html>
