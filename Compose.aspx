<%@ Page Language="C#" Inherits="Compose" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="SendMessage" Src="SendMessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Compose</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<%-- The recorder sets the number of its recording here. --%>
<input type="hidden" id="fileCount" runat="server" />
<h2>New video message</h2>
<p>Address book:
    <asp:DropDownList ID="ddlHiddenContacts" runat="server" onchange="addContact(this)">
        <asp:ListItem Value="" Text="(add a contact or group to the addresses)" />
    </asp:DropDownList>
</p>
<uc:SendMessage ID="SendMessage1" runat="server" />
<script type="text/javascript">
// Each item is "isGroup,name" with the e-mail list as value: a contact is added as "name" <e-mail>,
// a group as its members' addresses.
function addContact(list) {
    var o = list.options[list.selectedIndex], to = document.getElementById('SendMessage1_txtTo');
    if (!o || !o.value || !to) return;
    var name = o.text.substring(o.text.indexOf(',') + 1);
    var add = o.text.charAt(0) == '0' ? '"' + name + '" <' + o.value + '>' : o.value;
    var was = to.value.replace(/[\s,;]+$/, '');
    to.value = was + (was ? ', ' : '') + add;
    list.selectedIndex = 0;
}
</script>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
