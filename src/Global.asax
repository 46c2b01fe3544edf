<%@ Application Codebehind="Global.asax.cs" Inherits="Anime.MvcApplication" Language="C#" %>
