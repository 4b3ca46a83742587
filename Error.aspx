<%@ Page Language="C#" Inherits="ASP.Error" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Error</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<input type="hidden" id="cookieexists" runat="server" value="false" />
<!-- #include file="SessionPopup.inc" -->
<h2>Error</h2>
<p>There has been an error processing your request. Please try again later.</p>
<asp:Label ID="lblJavaScriptErr" runat="server" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
