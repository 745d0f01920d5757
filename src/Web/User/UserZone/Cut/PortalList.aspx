<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PortalList.aspx.cs" Inherits="User_UserZone_Cut_PortalList" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>门户列表</title></head>
<body>
<a href="Home.aspx">网页剪刀</a>
<form id="form1" runat="server">
<ul>
<asp:Repeater ID="repUserPortal" runat="server"><ItemTemplate>
  <li><a href="Cut_Portal.aspx?Uid=<%# Eval("UserID") %>"><%# Server.HtmlEncode(Eval("UserName").ToString()) %></a><%# GetTime(Eval("UserName")) %></li>
</ItemTemplate></asp:Repeater>
</ul>
<%= message %>
共<asp:Label ID="Allnum" runat="server" />个
<asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
第<asp:Label ID="Nowpage" runat="server" />页/共<asp:Label ID="PageSize" runat="server" />页
每页<asp:TextBox ID="txtPage" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" />个
<asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtPage" Type="Integer" MinimumValue="1" MaximumValue="1000" ErrorMessage="每页个数应为1到1000" />
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_OnSelectedIndexChanged" />
</form>
</body>
</html>
