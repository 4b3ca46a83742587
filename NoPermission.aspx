<%@ Page Language="C#" Inherits="NoPermission" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Private profile</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<h2>Private profile</h2>
<p>This profile is private: you do not have permission to view it.</p>
<div>
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <input type="button" id="btnGo" runat="server" value="Go" visible="false" onclick="location.href='login.aspx';" />
</div>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
