<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModuleTerrace.aspx.cs" Inherits="User_UserZone_Cut_ModuleTerrace" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组件平台</title>
<script>
// ModulePgao.aspx 回传 '高,宽,网址,上,左'
function gethtml(region) {
    var a = region.split(','), f = document.forms.save;
    f.height.value = a[0];
    f.width.value = a[1];
    f.url.value = a.slice(2, a.length - 2).join(',');
    f.top.value = a[a.length - 2];
    f.left.value = a[a.length - 1];
}
</script>
</head>
<body>
<a href="ModulePut.aspx">我的组件</a>
<form onsubmit="window.open('Put_Pcuting.aspx?url=' + encodeURIComponent(this.u.value), 'cut'); return false;">网址 <input name="u" /> <input type="submit" value="剪切区域" /></form>
<form name="save" method="get" action="ModulePcutmanage.aspx">
  标题 <input name="title" /> 网址 <input name="url" readonly="readonly" />
  上 <input name="top" readonly="readonly" /> 左 <input name="left" readonly="readonly" />
  宽 <input name="width" readonly="readonly" /> 高 <input name="height" readonly="readonly" />
  分类 <select name="ClassID"><% ZoomLa.BLL.Component.B_CutModule bcm = new ZoomLa.BLL.Component.B_CutModule(); for (int i = 0; bcm.SelectClassTitle(i + 1) != ""; i++) { %><option value="<%= i %>"><%: bcm.SelectClassTitle(i + 1) %></option><% } %></select>
  <input type="submit" value="保存组件" />
</form>
</body>
</html>
