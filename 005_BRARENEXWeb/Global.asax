<%@ Application Codebehind="Global.asax.cs" Inherits="BRARENEX.Web.global_asax" Language="C#" %>
