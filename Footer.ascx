<%@ Control Language="C#" Inherits="Footer" %>
<hr />
<div><asp:LinkButton ID="lnkTerms" runat="server" OnClick="lnkTerms_Click" Text="Terms of use" /></div>
