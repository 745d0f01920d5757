<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Put_Pcuting.aspx.cs" Inherits="User_UserZone_Cut_ModulePcutGao" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>剪切区域</title></head>
<body>
<form method="get" action="ModulePgao.aspx">
  <input type="hidden" name="url" value="<%: url %>" />
  <input type="hidden" name="pageId" value="<%= pageId %>" />
  上 <input name="top" value="0" /> 左 <input name="left" value="0" />
  宽 <input name="width" value="300" /> 高 <input name="height" value="200" /> <input type="submit" value="确定" />
</form>
<iframe src="<%= ZoomLa.Common.function.UrlAttribute(url) %>" frameborder="0" style="width:1024px;height:1500px;"></iframe>
</body>
</html>
