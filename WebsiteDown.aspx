<%@ Page Language="C#" Inherits="WebsiteDown" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Website down</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<input type="hidden" id="cookieexists" runat="server" value="false" />
<h2>Website down</h2>
<p>The website is down for maintenance. Please come back later.</p>
<asp:Label ID="lblJavaScriptErr" runat="server" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
