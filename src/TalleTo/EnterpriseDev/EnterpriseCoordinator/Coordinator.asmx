<%@ WebService Language="C#" Class="Coordinator" %>
