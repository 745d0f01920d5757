<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModuleShow.aspx.cs" Inherits="User_UserZone_Cut_ModuleShow" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组件</title></head>
<body>
<a href="ModulePut.aspx">我的组件</a>
<h1><asp:Label ID="comusertop" runat="server" /></h1>
<p>标题：<asp:Label ID="comtitle" runat="server" /> 作者：<asp:Label ID="comuser" runat="server" /> 分类：<%: classtitle %></p>
<%= getCutDiv() %>
</body>
</html>
