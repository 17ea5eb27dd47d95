<%@ WebService Language="C#" Class="Cysafen.Knight.InnerService.WebServerManager" %>
