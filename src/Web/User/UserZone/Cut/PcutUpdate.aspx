<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PcutUpdate.aspx.cs" Inherits="Pcut_PcutUpdate" %>
