/*
 * Handles the combined login and signup form. Each button validates the page and checks a CAPTCHA
 * once the session has three failures, then calls Users.Login or Users.CreateUser. Success fills
 * the session with the user's ID, e-mail, permission, tabs, display name and time zone, then
 * redirects to Default.aspx. Failure increments Session["LoginFailed"]. The CAPTCHA text written
 * by the JPEG page is removed on every check, so each image answers one attempt.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing.Imaging;
public partial class LoginAndSignup : System.Web.UI.UserControl
{
    private Random random = new Random();
    private string m_status = "default";

    /// <summary>
    /// Set from markup; Page_Load checks it only for "resetpassword", which hides the
    /// forgot-password link.
    /// </summary>
    [Bindable(true)]
    [Category("status")]
    [DefaultValue("logout")]
    [Description("Displaying content based on status.")]
    public string status
    {
        get
        {
            return m_status;
        }
        set
        {
            m_status = value;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Convert.ToInt32 turns a missing counter into 0, so the CAPTCHA stays hidden until three
        // failures are recorded.
        if (Convert.ToInt32(Session["LoginFailed"]) >= 3)
        {
            setCharVisible(true);
        }
        if ("resetpassword".Equals(status))
        {
            lnkForgotPassword.Visible = false;
        }
        btnLogin.UseSubmitBehavior = false;
        btnSignup.UseSubmitBehavior = false;
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        if (Page.IsValid == false)
        {
            lblErrorMessage.Text = "";
            return;
        }
        // The CAPTCHA is checked only while its field is showing, and setCharVisible ties that to
        // the three-failure threshold.
        if (txtChar.Visible == true)
        {
            string captcha = Convert.ToString(Session["CaptchaImageText"]);
            // Removing the code before comparing means any guess, right or wrong, consumes it. A
            // second try without reloading the image gets an empty code and always fails.
            Session.Remove("CaptchaImageText");
            if (captcha == "" || txtChar.Text != captcha)
            {
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Login failed. Please try again.";
                return;
            }
        }
        string UserEmail = "";
        string FirstName = "";
        int AutoMessagePerm = 0;
        // PermissionId starts as the general-user value and is passed by ref, so it keeps that
        // value unless Users.Login overwrites it.
        int PermissionId = Convert.ToInt32(Constants.Permission.GeneralUser);
        long UserID = Users.Login(txtEmail.Text, txtPassword.Text, ref UserEmail, ref FirstName, ref AutoMessagePerm, ref PermissionId);
        // Only a positive ID counts as success; zero or a negative value changes nothing in the
        // session except the failure count.
        if (UserID > 0)
        {
            System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtEmail.Text, false);
            // Resetting the counter means Page_Load no longer turns the CAPTCHA on.
            Session["LoginFailed"] = 0;
            Session["UserID"] = UserID;
            Session["UserEmail"] = UserEmail;
            Session["PermissionId"] = PermissionId;
            Session["MainTab"] = 0;
            Session["PublicTab"] = 0;
            // With no stored first name, the display name falls back to the typed text before the
            // first '@', or to the whole text if there is no '@'.
            if (FirstName.Length == 0)
            {
                string name = txtEmail.Text;
                int index = name.IndexOf('@');
                if (index != -1)
                {
                    FirstName = name.Substring(0, index);
                }
                else
                {
                    FirstName = name;
                }
            }
            Session["DisplayName"] = FirstName;
            // Convert.ToInt32 throws if timeZone.Value is empty or not a whole number, and by then
            // the session values above are already set.
            Session["TimeZone"] = Convert.ToInt32(timeZone.Value);

            Response.Redirect("Default.aspx");
        }
        else
        {
            // Failed attempts count up per session; the third failure turns the CAPTCHA on at once
            // for the page being rendered.
            Session["LoginFailed"] = Convert.ToInt32(Session["LoginFailed"]) + 1;
            if (Convert.ToInt32(Session["LoginFailed"]) >= 3)
            {
                setCharVisible(true);
            }
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Login failed. Please try again";
        }
    }
    protected void btnSignup_Click(object sender, EventArgs e)
    {
        if (Page.IsValid == false)
        {
            lblErrorMessage.Text = "";
            return;
        }
        if (txtChar.Visible == true)
        {
            string captcha = Convert.ToString(Session["CaptchaImageText"]);
            Session.Remove("CaptchaImageText");
            if (captcha == "" || txtChar.Text != captcha)
            {
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Signup failed. Please try again.";
                return;
            }
        }
        string UserEmail = "";
        string FirstName = "";
        int AutoMessagePerm = 0;
        int PermissionId = Convert.ToInt32(Constants.Permission.GeneralUser);
        // Signup follows the login flow, with Users.CreateUser filling the same ref values.
        long UserID = Users.CreateUser(txtEmail.Text, txtPassword.Text, ref UserEmail, ref FirstName, ref AutoMessagePerm, ref PermissionId);
        if (UserID > 0)
        {
            System.Web.Security.FormsAuthentication.RedirectFromLoginPage(txtEmail.Text, false);
            Session["LoginFailed"] = 0;
            Session["UserID"] = UserID;
            Session["UserEmail"] = UserEmail;
            Session["PermissionId"] = PermissionId;
            Session["MainTab"] = 0;
            Session["PublicTab"] = 0;
            if (FirstName.Length == 0)
            {
                string name = txtEmail.Text;
                int index = name.IndexOf('@');
                if (index != -1)
                {
                    FirstName = name.Substring(0, index);
                }
                else
                {
                    FirstName = name;
                }
            }
            Session["DisplayName"] = FirstName;
            Session["TimeZone"] = Convert.ToInt32(timeZone.Value);
            
            Response.Redirect("Default.aspx");
        }
        else
        {
            Session["LoginFailed"] = Convert.ToInt32(Session["LoginFailed"]) + 1;
            if (Convert.ToInt32(Session["LoginFailed"]) >= 3)
            {
                setCharVisible(true);
            }
            // A return of -1 is reported as a general signup failure; any other non-positive ID is
            // reported as an already registered e-mail.
            if (UserID == -1)
            {
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Signup failed. Please try again.";
            }
            else
            {
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />The e-mail address has already been registered. Please try again";
            }
        }
    }
    /// <summary>
    /// Shows or hides every CAPTCHA control together and enables its required validator only while
    /// they are shown, so a hidden field never blocks page validation.
    /// </summary>
    void setCharVisible(bool bVisible)
    {
        lblPicture.Visible = bVisible;
        tblPicture.Visible = bVisible;
        lblChar.Visible = bVisible;
        lblCharRequired.Visible = bVisible;
        txtChar.Visible = bVisible;
        valRequiredChar.Enabled = bVisible;
    }
    string GenerateRandomCode()
    {
        string sCode = "";
        for (int i = 0; i < 6; ++i)
        {
            sCode += random.Next(10).ToString();
        }
        return sCode;
    }

    protected void btnForgotPassword_Click(object sender, EventArgs e)
    {
        Response.Redirect("ResetPassword.aspx");
    }
    protected void lnkTerms_Click(object sender, EventArgs e)
    {
        Response.Redirect("Terms.aspx");
    }
}
