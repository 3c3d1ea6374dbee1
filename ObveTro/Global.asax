<%@ Application Codebehind="Global.asax.cs" Inherits="ObveTro.MvcApplication" Language="C#" %>
