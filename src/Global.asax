<%@ Application Codebehind="Global.asax.cs" Inherits="Social_Frenzy.MvcApplication" Language="C#" %>
