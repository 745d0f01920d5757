<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ModulePcutmanage.aspx.cs" Inherits="User_UserZone_Cut_ModulePcutmanage" %>
