<%@ WebService Language="C#" Class="Cysafen.Knight.InnerService.SecService" %>
