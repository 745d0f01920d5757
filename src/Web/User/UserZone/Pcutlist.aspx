<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pcutlist.aspx.cs" Inherits="User_UserZone_Pcutlist" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>剪刀列表</title></head>
<body>
<a href="Cut/Home.aspx">网页剪刀</a>
<form id="form1" runat="server">
<table>
<tr><th><asp:CheckBox ID="CheckBox2" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox2_CheckedChanged" Text="全选" /></th><th>标题</th><th>网址</th><th>状态</th><th>更新时间</th><th>操作</th></tr>
<asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Repeater1_ItemCommand"><ItemTemplate>
<tr>
  <td><asp:CheckBox ID="chkSel" runat="server" /><asp:TextBox ID="txtID" runat="server" Text='<%# Eval("Id") %>' style="display:none" /></td>
  <td><%# Server.HtmlEncode(getSubstring(20, Eval("Title"))) %></td>
  <td><%# Server.HtmlEncode(getSubstring(40, Eval("Url"))) %></td>
  <td><%# getIsVisble(Eval("IsVisble")) %></td>
  <td><%# Eval("UpdateTime") %></td>
  <td><asp:LinkButton runat="server" CommandName="Show" CommandArgument='<%# Eval("Id") %>' Text="显示" />
    <asp:LinkButton runat="server" CommandName="Hiddle" CommandArgument='<%# Eval("Id") %>' Text="隐藏" />
    <asp:LinkButton runat="server" CommandName="Del" CommandArgument='<%# Eval("Id") %>' Text="删除" /></td>
</tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:Button ID="btnShow" runat="server" Text="显示" OnClick="btnShow_Click" />
<asp:Button ID="btnHanddle" runat="server" Text="隐藏" OnClick="btnHanddle_Click" />
<asp:Button ID="btnDal" runat="server" Text="删除" OnClick="btnDal_Click" />
共<asp:Label ID="Allnum" runat="server" />条
<asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
第<asp:Label ID="Nowpage" runat="server" />页/共<asp:Label ID="PageSize" runat="server" />页
每页<asp:TextBox ID="txtPage" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" />条
<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="txtPage_TextChanged" />
</form>
</body>
</html>
