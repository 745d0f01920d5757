<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HomeManage.aspx.cs" Inherits="User_UserZone_Cut_HomeManage" %>
