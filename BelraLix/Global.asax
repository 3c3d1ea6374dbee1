<%@ Application Codebehind="Global.asax.cs" Inherits="BelraLix.MvcApplication" Language="C#" %>
