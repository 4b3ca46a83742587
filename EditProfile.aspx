<%@ Page Language="C#" Inherits="EditProfile" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Edit profile</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<h2>Edit profile</h2>
<asp:Label ID="lblErrorMessage" runat="server" />
<table>
    <tr><td>Name:</td><td><asp:TextBox ID="txtName" runat="server" MaxLength="50" /></td></tr>
    <tr><td>Gender:</td><td><asp:DropDownList ID="ddlGender" runat="server">
        <asp:ListItem Value="" Text="" /><asp:ListItem Value="M" Text="Male" /><asp:ListItem Value="F" Text="Female" />
    </asp:DropDownList></td></tr>
    <tr><td>Status:</td><td><asp:DropDownList ID="ddlStatus" runat="server">
        <asp:ListItem Value="" Text="" /><asp:ListItem Value="S" Text="Single" /><asp:ListItem Value="F" Text="Married" />
    </asp:DropDownList></td></tr>
    <tr><td>Birthday (yyyy-mm-dd):</td><td><asp:TextBox ID="txtBirthday" runat="server" MaxLength="10" /></td></tr>
    <tr><td>City:</td><td><asp:TextBox ID="txtCity" runat="server" MaxLength="50" /></td></tr>
    <tr><td>State:</td><td><asp:TextBox ID="txtState" runat="server" MaxLength="50" /></td></tr>
    <tr><td>Zip code:</td><td><asp:TextBox ID="txtZipCode" runat="server" MaxLength="20" /></td></tr>
    <tr><td>Country:</td><td><asp:TextBox ID="txtCountry" runat="server" MaxLength="50" /></td></tr>
    <tr><td>Description:</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="5" Columns="40" /></td></tr>
    <tr><td>Who may see it:</td><td><asp:DropDownList ID="ddlPermission" runat="server">
        <asp:ListItem Value="1" Text="Everyone (public)" /><asp:ListItem Value="2" Text="Members only" /><asp:ListItem Value="3" Text="Only me (private)" />
    </asp:DropDownList></td></tr>
</table>
<asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
