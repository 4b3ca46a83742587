using System;
using System.Web.Security;

#pragma warning disable 1591

/// <summary>
/// EditContact class.
/// </summary>
public partial class EditContact : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
    
    /// <summary>
    /// Head1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    
    /// <summary>
    /// TopMenu control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::TopMenu TopMenu;
    
    /// <summary>
    /// scriptManager1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.ScriptManager scriptManager1;
    
    /// <summary>
    /// updateProgress1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdateProgress updateProgress1;
    
    /// <summary>
    /// OkButton control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button OkButton;
    
    /// <summary>
    /// LogoutButton control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button LogoutButton;
    
    /// <summary>
    /// Panel1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel Panel1;
    
    /// <summary>
    /// ModalPopupExtender1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
    
    /// <summary>
    /// hiddenButton control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button hiddenButton;
    
    /// <summary>
    /// hiddenButton1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button hiddenButton1;
    
    /// <summary>
    /// updatePanelHidden control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel updatePanelHidden;
    
    /// <summary>
    /// lblErrorMessageTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblErrorMessageTop;
    
    /// <summary>
    /// panelButtonTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelButtonTop;
    
    /// <summary>
    /// updatePanelButtonTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel updatePanelButtonTop;
    
    /// <summary>
    /// btnComposeTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnComposeTop;
    
    /// <summary>
    /// btnDeleteTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnDeleteTop;
    
    /// <summary>
    /// btnBackToTop control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnBackToTop;
    
    /// <summary>
    /// lnkViewProfile control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.LinkButton lnkViewProfile;
    
    /// <summary>
    /// txtName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtName;
    
    /// <summary>
    /// valRequiredName control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredName;
    
    /// <summary>
    /// txtEmail control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    
    /// <summary>
    /// valRequiredEmail control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredEmail;
    
    /// <summary>
    /// valRegExEmail control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator valRegExEmail;
    
    /// <summary>
    /// btnSave control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnSave;
    
    /// <summary>
    /// btnBackTo control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnBackTo;
    
    /// <summary>
    /// lblErrorMessageContact control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblErrorMessageContact;
    
    /// <summary>
    /// lblSuccessMessageContact control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageContact;
    
    /// <summary>
    /// panelContact control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelContact;
    
    /// <summary>
    /// updatePanelEditContact control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel updatePanelEditContact;
    
    /// <summary>
    /// btnComposeBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnComposeBottom;
    
    /// <summary>
    /// btnDeleteBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnDeleteBottom;
    
    /// <summary>
    /// btnBackToBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Button btnBackToBottom;
    
    /// <summary>
    /// lblErrorMessageBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Label lblErrorMessageBottom;
    
    /// <summary>
    /// panelButtonBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.WebControls.Panel panelButtonBottom;
    
    /// <summary>
    /// updatePanelButtonBottom control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.UpdatePanel updatePanelButtonBottom;
    
    /// <summary>
    /// Footer control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::Footer Footer;
    
    /// <summary>
    /// form1 control.
    /// </summary>
    /// <remarks>
    /// Auto-generated field.
    /// To modify move field declaration from designer file to code-behind file.
    /// </remarks>
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    
    private long m_userID;
    
    /// <summary>
    /// Runs before any click handler, so the handlers below can rely on Session["UserID"] being
    /// present. The contact id is stored in ViewState on every request, postbacks included, because
    /// the handlers read it only from there.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        // Without a signed-in user id in session, the forms ticket is also cleared, so a stale
        // cookie cannot keep the user on the page.
        if (Session["UserID"] == null) {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }
        
        // A contact id in session takes precedence over the query string. The encrypted "id"
        // parameter is used only when the session has none.
        if (Session["ContactOrGroupID"] == null) {
            if (Request.QueryString["id"] == null) {
                FormsAuthentication.SignOut();
                Response.Redirect("Login_verify.aspx");
                return;
            }
            
            Crypto crypto = new Crypto();
            string contactId = "";
            // Any decryption failure, such as a malformed or altered id, sends the user to the
            // not-found page rather than to the error page. The decrypted text must parse as an
            // Int64 for the lookup below.
            try {
                contactId = crypto.DecryptByTripleDES(Request.QueryString["id"].ToString());
            } catch {
                Response.Redirect("PageNotFound.aspx");
                return;
            }
            ViewState["ContactOrGroupID"] = contactId;
        } else {
            ViewState["ContactOrGroupID"] = Session["ContactOrGroupID"].ToString();
        }
        
        // The record is loaded and the text boxes are filled only on the first request. On
        // postback the boxes keep what the user typed, so btnSave reads the edited values.
        if (!IsPostBack) {
            Users users = new Users();
            if (!users.GetContact(Convert.ToInt64(ViewState["ContactOrGroupID"]))) {
                Response.Redirect("Error.aspx");
                return;
            }
            
            txtName.Text = users.ContactName;
            txtEmail.Text = users.ContactEmail;
            // Stored as the quoted name, the email in angle brackets, then a trailing ", "
            // separator.
            Session["SendTo"] = "\"" + users.ContactName + "\" <" + users.ContactEmail + ">, ";
            
            // A UserID of 0 means the contact is not linked to a user account, so there is no
            // profile to link to.
            if (users.UserID == 0L) {
                lnkViewProfile.Visible = false;
            } else {
                lnkViewProfile.Visible = true;
            }
            
            // Instance fields do not survive between requests, so the id is kept in ViewState and
            // restored on postback.
            m_userID = users.UserID;
            ViewState["UserID"] = m_userID;
        } else {
            m_userID = Convert.ToInt64(ViewState["UserID"]);
        }
        
        // With submit behaviour off, these buttons post back through script instead of rendering
        // as submit buttons. Pressing Enter in a text box then cannot fire compose or delete.
        btnComposeTop.UseSubmitBehavior = false;
        btnDeleteTop.UseSubmitBehavior = false;
        btnComposeBottom.UseSubmitBehavior = false;
        btnDeleteBottom.UseSubmitBehavior = false;
    }
    
    /// <summary>
    /// When validation fails, all message labels are cleared so no earlier success or error text
    /// stays beside the validator messages.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e) {
        if (!Page.IsValid) {
            lblSuccessMessageContact.Text = "";
            lblErrorMessageContact.Text = "";
            lblErrorMessageTop.Text = "";
            lblErrorMessageBottom.Text = "";
            return;
        }
        
        string name = txtName.Text.Trim();
        string email = txtEmail.Text.Trim();
        
        // An empty name is replaced by the text before the first '@'. For example, with '@' at
        // index 3, Substring(0, 3) keeps the first three characters. An index of -1 (no '@') or 0
        // (nothing before it) leaves no name, so the save is refused.
        if (name == "") {
            int atIndex = email.IndexOf('@');
            if (atIndex <= 0) {
                lblErrorMessageContact.Text = "There has been an error processing your request. Please try again.";
                lblSuccessMessageContact.Text = "";
                return;
            }
            name = email.Substring(0, atIndex);
        }
        
        // Results of -1 and 0 are both failures, and any other value counts as success. Page_Load
        // has already redirected when Session["UserID"] is missing.
        int result = Users.UpdateContact(Convert.ToInt64(Session["UserID"]), Convert.ToInt64(ViewState["ContactOrGroupID"]), name, email);
        if (result == -1 || result == 0) {
            lblErrorMessageContact.Text = "There has been an error processing your request. Please try again.";
            lblSuccessMessageContact.Text = "";
            return;
        }
        
        lblErrorMessageContact.Text = "";
        lblSuccessMessageContact.Text = "<img src='images/info.gif' border=0 align=absmiddle />The contact has been updated successfully.";
    }
    
    /// <summary>
    /// The return address is rebuilt from this request's query string, keeping "id" still
    /// encrypted. "sel" is added only when "id" is present, so the address never starts with
    /// "&amp;".
    /// </summary>
    protected void btnCompose_Click(object sender, EventArgs e) {
        Session["ComposeBackAddr"] = "EditContact.aspx";
        if (Request.QueryString["id"] != null) {
            Session["ComposeBackAddr"] = Session["ComposeBackAddr"] + "?id=" + Request.QueryString["id"].ToString();
            if (Request.QueryString["sel"] != null) {
                Session["ComposeBackAddr"] = Session["ComposeBackAddr"] + "&sel=" + Request.QueryString["sel"].ToString();
            }
        }
        Response.Redirect("Compose.aspx");
    }
    
    /// <summary>
    /// On failure the same message goes to both the top and bottom labels, so it shows whichever
    /// button bar was used. Success leaves the page through Back.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e) {
        string contactId = ViewState["ContactOrGroupID"].ToString();
        if (!Users.DeleteContactAndGroups(contactId, "")) {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            return;
        }
        Back();
    }
    
    protected void btnBack_Click(object sender, EventArgs e) {
        Back();
    }
    
    /// <summary>
    /// Leaving requires a return address in session. Without one the user is signed out, as in
    /// Page_Load.
    /// </summary>
    private void Back() {
        if (Session["EditContactBackAddr"] != null) {
            // The session contact id is cleared so a later visit falls back to the query-string id
            // instead of reusing this contact.
            Session.Remove("ContactOrGroupID");
            if (Request.QueryString["sel"] != null) {
                // The selection is carried in session because the return address may not include
                // the query string.
                Session["BackSel"] = Request.QueryString["sel"].ToString();
            }
            Response.Redirect(Session["EditContactBackAddr"].ToString());
            return;
        }
        FormsAuthentication.SignOut();
        Response.Redirect("Login_verify.aspx");
    }
    
    /// <summary>
    /// Both ids are encrypted before they go into a URL. The return address points back here with
    /// the encrypted contact id in "id".
    /// </summary>
    protected void lnkViewProfile_Click(object sender, EventArgs e) {
        string encryptedUserId = "";
        string encryptedContactId = "";
        // The redirects stay outside this try. Response.Redirect(url) ends the request by
        // throwing, and the bare catch would otherwise turn every successful redirect into a jump
        // to the error page.
        try {
            Crypto crypto = new Crypto();
            encryptedUserId = crypto.EncryptByTripleDES(m_userID.ToString());
            encryptedContactId = crypto.EncryptByTripleDES(ViewState["ContactOrGroupID"].ToString());
            if (Request.QueryString["sel"] != null) {
                Session["ViewProfileBackAddr"] = "EditContact.aspx?id=" + encryptedContactId + "&sel=" + Request.QueryString["sel"].ToString();
            } else {
                Session["ViewProfileBackAddr"] = "EditContact.aspx?id=" + encryptedContactId;
            }
        } catch {
            Response.Redirect("Error.aspx");
            return;
        }
        
        // "sel" is passed on unchanged, so the profile page and the return address keep the same
        // selection.
        if (Request.QueryString["sel"] != null) {
            Response.Redirect("ViewProfile.aspx?id=" + encryptedUserId + "&sel=" + Request.QueryString["sel"].ToString());
            return;
        }
        Response.Redirect("ViewProfile.aspx?id=" + encryptedUserId);
    }
    
    protected void hiddenButton1_Click(object sender, EventArgs e) {
    }
}

#pragma warning restore 1591
