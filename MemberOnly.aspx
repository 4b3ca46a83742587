<%@ Page Language="C#" Inherits="MemberOnly" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Members only</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<input type="hidden" id="cookieexists" runat="server" value="false" />
<uc:TopMenu ID="TopMenu" runat="server" />
<h2>Members only</h2>
<p>This profile can be seen by members only. Please log in to view it.</p>
<asp:Label ID="lblJavaScriptErr" runat="server" />
<div>
    <asp:Button ID="btnLoginNow" runat="server" Text="Login now" OnClick="btnLoginNow_Click" />
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <input type="button" id="btnGo" runat="server" value="Go" visible="false" onclick="location.href='login.aspx';" />
</div>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
