<%@ Application Codebehind="src/Global.asax.cs" Inherits="PICalcService.API.Global" Language="C#" %>
