<%@ Page Language="C#" Inherits="Terms" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Terms of use</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<input type="hidden" id="cookieexists" runat="server" value="false" />
<!-- #include file="SessionPopup.inc" -->
<h2>Terms of use</h2>
<p>Use this site only to send video messages that you have the right to send. Messages and profiles that break the law or the rights of others are removed.</p>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
