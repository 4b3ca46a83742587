<%@ Page Language="C#" Inherits="MaintainSession" %>
