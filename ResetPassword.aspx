<%@ Page Language="C#" Inherits="ASP.ResetPassword" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Reset password</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<input type="hidden" id="cookieexists" runat="server" value="false" />
<uc:TopMenu ID="TopMenu" runat="server" />
<asp:UpdateProgress ID="updateProgress1" runat="server"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
<h2>Reset password</h2>
<asp:UpdatePanel ID="updatePanelForgotPassword" runat="server">
    <ContentTemplate>
        <asp:Panel ID="PanelForgotPassword" runat="server">
            <p>Enter the e-mail address you signed up with. A new password will be sent to it.</p>
            <table>
                <tr>
                    <td>E-mail:</td>
                    <td>
                        <asp:TextBox ID="txtEmail" runat="server" MaxLength="50" />
                        <compat:RequiredFieldValidator ID="valRequiredEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ErrorMessage="Please enter your e-mail address." />
                        <compat:RegularExpressionValidator ID="valRegExEmail" runat="server" ControlToValidate="txtEmail" Display="Dynamic" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Please enter a valid e-mail address." />
                    </td>
                </tr>
                <tr>
                    <td colspan="2">
                        <asp:Label ID="lblPicture" runat="server" Text="Type the code shown in the picture:" />
                        <%-- A new address each time the panel renders, so a partial postback loads a new picture. --%>
                        <table id="tblPicture" runat="server">
                            <tr><td><img src="JpegImage.aspx?<%= DateTime.Now.Ticks %>" alt="Picture code" /></td></tr>
                        </table>
                    </td>
                </tr>
                <tr>
                    <td><asp:Label ID="lblChar" runat="server" Text="Code:" /></td>
                    <td>
                        <asp:TextBox ID="txtChar" runat="server" MaxLength="6" />
                        <compat:RequiredFieldValidator ID="valRequiredChar" runat="server" ControlToValidate="txtChar" Display="Dynamic" ErrorMessage="Please enter the code." />
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnResetPassword" runat="server" Text="Reset password" OnClick="btnResetPassword_Click" /></td>
                </tr>
            </table>
            <asp:Label ID="lblErrorMessage" runat="server" />
            <asp:Label ID="lblSuccessMessage" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
