<%@ Control Language="C#" Inherits="LoginAndSignup" %>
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
        <td>Password:</td>
        <td>
            <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" MaxLength="50" />
            <compat:RequiredFieldValidator ID="valRequiredPassword" runat="server" ControlToValidate="txtPassword" Display="Dynamic" ErrorMessage="Please enter your password." />
        </td>
    </tr>
    <tr>
        <td colspan="2">
            <asp:Label ID="lblPicture" runat="server" Visible="false" Text="Type the code shown in the picture:" />
            <table id="tblPicture" runat="server" visible="false">
                <tr><td><img src="JpegImage.aspx" alt="Picture code" /></td></tr>
            </table>
        </td>
    </tr>
    <tr>
        <td><asp:Label ID="lblChar" runat="server" Visible="false" Text="Code:" /></td>
        <td>
            <asp:TextBox ID="txtChar" runat="server" Visible="false" MaxLength="6" />
            <asp:Label ID="lblCharRequired" runat="server" Visible="false" Text="*" />
            <compat:RequiredFieldValidator ID="valRequiredChar" runat="server" ControlToValidate="txtChar" Enabled="false" Display="Dynamic" ErrorMessage="Please enter the code." />
        </td>
    </tr>
    <tr>
        <td></td>
        <td>
            <asp:Button ID="btnLogin" runat="server" Text="Log in" OnClick="btnLogin_Click" />
            <asp:Button ID="btnSignup" runat="server" Text="Sign up" OnClick="btnSignup_Click" />
        </td>
    </tr>
    <tr>
        <td></td>
        <td>
            <asp:LinkButton ID="lnkForgotPassword" runat="server" Text="Forgot your password?" OnClick="btnForgotPassword_Click" CausesValidation="false" />
            | By signing up you agree to the <asp:LinkButton ID="lnkTerms" runat="server" Text="terms of use" OnClick="lnkTerms_Click" CausesValidation="false" />.
        </td>
    </tr>
</table>
<asp:Label ID="lblErrorMessage" runat="server" />
<input type="hidden" id="timeZone" runat="server" value="0" />
<script type="text/javascript">
document.getElementById('<%= timeZone.ClientID %>').value = new Date().getTimezoneOffset();
</script>
