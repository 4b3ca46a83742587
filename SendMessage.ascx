<%@ Control Language="C#" Inherits="SendMessage" %>
<table>
    <tr>
        <td><asp:Label ID="lblRecipient" runat="server" /></td>
        <td>
            <asp:TextBox ID="txtTo" runat="server" Columns="60" />
            <div id="toDesc" runat="server">For example: "Name" &lt;a@b.c&gt;, d@e.f; separate addresses with , or ;</div>
            <div id="divDisplayName" runat="server" visible="false"></div>
        </td>
    </tr>
    <tr>
        <td>Video:</td>
        <%-- The Flash recorder would sit here and record to this name on the media server. --%>
        <td>Recording to <span id="recordName">v<%= TmpFile %></span></td>
    </tr>
    <tr>
        <td>Message:</td>
        <td>
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="6" Columns="60" />
            <div id="divCountDown" runat="server"></div>
        </td>
    </tr>
    <tr>
        <td></td>
        <td>
            <asp:Button ID="btnSend" runat="server" Text="Send" OnClick="btnSend_Click" />
            <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" CausesValidation="false" />
        </td>
    </tr>
</table>
<asp:Label ID="lblErrorMessage" runat="server" />
<asp:Label ID="lblSuccessMessage" runat="server" />
