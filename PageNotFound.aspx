<%@ Page Language="C#" Inherits="ASP.PageNotFound" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Page not found</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<input type="hidden" id="cookieexists" runat="server" value="false" />
<!-- #include file="SessionPopup.inc" -->
<h2>Page not found</h2>
<p>The page you asked for cannot be found.</p>
<asp:Label ID="lblJavaScriptErr" runat="server" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
