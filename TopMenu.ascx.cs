/*
 * Shows or hides the top menu links based on Session["UserID"] and the status property, and routes
 * each menu click to its page. A status of "login" hides the account links even when a user ID is
 * set, and also hides Home. Logout clears the forms-authentication login and all session values
 * before redirecting to login.aspx.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class TopMenu : System.Web.UI.UserControl
{
    private string m_status = "default";

    [Bindable(true)]
    [Category("status")]
    [DefaultValue("default")]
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
        // When no user is signed in or status is "login", the profile, contacts and logout links
        // are hidden with their separators; Home stays visible unless status is "login".
        if (Session["UserID"] == null || status.Equals("login"))
        {
               
            lblWelcome.Visible = false;
            lnkViewProfile.Visible = false;
            lblViewProfileSeperate.Visible = false;
            if (status.Equals("login"))
            {
                lnkHome.Visible = false;
                lblHomeSeperate.Visible = false;
            }
            lnkEditProfile.Visible = false;
            lblEditProfileSeperate.Visible = false;
            lnkContacts.Visible = false;
            lblContactsSeperate.Visible = false;
            lnkLogout.Visible = false;
            lblLogoutSeperate.Visible = false;
        }
        else
        {
            if (Session["DisplayName"] != null)
            {
                if (Session["DisplayName"].ToString() != "")
                {
                    // Names over 30 characters are cut to 30 and followed by "...". The cut
                    // happens before HTML encoding, so the 30 counts raw characters; a
                    // 35-character name shows its first 30 then the dots.
                    lnkViewProfile.Text = Session["DisplayName"].ToString().Length > 30 ? Server.HtmlEncode(Session["DisplayName"].ToString().Substring(0, 30)) + "..." : Server.HtmlEncode(Session["DisplayName"].ToString());
                }
            }
        }
    }
    protected void Home_Click(object sender, EventArgs e)
    {
        Session["MainTab"] = 0;
        Response.Redirect("Default.aspx");
    }
    protected void EditProfile_Click(object sender, EventArgs e)
    {
        Response.Redirect("EditProfile.aspx");
    }
    protected void ViewProfile_Click(object sender, EventArgs e)
    {
        if (Session["UserID"] != null)
        {
            Int64 UserID = Convert.ToInt64(Session["UserID"]);
            string id;
            try
            {
                Crypto crypt = new Crypto();
                // The user ID leaves the page only in encrypted form; if encryption fails, the
                // user goes to Error.aspx instead.
                id = crypt.EncryptByTripleDES(UserID.ToString());
            }
            catch
            {
                Response.Redirect("Error.aspx");
                return;
            }
            Response.Redirect("ViewProfile.aspx?id=" + id);
        }
    }
    protected void Contacts_Click(object sender, EventArgs e)
    {
        Response.Redirect("Contacts.aspx");
    }
    protected void Logout_Click(object sender, EventArgs e)
    {
        FormsAuthentication.SignOut();
        Session.RemoveAll();
        Response.Redirect("login.aspx");
    }
    protected void Public_Click(object sender, EventArgs e)
    {
        Response.Redirect("Public.aspx");
    }
}
