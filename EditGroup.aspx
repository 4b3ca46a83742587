<%@ Page Language="C#" Inherits="ASP.EditGroup" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Edit group</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<asp:UpdateProgress ID="updateProgress1" runat="server"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
<h2>Edit group</h2>
<asp:UpdatePanel ID="updatePanelButtonTop" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelButtonTop" runat="server">
            <asp:Label ID="lblErrorMessageTop" runat="server" />
            <asp:Label ID="lblSuccessMessageTop" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<div>
    <asp:Button ID="btnComposeTop" runat="server" Text="Compose" CausesValidation="false" OnClick="btnCompose_Click" />
    <asp:Button ID="btnRemoveTop" runat="server" Text="Remove from group" CausesValidation="false" OnClick="btnRemove_Click" />
    <asp:Button ID="btnDeleteTop" runat="server" Text="Delete group" CausesValidation="false" OnClick="btnDelete_Click" />
</div>
<%-- Save posts the whole page: it refreshes the member list below as well. --%>
<asp:UpdatePanel ID="updatePanelAddContacts" runat="server">
    <Triggers><asp:PostBackTrigger ControlID="btnSave" /></Triggers>
    <ContentTemplate>
        <asp:Panel ID="panelAddContacts" runat="server">
            <table>
                <tr>
                    <td>Group name:</td>
                    <td>
                        <asp:TextBox ID="txtGroupName" runat="server" MaxLength="50" />
                        <compat:RequiredFieldValidator ID="valRequiredGroupName" runat="server" ControlToValidate="txtGroupName" ValidationGroup="Group" Display="Dynamic" ErrorMessage="Please enter a group name." />
                    </td>
                </tr>
                <tr>
                    <td>Add e-mail addresses:</td>
                    <td>
                        <asp:TextBox ID="txtAddContacts" runat="server" TextMode="MultiLine" Rows="3" Columns="50" />
                        <compat:RegularExpressionValidator ID="valRegExAddContact" runat="server" ControlToValidate="txtAddContacts" ValidationGroup="Group" Display="Dynamic" ValidationExpression="\s*\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*(\s*[,;]\s*\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*)*\s*[,;]?\s*" ErrorMessage="Please enter valid e-mail addresses, separated by commas or semicolons." />
                        <div>Separate the addresses with commas or semicolons.</div>
                    </td>
                </tr>
                <tr>
                    <td></td>
                    <td><asp:Button ID="btnSave" runat="server" Text="Save" ValidationGroup="Group" OnClick="btnSave_Click" /></td>
                </tr>
            </table>
            <asp:Label ID="lblErrorMessageGroup" runat="server" />
            <asp:Label ID="lblSuccessMessageGroup" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:Label ID="lblTrackerTop" runat="server" />
<asp:DataGrid ID="dgContacts" runat="server" DataKeyField="ContactId" AutoGenerateColumns="false" ShowHeader="false" GridLines="None">
    <Columns>
        <asp:TemplateColumn>
            <ItemTemplate>
                <input type="checkbox" id="chkSelect" runat="server" />
                <asp:Label ID="lblName" runat="server" Visible="false" Text='<%# Eval("NickName") %>' />
                <asp:Label ID="lblEmail" runat="server" Visible="false" Text='<%# Eval("EMail") %>' />
            </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate><%# HttpUtility.HtmlEncode(Truncate(Eval("NickName").ToString(), 30)) %></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate><%# HttpUtility.HtmlEncode(Truncate(Eval("EMail").ToString(), 40)) %></ItemTemplate>
        </asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<asp:Label ID="lblMessage" runat="server" Visible="false" />
<div>
    <asp:Button ID="btnComposeBottom" runat="server" Text="Compose" CausesValidation="false" OnClick="btnCompose_Click" />
    <asp:Button ID="btnRemoveBottom" runat="server" Text="Remove from group" CausesValidation="false" OnClick="btnRemove_Click" />
    <asp:Button ID="btnDeleteBottom" runat="server" Text="Delete group" CausesValidation="false" OnClick="btnDelete_Click" />
    <asp:Label ID="lblTrackerBottom" runat="server" />
</div>
<asp:UpdatePanel ID="updatePanelButtonBottom" runat="server">
    <ContentTemplate>
        <asp:Panel ID="panelButtonBottom" runat="server">
            <asp:Label ID="lblErrorMessageBottom" runat="server" />
            <asp:Label ID="lblSuccessMessageBottom" runat="server" />
        </asp:Panel>
    </ContentTemplate>
</asp:UpdatePanel>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
