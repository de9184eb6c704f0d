<%@ WebService Language="C#" Class="OrderService" %>
