<%@ Application Language="C#" Inherits="Cysafen.Knight.InnerService.Global" %>
