<%@ Page Language="C#" Inherits="_Default" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Messages</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<!-- #include file="SessionPopup.inc" -->
<uc:TopMenu ID="TopMenu" runat="server" />
<%-- The open row: a row click fills these; the server resets rowNum to -1 (or, on return, to the row of BackSel). --%>
<asp:UpdatePanel ID="updatePanelState" runat="server">
    <ContentTemplate>
        <input type="hidden" id="tabNum" runat="server" value="0" />
        <input type="hidden" id="rowNum" runat="server" value="-1" />
        <input type="hidden" id="messageId" runat="server" value="0" />
        <input type="hidden" id="fullName" runat="server" />
        <input type="hidden" id="eMail" runat="server" />
        <input type="hidden" id="file" runat="server" />
    </ContentTemplate>
</asp:UpdatePanel>
<%-- Tabs switch with a full postback; the panel only refreshes the unread counts after list actions. --%>
<asp:UpdatePanel ID="updatePanelTabs" runat="server">
    <Triggers>
        <asp:PostBackTrigger ControlID="lnkAll" />
        <asp:PostBackTrigger ControlID="lnkSent" />
        <asp:PostBackTrigger ControlID="lnkJunk" />
    </Triggers>
    <ContentTemplate>
        <ul id="tabs">
            <li <%= liAll %>><asp:LinkButton ID="lnkAll" runat="server" Text="Inbox" OnClick="lnkAll_Click" /></li>
            <li <%= liSent %>><asp:LinkButton ID="lnkSent" runat="server" Text="Sent" OnClick="lnkSent_Click" /></li>
            <li <%= liJunk %>><asp:LinkButton ID="lnkJunk" runat="server" Text="Junk" OnClick="lnkJunk_Click" /></li>
        </ul>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelTop" runat="server">
    <ContentTemplate>
        <asp:Button ID="btnNewTop" runat="server" Text="New" OnClick="btnNew_Click" />
        <asp:Button ID="btnDeleteTop" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        <asp:Button ID="btnJunkTop" runat="server" Text="Junk" OnClick="btnJunk_Click" />
        <asp:Label ID="lblShowRecordsTop" runat="server" />
        <div><asp:Label ID="lblErrorMessageTop" runat="server" /><asp:Label ID="lblSuccessMessageTop" runat="server" /></div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelMessages" runat="server" UpdateMode="Conditional">
    <Triggers>
        <asp:AsyncPostBackTrigger ControlID="btnDeleteTop" EventName="Click" />
        <asp:AsyncPostBackTrigger ControlID="btnJunkTop" EventName="Click" />
        <asp:AsyncPostBackTrigger ControlID="btnDeleteBottom" EventName="Click" />
        <asp:AsyncPostBackTrigger ControlID="btnJunkBottom" EventName="Click" />
    </Triggers>
    <ContentTemplate>
        <h3><%= FromOrTo %></h3>
        <asp:DataList ID="dlMessages" runat="server" DataKeyField="MessageId" OnSelectedIndexChanged="dlMessages_SelectedIndexChanged">
            <ItemTemplate>
                <div id="row<%# Container.ItemIndex %>" onclick="openRow(<%# Container.ItemIndex %>)"
                    data-id="<%# Eval("MessageId") %>" data-name="<%# Server.HtmlEncode(Eval("FullName").ToString()) %>"
                    data-email="<%# Server.HtmlEncode(Eval("EMail").ToString()) %>" data-file="<%# Eval("File") %>"
                    data-filename="<%# Server.HtmlEncode(Eval("FileName").ToString()) %>" data-date="<%# Eval("Date") %>"
                    data-text="<%# Server.HtmlEncode(Eval("Text").ToString()) %>"
                    data-add="AddContact.aspx?id=<%# new Crypto().EncryptByTripleDES(Eval("FullName") + "\n" + Eval("EMail")) %>">
                    <input type="checkbox" id="chkSelect" runat="server" onclick="event.stopPropagation()" />
                    <asp:LinkButton ID="lnkName" runat="server" CommandName="Select" Text='<%# Server.HtmlEncode(Eval("FullName").ToString()) %>' />
                    <asp:Label ID="lblUserId" runat="server" Text='<%# Eval("UserId") %>' style="display:none" />
                    <%# Eval("Date") %>
                    <%# Server.HtmlEncode(Eval("Text").ToString()) %>
                    <%# (bool)Eval("IsRead") ? "" : "<b class=\"unread\">(unread)</b>" %>
                </div>
            </ItemTemplate>
        </asp:DataList>
        <asp:Label ID="lblMessage" runat="server" />
        <asp:Button ID="btnNewNoMessage" runat="server" Text="New" OnClick="btnNew_Click" Visible="false" />
        <asp:Label ID="lblSpacer" runat="server" />
        <div>
            <asp:LinkButton ID="lnkPrevBottom" runat="server" Text="Prev" OnClick="lnkPrev_Click" OnClientClick="changePage();" Visible="false" />
            <asp:PlaceHolder ID="linkButtons" runat="server" />
            <asp:LinkButton ID="lnkNextBottom" runat="server" Text="Next" OnClick="lnkNext_Click" OnClientClick="changePage();" Visible="false" />
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
<asp:UpdatePanel ID="updatePanelBottom" runat="server">
    <ContentTemplate>
        <asp:Button ID="btnNewBottom" runat="server" Text="New" OnClick="btnNew_Click" />
        <asp:Button ID="btnDeleteBottom" runat="server" Text="Delete" OnClick="btnDelete_Click" />
        <asp:Button ID="btnJunkBottom" runat="server" Text="Junk" OnClick="btnJunk_Click" />
        <asp:Label ID="lblShowRecordsBottom" runat="server" />
        <div><asp:Label ID="lblErrorMessageBottom" runat="server" /><asp:Label ID="lblSuccessMessageBottom" runat="server" /></div>
    </ContentTemplate>
</asp:UpdatePanel>
<%-- The open message; the Flash player would sit where the video file is named. --%>
<asp:UpdatePanel ID="updatePanelDetail" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <div><asp:Label ID="lblErrorMessage" runat="server" /><asp:Label ID="lblSuccessMessage" runat="server" /></div>
        <div id="detail" style="display:none">
            <div>
                <asp:Button ID="btnNewDetailTop" runat="server" Text="New" OnClick="btnNew_Click" />
                <asp:Button ID="btnDeleteDetailTop" runat="server" Text="Delete" OnClick="btnDeleteDetail_Click" />
                <asp:Button ID="btnReplyDetailTop" runat="server" Text="Reply" OnClick="btnReplyDetail_Click" />
                <asp:Button ID="btnForwardDetailTop" runat="server" Text="Forward" OnClick="btnForwardDetail_Click" />
                <asp:Button ID="btnJunkDetailTop" runat="server" Text="Junk" OnClick="btnJunkDetail_Click" CssClass="junkDetail" />
            </div>
            <p><%= FromOrTo %> <span id="detailName"></span> <a id="detailAddContact" href="#">Add to contacts</a></p>
            <p>Date: <span id="detailDate"></span></p>
            <p>Video: <span id="detailVideo"></span></p>
            <p id="detailText"></p>
            <div>
                <asp:Button ID="btnNewDetailBottom" runat="server" Text="New" OnClick="btnNew_Click" />
                <asp:Button ID="btnDeleteDetailBottom" runat="server" Text="Delete" OnClick="btnDeleteDetail_Click" />
                <asp:Button ID="btnReplyDetailBottom" runat="server" Text="Reply" OnClick="btnReplyDetail_Click" />
                <asp:Button ID="btnForwardDetailBottom" runat="server" Text="Forward" OnClick="btnForwardDetail_Click" />
                <asp:Button ID="btnJunkDetailBottom" runat="server" Text="Junk" OnClick="btnJunkDetail_Click" CssClass="junkDetail" />
            </div>
        </div>
    </ContentTemplate>
</asp:UpdatePanel>
<script type="text/javascript">
function byId(id) { return document.getElementById(id); }
// A row click: fills the hidden fields the buttons post and shows the message in the detail.
function openRow(i) {
    var r = byId('row' + i);
    if (!r) { changePage(); return; }
    var a = function (n) { return r.getAttribute('data-' + n); };
    byId('rowNum').value = i;
    byId('messageId').value = a('id');
    byId('fullName').value = a('name');
    byId('eMail').value = a('email');
    byId('file').value = a('file');
    byId('detailName').textContent = a('name') + (a('email') && a('email') != a('name') ? ' <' + a('email') + '>' : '');
    byId('detailAddContact').href = a('add');
    byId('detailDate').textContent = a('date');
    byId('detailVideo').textContent = a('filename') + '.flv';
    byId('detailText').textContent = a('text');
    // Sent messages have no Junk; in Junk the button moves the message back.
    var tab = byId('tabNum').value, junk = document.querySelectorAll('.junkDetail');
    for (var j = 0; j < junk.length; j++) {
        junk[j].style.display = tab == '1' ? 'none' : '';
        junk[j].value = tab == '2' ? 'Not junk' : 'Junk';
    }
    byId('detail').style.display = '';
}
// Paging and list changes close the open row.
function changePage() {
    byId('rowNum').value = '-1';
    byId('detail').style.display = 'none';
}
// After each load, full or partial, the detail follows rowNum as the server left it.
function pageLoad() {
    var i = byId('rowNum').value;
    if (i != '-1') openRow(i); else changePage();
}
</script>
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
