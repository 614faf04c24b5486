<%@ Application Codebehind="Global.asax.cs" Inherits="BRARENEX.Workflow.Apis.WebApiApplication" Language="C#" %>
