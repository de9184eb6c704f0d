<%@ WebService Language="C#" Class="AuthenticateService" %>
