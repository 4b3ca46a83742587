<%@ Page Language="C#" Inherits="Public" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Public profiles</title></head>
<body>
<form id="form1" runat="server">
<%-- Partial rendering is off: each postback renders the whole page, so the list, the counts and the messages always agree. --%>
<asp:ScriptManager ID="scriptManager1" runat="server" EnablePartialRendering="false" />
<!-- #include file="SessionPopup.inc" -->
<input type="hidden" id="rowNum" runat="server" value="-1" />
<input type="hidden" id="userId" runat="server" value="0" />
<input type="hidden" id="fullName" runat="server" />
<input type="hidden" id="eMail" runat="server" />
<input type="hidden" id="tabNum" runat="server" value="0" />
<uc:TopMenu ID="TopMenu" runat="server" />
<ul>
    <li <%= liProfles %>><asp:LinkButton ID="lnkProfles" runat="server" Text="Profiles" OnClick="lnkProfles_Click" /></li>
    <% if (Session["UserID"] != null) { %>
    <li <%= liFavorites %>><asp:LinkButton ID="lnkFavorites" runat="server" Text="Favorites" OnClick="lnkFavorites_Click" /></li>
    <% } %>
</ul>
<asp:UpdatePanel ID="updatePanelTop" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:Button ID="btnAddToFavoritesTop" runat="server" Text="Add to Favorites" OnClick="btnAddToFavorites_Click" />
        <asp:Button ID="btnRemoveFromFavoritesTop" runat="server" Text="Remove from Favorites" OnClick="btnRemoveFromFavorites_Click" />
        <asp:Label ID="lblShowRecordsTop" runat="server" />
        <div><asp:Label ID="lblErrorMessageTop" runat="server" /><asp:Label ID="lblSuccessMessageTop" runat="server" /></div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelPublics" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:DataList ID="dlProfiles" runat="server" DataKeyField="UserId" OnSelectedIndexChanged="dlProfiles_SelectedIndexChanged">
            <ItemTemplate>
                <div id="row<%# Container.ItemIndex %>" onclick="selectRow(<%# Container.ItemIndex %>);">
                    <input type="checkbox" id="chkSelect" runat="server" onclick="event.cancelBubble = true;" />
                    <span id="tdDisplayName" runat="server" class="name"><%# HttpUtility.HtmlEncode(Eval("DisplayName").ToString()) %></span>
                    <span id="tdUserId" runat="server" class="uid" style="display:none"><%# Eval("UserId") %></span>
                    <%-- The address is only needed to compose, which members alone can do. --%>
                    <span class="mail" style="display:none"><%# Session["UserID"] == null ? "" : HttpUtility.HtmlEncode(Eval("EMail").ToString()) %></span>
                    <asp:LinkButton ID="lnkSelect" runat="server" CommandName="Select" Text="View profile" />
                </div>
            </ItemTemplate>
        </asp:DataList>
        <div>
            <asp:LinkButton ID="lnkPrevBottom" runat="server" Text="Prev" OnClick="lnkPrev_Click" OnClientClick="changePage();" />
            <asp:PlaceHolder ID="linkButtons" runat="server" />
            <asp:LinkButton ID="lnkNextBottom" runat="server" Text="Next" OnClick="lnkNext_Click" OnClientClick="changePage();" />
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelRight" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:Label ID="lblMessage" runat="server" />
        <div id="divDetail" style="display:none">
            <h3 id="detailName"></h3>
            <asp:Button ID="btnComposeDetailTop" runat="server" Text="Compose" OnClick="btnComposeDetail_Click" />
            <asp:Button ID="btnAddToFavoritesDetailTop" runat="server" Text="Add to Favorites" CssClass="add" OnClick="btnAddToFavoritesDetail_Click" />
            <asp:Button ID="btnRemoveFromFavoritesDetailTop" runat="server" Text="Remove from Favorites" CssClass="remove" OnClick="btnRemoveFromFavoritesDetail_Click" />
            <asp:UpdatePanel ID="updatePanelDetailMessageTop" runat="server" UpdateMode="Conditional">
                <ContentTemplate><asp:Label ID="lblErrorMessageDetailTop" runat="server" /><asp:Label ID="lblSuccessMessageDetailTop" runat="server" /></ContentTemplate>
            </asp:UpdatePanel>
            <asp:Button ID="btnComposeDetailBottom" runat="server" Text="Compose" OnClick="btnComposeDetail_Click" />
            <asp:Button ID="btnAddToFavoritesDetailBottom" runat="server" Text="Add to Favorites" CssClass="add" OnClick="btnAddToFavoritesDetail_Click" />
            <asp:Button ID="btnRemoveFromFavoritesDetailBottom" runat="server" Text="Remove from Favorites" CssClass="remove" OnClick="btnRemoveFromFavoritesDetail_Click" />
            <asp:UpdatePanel ID="updatePanelDetailMessageBottom" runat="server" UpdateMode="Conditional">
                <ContentTemplate><asp:Label ID="lblErrorMessageDetailBottom" runat="server" /><asp:Label ID="lblSuccessMessageDetailBottom" runat="server" /></ContentTemplate>
            </asp:UpdatePanel>
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelBottom" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:Button ID="btnAddToFavoritesBottom" runat="server" Text="Add to Favorites" OnClick="btnAddToFavorites_Click" />
        <asp:Button ID="btnRemoveFromFavoritesBottom" runat="server" Text="Remove from Favorites" OnClick="btnRemoveFromFavorites_Click" />
        <asp:Label ID="lblShowRecordsBottom" runat="server" />
        <div><asp:Label ID="lblErrorMessageBottom" runat="server" /><asp:Label ID="lblSuccessMessageBottom" runat="server" /></div>
    </ContentTemplate>
</asp:UpdatePanel>
<uc:Footer ID="Footer" runat="server" />
<script type="text/javascript">
// A row click selects the profile: the hidden fields get its row, id, name and address, and the detail shows it.
function selectRow(i) {
    var row = document.getElementById('row' + i);
    if (!row) return;
    var span = function (c) { return row.querySelector('.' + c).textContent; };
    document.getElementById('rowNum').value = i;
    document.getElementById('userId').value = span('uid');
    document.getElementById('fullName').value = span('name');
    document.getElementById('eMail').value = span('mail');
    document.getElementById('detailName').innerText = span('name');
    var favorites = document.getElementById('tabNum').value == '1';
    var buttons = document.getElementById('divDetail').getElementsByTagName('input');
    for (var j = 0; j < buttons.length; j++) {
        if (buttons[j].className == 'add') buttons[j].style.display = favorites ? 'none' : '';
        if (buttons[j].className == 'remove') buttons[j].style.display = favorites ? '' : 'none';
    }
    document.getElementById('divDetail').style.display = '';
}
// Another page of the list has other rows: the selection is cleared.
function changePage() {
    document.getElementById('rowNum').value = '-1';
    document.getElementById('userId').value = '0';
    document.getElementById('divDetail').style.display = 'none';
}
selectRow(document.getElementById('rowNum').value);
</script>
</form>
</body>
</html>
