<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModulePgao.aspx.cs" Inherits="User_UserZone_Cut_ModulePgao" %>
