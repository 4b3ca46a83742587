<%@ Control Language="C#" Inherits="TopMenu" %>
<div id="topMenu">
    <asp:Label ID="lblWelcome" runat="server" Text="Welcome, " /><asp:LinkButton ID="lnkViewProfile" runat="server" Text="View profile" OnClick="ViewProfile_Click" CausesValidation="false" /><asp:Label ID="lblViewProfileSeperate" runat="server" Text=" | " />
    <asp:LinkButton ID="lnkHome" runat="server" Text="Home" OnClick="Home_Click" CausesValidation="false" /><asp:Label ID="lblHomeSeperate" runat="server" Text=" | " />
    <asp:LinkButton ID="lnkEditProfile" runat="server" Text="Edit profile" OnClick="EditProfile_Click" CausesValidation="false" /><asp:Label ID="lblEditProfileSeperate" runat="server" Text=" | " />
    <asp:LinkButton ID="lnkContacts" runat="server" Text="Contacts" OnClick="Contacts_Click" CausesValidation="false" /><asp:Label ID="lblContactsSeperate" runat="server" Text=" | " />
    <asp:LinkButton ID="lnkPublic" runat="server" Text="Public" OnClick="Public_Click" CausesValidation="false" /><asp:Label ID="lblLogoutSeperate" runat="server" Text=" | " />
    <asp:LinkButton ID="lnkLogout" runat="server" Text="Logout" OnClick="Logout_Click" CausesValidation="false" />
</div>
<hr />
