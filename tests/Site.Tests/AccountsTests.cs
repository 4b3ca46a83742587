/*
 * xUnit tests drive the site through a Browser helper against a shared SiteFixture, covering sign
 * up, log in with the picture code after failed attempts, logout, password reset by mail, the top
 * menu's links and session keep-alive. Each test makes fresh addresses with NewEmail, so tests
 * using the same site never meet an address another test registered. Browser calls chain (SignUp,
 * LogIn, Get, PostBack, LoadPicture), and Page, Html and PictureCode are then read from the
 * browser for the last response or picture.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// xUnit gives every class in the "site" collection the same SiteFixture through the
    /// constructor and does not run these classes in parallel with each other.
    /// </summary>
    [Collection("site")]
    public class AccountsTests
    {
        readonly SiteFixture m_site;

        public AccountsTests(SiteFixture site)
        {
            m_site = site;
        }

        // Sign up signs the member in and TopMenu shows the name before '@'; the same e-mail again is refused.
        [Fact]
        public void SignUpSignsInAndRefusesTheSameEmail()
        {
            string email = m_site.NewEmail("carol");
            Browser b = new Browser(m_site).SignUp(email);
            Assert.Equal("Default.aspx", b.Page);
            // For an address such as carol@x the menu must contain ">carol</a>".
            Assert.Matches(">" + email.Substring(0, email.IndexOf('@')) + "</a>", b.Html);

            Browser again = new Browser(m_site).SignUp(email);
            Assert.Equal("login.aspx", again.Page);
            Assert.Contains("has already been registered", again.Html);
        }

        // The right password logs in, a wrong one fails; after three failures the picture code must match.
        [Fact]
        public void LogInAndPictureCodeAfterThreeFailures()
        {
            string email = m_site.NewEmail("dave");
            new Browser(m_site).SignUp(email);
            // LogIn with no password uses the sign-up password, which the later postbacks send as
            // secret1.
            Assert.Equal("Default.aspx", new Browser(m_site).LogIn(email).Page);

            Browser b = new Browser(m_site).LogIn(email, "wrong");
            Assert.Contains("Login failed", b.Html);
            Assert.DoesNotContain("JpegImage.aspx", b.Html);
            // The failed LogIn above plus these two postbacks make three failures, after which the
            // picture appears.
            for (int i = 0; i < 2; i++)
            {
                b.PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtPassword=wrong");
            }
            Assert.Contains("src=\"JpegImage.aspx\"", b.Html);
            // Loading the page again keeps the count, and the picture with it.
            Assert.NotNull(b.Get("login.aspx").Attribute("LoginAndSignup$txtChar", "name"));

            // The right password fails with no picture loaded, with a wrong code, and with a code already used once.
            b.PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtEmail=" + email, "LoginAndSignup$txtPassword=secret1", "LoginAndSignup$txtChar=000000");
            Assert.Contains("Login failed", b.Html);
            b.LoadPicture().PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtPassword=secret1", "LoginAndSignup$txtChar=abcdef");
            Assert.Contains("Login failed", b.Html);
            // The wrong password here uses up this picture's code, so the next postback fails even
            // though it sends secret1 with the same code.
            b.LoadPicture().PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtPassword=wrong", "LoginAndSignup$txtChar=" + b.PictureCode);
            b.PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtPassword=secret1", "LoginAndSignup$txtChar=" + b.PictureCode);
            Assert.Equal("login.aspx", b.Page);
            Assert.Contains("Login failed", b.Html);

            // A fresh picture's code with the right password finally logs in.
            b.LoadPicture().PostBack("LoginAndSignup$btnLogin", "", "LoginAndSignup$txtPassword=secret1", "LoginAndSignup$txtChar=" + b.PictureCode);
            Assert.Equal("Default.aspx", b.Page);
        }

        // JpegImage.aspx answers a JPEG picture.
        [Fact]
        public void PictureCodeIsAJpeg()
        {
            Browser b = new Browser(m_site).Get("JpegImage.aspx");
            Assert.Equal("image/jpeg", b.ContentType);
            // Every JPEG file starts with the start-of-image marker 0xFF 0xD8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, b.Body.Take(2).ToArray());
        }

        // Logout goes to login.aspx and ends the session; Login_verify.aspx signs out too.
        [Fact]
        public void LogOutEndsTheSession()
        {
            string email = m_site.NewEmail("erin");
            Browser b = new Browser(m_site).SignUp(email);
            b.PostBack("TopMenu$lnkLogout", "");
            Assert.Equal("login.aspx", b.Page);
            // StartsWith allows a query string after Login_verify.aspx on the redirect.
            Assert.StartsWith("Login_verify.aspx", b.Get("Default.aspx").Page);

            b.LogIn(email);
            Assert.Equal("Default.aspx", b.Page);
            // Opening Login_verify.aspx while signed in shows the login form and signs the member
            // out, as the next redirect proves.
            b.Get("Login_verify.aspx");
            Assert.Contains("LoginAndSignup$btnLogin", b.Html);
            Assert.StartsWith("Login_verify.aspx", b.Get("Default.aspx").Page);
        }

        // A known e-mail gets a new password by mail, which then logs in; an unknown one fails.
        [Fact]
        public void ResetPasswordMailsANewPassword()
        {
            string email = m_site.NewEmail("frank");
            new Browser(m_site).SignUp(email);
            Browser b = new Browser(m_site).Get("ResetPassword.aspx").LoadPicture();
            b.PostBack("btnResetPassword", "", "txtEmail=" + email, "txtChar=" + b.PictureCode);
            Assert.Contains("Your new password has been sent", b.Html);
            // Single requires exactly one mail to this address, which holds because NewEmail gives
            // each test its own address.
            string mail = Directory.GetFiles(m_site.MailDir).Select(File.ReadAllText).Single(m => m.Contains("To: " + email));
            string password = Regex.Match(mail, "Your new password is: (\\S+)").Groups[1].Value;
            Assert.Equal("Default.aspx", new Browser(m_site).LogIn(email, password).Page);
            // After the reset the sign-up password no longer works.
            Assert.Contains("Login failed", new Browser(m_site).LogIn(email).Html);

            // An unregistered address fails even with a valid code.
            b.Get("ResetPassword.aspx").LoadPicture().PostBack("btnResetPassword", "", "txtEmail=" + m_site.NewEmail("nobody"), "txtChar=" + b.PictureCode);
            Assert.Contains("Password reset failed", b.Html);
        }

        // Reset needs the code of a loaded picture, and each picture's code serves once.
        [Fact]
        public void ResetPasswordNeedsThePictureCode()
        {
            string email = m_site.NewEmail("gina");
            new Browser(m_site).SignUp(email);
            Browser b = new Browser(m_site).Get("ResetPassword.aspx");
            // No picture has been loaded yet, so the code cannot match.
            b.PostBack("btnResetPassword", "", "txtEmail=" + email, "txtChar=000000");
            Assert.Contains("Password reset failed", b.Html);
            b.LoadPicture().PostBack("btnResetPassword", "", "txtEmail=" + email, "txtChar=abcdef");
            Assert.Contains("Password reset failed", b.Html);
            // Neither failed reset changed the password.
            Assert.Equal("Default.aspx", new Browser(m_site).LogIn(email).Page);

            b.LoadPicture().PostBack("btnResetPassword", "", "txtEmail=" + m_site.NewEmail("nobody"), "txtChar=" + b.PictureCode);
            // The code was already spent on the unknown address above, so this reset for the real
            // address fails.
            b.PostBack("btnResetPassword", "", "txtEmail=" + email, "txtChar=" + b.PictureCode);
            Assert.Contains("Password reset failed", b.Html);
            Assert.Equal("Default.aspx", new Browser(m_site).LogIn(email).Page);
        }

        // The top menu's links lead where their handlers say.
        [Theory]
        [InlineData("TopMenu$lnkHome", "Default.aspx")]
        [InlineData("TopMenu$lnkEditProfile", "EditProfile.aspx")]
        [InlineData("TopMenu$lnkViewProfile", "ViewProfile.aspx?id=")]
        [InlineData("TopMenu$lnkContacts", "Contacts.aspx")]
        [InlineData("TopMenu$lnkPublic", "Public.aspx")]
        public void MenuLinksLeadToTheirPages(string link, string page)
        {
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("hank"));
            // The postback starts from ResetPassword.aspx, so the page reached comes from the
            // link's handler and not from the page the request started on.
            b.Get("ResetPassword.aspx").PostBack(link, "");
            // StartsWith lets ViewProfile.aspx carry the member's id after "id=".
            Assert.StartsWith(page, b.Page);
        }

        // MaintainSession.aspx and the popup's hiddenButton1 postback keep the member signed in.
        [Fact]
        public void SessionIsKept()
        {
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("ivy"));
            Assert.Equal("MaintainSession.aspx", b.Get("MaintainSession.aspx").Page);
            b.Get("Terms.aspx");
            Assert.Contains("Your session is about to expire", b.Html);
            // The popup's OK button posts back hiddenButton1.
            Assert.StartsWith("__doPostBack('hiddenButton1','')", b.Attribute("OkButton", "onclick"));
            b.PostBack("hiddenButton1", "");
            Assert.Equal("Terms.aspx", b.Page);
            // Default.aspx loads without a redirect to Login_verify.aspx, so the member is still
            // signed in.
            Assert.Equal("Default.aspx", b.Get("Default.aspx").Page);
        }
    }
}
