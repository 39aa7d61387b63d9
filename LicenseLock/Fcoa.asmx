<%@ WebService Language="C#" Class="Velvotia.WebService.Fcoa, LicenseLock" %>
