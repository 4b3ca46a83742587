<%@ Page Language="C#" Inherits="ASP.ViewProfile" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Profile</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<input type="hidden" id="cookieexists" runat="server" value="false" />
<uc:TopMenu ID="TopMenu" runat="server" />
<div>
    <asp:Button ID="btnComposeTop" runat="server" Text="Compose" OnClick="btnCompose_Click" />
    <asp:Button ID="btnBackTop" runat="server" Text="Back" OnClick="btnBack_Click" />
    <input type="button" id="btnGoTop" runat="server" value="Go" visible="false" onclick="location.href='login.aspx';" />
</div>
<h2 id="divDisplayName" runat="server"></h2>
<table>
    <tr><td>Gender:</td><td><asp:Label ID="lblGender" runat="server" /></td></tr>
    <tr><td>Status:</td><td><asp:Label ID="lblStatus" runat="server" /></td></tr>
    <tr><td>Age:</td><td><asp:Label ID="lblBirthDate" runat="server" /></td></tr>
    <tr><td>Place:</td><td><asp:Label ID="lblZipCode" runat="server" /></td></tr>
    <tr><td>Country:</td><td><asp:Label ID="lblCountry" runat="server" /></td></tr>
    <tr><td>Views:</td><td><asp:Label ID="lblViews" runat="server" /></td></tr>
</table>
<div id="divDescription" runat="server"></div>
<div>
    <asp:Button ID="btnComposeBottom" runat="server" Text="Compose" OnClick="btnCompose_Click" />
    <asp:Button ID="btnBackBottom" runat="server" Text="Back" OnClick="btnBack_Click" />
    <input type="button" id="btnGoBottom" runat="server" value="Go" visible="false" onclick="location.href='login.aspx';" />
</div>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
