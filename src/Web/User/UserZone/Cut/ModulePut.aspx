<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModulePut.aspx.cs" Inherits="User_UserZone_Cut_ModulePut" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的组件</title></head>
<body>
<a href="Home.aspx">网页剪刀</a> <a href="ModuleTerrace.aspx">组件平台</a>
<form method="get" action="ModulePcuting.aspx">网址 <input name="url" /> <input type="submit" value="剪切组件" /></form>
<% for (int i = 0; i < Mcme.Count && i < showCount; i++) { %><%= GetDiv(Mcme[i]) %><% } %>
</body>
</html>
