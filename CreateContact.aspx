<%@ Page Language="C#" Inherits="CreateContact" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Create contact</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<asp:UpdateProgress ID="updateProgress1" runat="server"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
<h2>Create a contact</h2>
<asp:UpdatePanel ID="updatePanelCreateContact" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelContact" runat="server">
            <table>
                <tr>
                    <td>Name:</td>
                    <td>
                        <asp:TextBox ID="txtName" runat="server" MaxLength="50" />
                        <%-- Off: the code takes an empty name from the e-mail address. --%>
                        <compat:RequiredFieldValidator ID="valRequiredName" runat="server" ControlToValidate="txtName" ValidationGroup="Contact" Display="Dynamic" Enabled="false" ErrorMessage="Please enter a name." />
                    </td>
                </tr>
                <tr>
                    <td>E-mail:</td>
                    <td>
                        <asp:TextBox ID="txtEmail" runat="server" MaxLength="50" />
                        <compat:RequiredFieldValidator ID="valRequiredEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="Contact" Display="Dynamic" ErrorMessage="Please enter an e-mail address." />
                        <compat:RegularExpressionValidator ID="valRegExEmail" runat="server" ControlToValidate="txtEmail" ValidationGroup="Contact" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail address." />
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnCreateContact" runat="server" Text="Create contact" ValidationGroup="Contact" OnClick="btnCreateContact_Click" /></td>
                </tr>
            </table>
            <asp:Label ID="lblErrorMessageContact" runat="server" />
            <asp:Label ID="lblSuccessMessageContact" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<h2>Create a group</h2>
<asp:UpdatePanel ID="updatePanelCreateGroup" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelGroup" runat="server">
            <table>
                <tr>
                    <td>Group name:</td>
                    <td>
                        <asp:TextBox ID="txtGroupName" runat="server" MaxLength="50" />
                        <compat:RequiredFieldValidator ID="valRequiredGroupName" runat="server" ControlToValidate="txtGroupName" ValidationGroup="Group" Display="Dynamic" ErrorMessage="Please enter a group name." />
                    </td>
                </tr>
                <tr>
                    <td>E-mail addresses:</td>
                    <td>
                        <asp:TextBox ID="txtAddContacts" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
                        <compat:RegularExpressionValidator ID="valRegExAddContact" runat="server" ControlToValidate="txtAddContacts" ValidationGroup="Group" Display="Dynamic" ValidationExpression="\s*\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*(\s*[,;]\s*\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*)*\s*[,;]?\s*" ErrorMessage="Please enter valid e-mail addresses, separated by commas or semicolons." />
                        <div>Separate the addresses with commas or semicolons.</div>
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnCreateGroup" runat="server" Text="Create group" ValidationGroup="Group" OnClick="btnCreateGroup_Click" /></td>
                </tr>
            </table>
            <asp:Label ID="lblErrorMessageGroup" runat="server" />
            <asp:Label ID="lblSuccessMessageGroup" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
