<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Put_Pcutmanage.aspx.cs" Inherits="Put_Pcutmanage" %>
