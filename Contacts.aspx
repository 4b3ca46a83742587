<%@ Page Language="C#" Inherits="Contacts" EnableEventValidation="false" %>
<%-- Event validation is off: "Add contact to..." at the top raises its change before the checked rows
     raise theirs, and its handler binds the list again; Mono then validates each checkbox's change
     under the name it has once out of the list, and refuses the postback. --%>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Contacts</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<h2>Contacts</h2>
<div>
    <asp:TextBox ID="txtSearchContactsTop" runat="server" MaxLength="50" />
    <asp:Button ID="btnSearchContactsTop" runat="server" Text="Search" OnClick="btnSearchContactsTop_Click" />
</div>
<div>
    <asp:Button ID="btnComposeTop" runat="server" Text="Compose" OnClick="btnCompose_Click" />
    <asp:Button ID="btnDeleteTop" runat="server" Text="Delete" OnClick="btnDelete_Click" />
    <asp:Button ID="btnCreateContactTop" runat="server" Text="Create contact" OnClick="btnCreateContact_Click" />
    <asp:DropDownList ID="ddlAddContactToTop" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAddContactToTop_SelectedIndexChanged" />
    <asp:Label ID="lblTrackerTop" runat="server" />
</div>
<asp:Label ID="lblErrorMessageTop" runat="server" />
<asp:Label ID="lblSuccessMessageTop" runat="server" />
<asp:DataGrid ID="dgContacts" runat="server" DataKeyField="ContactId" AutoGenerateColumns="false" ShowHeader="false" GridLines="None" OnSelectedIndexChanged="dgContacts_SelectedIndexChanged">
    <Columns>
        <asp:TemplateColumn>
            <ItemTemplate>
                <input type="checkbox" id="chkSelect" runat="server" value='<%# SetChkValue(Convert.ToInt32(Eval("IsGroup")), Convert.ToInt64(Eval("Num"))) %>' />
                <asp:Label ID="lblIsGroup" runat="server" Visible="false" Text='<%# Eval("IsGroup") %>' />
                <asp:Label ID="lblName" runat="server" Visible="false" Text='<%# Eval("NickName") %>' />
                <asp:Label ID="lblEmailAddress" runat="server" Visible="false" Text='<%# Eval("EMail") %>' />
                <asp:Label ID="lblNum" runat="server" Visible="false" Text='<%# Eval("Num") %>' />
            </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate>
                <asp:LinkButton ID="lnkSelect" runat="server" CommandName="Select" CausesValidation="false" Text='<%# Truncate(Eval("NickName").ToString(), 30, 0, Convert.ToInt32(Eval("IsGroup")), Convert.ToInt64(Eval("Num"))) %>' />
            </ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate><%# Truncate(Eval("EMail").ToString(), 40, 1, Convert.ToInt32(Eval("IsGroup")), Convert.ToInt64(Eval("Num"))) %></ItemTemplate>
        </asp:TemplateColumn>
        <asp:TemplateColumn>
            <ItemTemplate><%# DisplayViewProfile(Eval("UserId").ToString()) %></ItemTemplate>
        </asp:TemplateColumn>
    </Columns>
</asp:DataGrid>
<asp:Label ID="lblMessage" runat="server" Visible="false" />
<div>
    <asp:TextBox ID="txtSearchContactsBottom" runat="server" MaxLength="50" />
    <asp:Button ID="btnSearchContactsBottom" runat="server" Text="Search" OnClick="btnSearchContactsBottom_Click" />
</div>
<div>
    <asp:Button ID="btnComposeBottom" runat="server" Text="Compose" OnClick="btnCompose_Click" />
    <asp:Button ID="btnDeleteBottom" runat="server" Text="Delete" OnClick="btnDelete_Click" />
    <asp:Button ID="btnCreateContactBottom" runat="server" Text="Create contact" OnClick="btnCreateContact_Click" />
    <asp:DropDownList ID="ddlAddContactToBottom" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlAddContactToBottom_SelectedIndexChanged" />
    <asp:Label ID="lblTrackerBottom" runat="server" />
</div>
<asp:Label ID="lblErrorMessageBottom" runat="server" />
<asp:Label ID="lblSuccessMessageBottom" runat="server" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
