<%@ Page Language="C#" Inherits="Login_verify" %>
<%@ Register TagPrefix="uc" TagName="TopMenu" Src="TopMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="LoginAndSignup" Src="LoginAndSignup.ascx" %>
<%@ Register TagPrefix="uc" TagName="Footer" Src="Footer.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Log in</title></head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="scriptManager1" runat="server" />
<uc:TopMenu ID="TopMenu" runat="server" status="login" />
<asp:UpdateProgress ID="updateProgress1" runat="server"><ProgressTemplate>Please wait...</ProgressTemplate></asp:UpdateProgress>
<h2>Log in or sign up</h2>
<uc:LoginAndSignup ID="LoginAndSignup" runat="server" />
<uc:Footer ID="Footer" runat="server" />
</form>
</body>
</html>
