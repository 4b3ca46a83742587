<%@ Page Language="C#" Inherits="EditContact" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Edit contact</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<asp:UpdateProgress ID="updateProgress1" runat="server"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
<h2>Edit contact</h2>
<asp:UpdatePanel ID="updatePanelButtonTop" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelButtonTop" runat="server">
            <asp:Label ID="lblErrorMessageTop" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<div>
    <asp:Button ID="btnComposeTop" runat="server" Text="Compose" CausesValidation="false" OnClick="btnCompose_Click" />
    <asp:Button ID="btnDeleteTop" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
    <asp:Button ID="btnBackToTop" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
</div>
<asp:LinkButton ID="lnkViewProfile" runat="server" Text="View profile" CausesValidation="false" Visible="false" OnClick="lnkViewProfile_Click" />
<asp:UpdatePanel ID="updatePanelEditContact" runat="server">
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
                    <td>
                        <asp:Button ID="btnSave" runat="server" Text="Save" ValidationGroup="Contact" OnClick="btnSave_Click" />
                        <asp:Button ID="btnBackTo" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
                    </td>
                </tr>
            </table>
            <asp:Label ID="lblErrorMessageContact" runat="server" />
            <asp:Label ID="lblSuccessMessageContact" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<div>
    <asp:Button ID="btnComposeBottom" runat="server" Text="Compose" CausesValidation="false" OnClick="btnCompose_Click" />
    <asp:Button ID="btnDeleteBottom" runat="server" Text="Delete" CausesValidation="false" OnClick="btnDelete_Click" />
    <asp:Button ID="btnBackToBottom" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
</div>
<asp:UpdatePanel ID="updatePanelButtonBottom" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelButtonBottom" runat="server">
            <asp:Label ID="lblErrorMessageBottom" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
