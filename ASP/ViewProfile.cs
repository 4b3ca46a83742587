/*
 * Shows one user's profile, chosen by an encrypted id in the query string, and offers compose and
 * back actions. Page_Load does its work only on the first request. It decrypts the id, loads the
 * profile through GetUserProfile, applies permission checks to anyone other than the owner, and
 * fills the labels. It also prepares two encrypted values: m_vFile, which the page can read, and
 * ViewState["id"], which btnCompose_Click passes to Compose.aspx. btnBack_Click returns to the
 * address in Session["ViewProfileBackAddr"], or signs the visitor out when no address is set.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///ViewProfile 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class ViewProfile : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        ///control1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        ///cookieexists 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden cookieexists;
        
        /// <summary>
        ///TopMenu 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::TopMenu TopMenu;
        
        /// <summary>
        ///scriptManager1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.ScriptManager scriptManager1;
        
        /// <summary>
        ///OkButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button OkButton;
        
        /// <summary>
        ///LogoutButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button LogoutButton;
        
        /// <summary>
        ///Panel1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        ///ModalPopupExtender1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
        
        /// <summary>
        ///hiddenButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button hiddenButton;
        
        /// <summary>
        ///hiddenButton1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button hiddenButton1;
        
        /// <summary>
        ///updatePanelHidden 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelHidden;
        
        /// <summary>
        ///lblViews 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblViews;
        
        /// <summary>
        ///btnComposeTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnComposeTop;
        
        /// <summary>
        ///btnBackTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnBackTop;
        
        /// <summary>
        ///btnGoTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGoTop;
        
        /// <summary>
        ///divDisplayName 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDisplayName;
        
        /// <summary>
        ///lblGender 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblGender;
        
        /// <summary>
        ///lblStatus 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblStatus;
        
        /// <summary>
        ///lblBirthDate 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblBirthDate;
        
        /// <summary>
        ///lblZipCode 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblZipCode;
        
        /// <summary>
        ///lblCountry 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblCountry;
        
        /// <summary>
        ///divDescription 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDescription;
        
        /// <summary>
        ///btnComposeBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnComposeBottom;
        
        /// <summary>
        ///btnBackBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnBackBottom;
        
        /// <summary>
        ///btnGoBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGoBottom;
        
        /// <summary>
        ///Footer 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Footer Footer;
        
        /// <summary>
        ///form1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// Holds the encrypted relative video path. It stays an empty string when the profile has
        /// no video or its file is missing, and it is protected so the page's markup can reach it.
        /// </summary>
        protected string m_vFile = "";
        
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            // Postbacks skip all of this: the labels keep their view-state text, and
            // ViewState["id"] keeps the value set on the first load.
            if (IsPostBack) {
                return;
            }
            // A missing id goes to PageNotFound.aspx. An id whose decryption throws is caught just
            // below and goes there too.
            if (Request.QueryString["id"] == null) {
                Response.Redirect("PageNotFound.aspx");
                return;
            }
            // This same Crypto instance is reused later to encrypt the video path and the compose
            // id.
            global::Crypto crypto = new global::Crypto();
            string userId = "";
            try {
                userId = crypto.DecryptByTripleDES(Request.QueryString["id"].ToString());
            } catch {
                Response.Redirect("PageNotFound.aspx");
                return;
            }
            global::Users user = new global::Users();
            // The decrypted text is converted to an Int64 for the lookup. GetUserProfile fills the
            // user object's properties used below, and a false return sends the visitor to
            // Error.aspx.
            if (!user.GetUserProfile(global::System.Convert.ToInt64(userId), 0)) {
                Response.Redirect("Error.aspx");
                return;
            }
            // The checks apply only when nobody is signed in or the viewer is a different user, so
            // owners skip them.
            if (Session["UserID"] == null || global::System.Convert.ToInt64(userId) != global::System.Convert.ToInt64(Session["UserID"])) {
                // Private or deleted profiles are handed to NoPermission.aspx through
                // Server.Transfer, which leaves the requested URL in the browser.
                if (user.PermissionID == global::System.Convert.ToInt32(global::Constants.Permission.Private) || user.IsDeleted == 1) {
                    Server.Transfer("NoPermission.aspx");
                }
                // Member-only profiles need a session user. Anonymous visitors are signed out and
                // transferred to MemberOnly.aspx carrying the same encrypted id.
                if (user.PermissionID == global::System.Convert.ToInt32(global::Constants.Permission.MemberOnly) && Session["UserID"] == null) {
                    global::System.Web.Security.FormsAuthentication.SignOut();
                    Server.Transfer("MemberOnly.aspx?id=" + Request.QueryString["id"].ToString());
                }
            }
            // The location line is assembled from optional parts: City "Austin", State "TX" and
            // ZipCode "73301" give "Austin, TX 73301". An empty city or state drops that part
            // together with its separator.
            if (user.City != "") {
                lblZipCode.Text = lblZipCode.Text + user.City + ", ";
            }
            if (user.State != "") {
                lblZipCode.Text = lblZipCode.Text + user.State + " ";
            }
            lblZipCode.Text += user.ZipCode;
            // Any gender code other than "M" or "F" leaves the label blank.
            if (user.Gender == "M") {
                lblGender.Text = "Male";
            } else if (user.Gender == "F") {
                lblGender.Text = "Female";
            } else {
                lblGender.Text = "";
            }
            // Status code "S" shows Single and "F" shows Married; any other code leaves the label
            // blank.
            if (user.Status == "S") {
                lblStatus.Text = "Single";
            } else if (user.Status == "F") {
                lblStatus.Text = "Married";
            } else {
                lblStatus.Text = "";
            }
            // Setting InnerText HTML-encodes the nickname, so it renders as plain text.
            divDisplayName.InnerText = user.NickName.Trim();
            // The age label is set only when a birthday is on record; otherwise it keeps the text
            // from the markup.
            if (user.Birthday != "") {
                lblBirthDate.Text = user.Age + " Years Old";
            }
            lblViews.Text = user.TotalView.ToString();
            // The description is HTML-encoded first, and only then are CRLF pairs replaced with
            // <br>. So "Hi\r\n<b>" becomes "Hi<br>&lt;b&gt;", and InnerHtml renders only those
            // breaks as markup.
            string description = global::System.Text.RegularExpressions.Regex.Replace(global::System.Web.HttpUtility.HtmlEncode(user.Description.Trim()), "\\r\\n", "<br>");
            divDescription.InnerHtml = description;
            lblCountry.Text = user.CountryName;
            // Any exception while building the video path or encrypting either value sends the
            // visitor to Error.aspx.
            try {
                if (user.Video == "") {
                    m_vFile = "";
                } else {
                    // For user id 7 and video "clip", the path checked is
                    // videoDir\7\Profile\clip.flv. m_vFile then gets the encrypted
                    // "7\Profile\clip", without the directory or the extension.
                    string videoPath = global::Constants.videoDir + "\\" + userId + "\\Profile\\" + user.Video + ".flv";
                    if (!global::System.IO.File.Exists(videoPath)) {
                        m_vFile = "";
                    } else {
                        m_vFile = crypto.EncryptByTripleDES(userId + "\\Profile\\" + user.Video);
                    }
                }
                // Packs the contact email and the trimmed nickname as "email,nickname" and
                // encrypts the result. btnCompose_Click later forwards it as Compose.aspx's id
                // value.
                this.ViewState["id"] = crypto.EncryptByTripleDES(user.ContactEmail.ToString() + "," + user.NickName.Trim());
            } catch {
                Response.Redirect("Error.aspx");
                return;
            }
            // With no back address in session, the Go buttons are shown in place of the Back
            // buttons.
            if (Session["ViewProfileBackAddr"] == null) {
                btnGoTop.Visible = btnGoBottom.Visible = true;
                btnBackTop.Visible = btnBackBottom.Visible = false;
            }
        }
        /// <summary>
        ///btnCompose_Click 方法。
        ///</summary>
        protected void btnCompose_Click(object sender, global::System.EventArgs e) {
            // The back address stored in session rebuilds this page's URL with the same encrypted
            // id, and the redirect passes along the value saved in ViewState on the first load.
            Session["ComposeBackAddr"] = "ViewProfile.aspx?id=" + Request.QueryString["id"].ToString();
            Response.Redirect("Compose.aspx?id=" + this.ViewState["id"]);
        }
        /// <summary>
        ///btnBack_Click 方法。
        ///</summary>
        protected void btnBack_Click(object sender, global::System.EventArgs e) {
            // A stored back address takes priority. The optional sel query value is copied into
            // Session["BackSel"] before the redirect.
            if (Session["ViewProfileBackAddr"] != null) {
                if (Request.QueryString["sel"] != null) {
                    Session["BackSel"] = Request.QueryString["sel"].ToString();
                }
                Response.Redirect(Session["ViewProfileBackAddr"].ToString());
                return;
            }
            // Without a stored address, the visitor is signed out and sent to Login_verify.aspx.
            global::System.Web.Security.FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
        }
        /// <summary>
        ///hiddenButton1_Click 方法。
        ///</summary>
        protected void hiddenButton1_Click(object sender, global::System.EventArgs e) {
        }
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Casts the request's profile object to DefaultProfile; a profile of any other type
            // would make this cast throw InvalidCastException.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            // Returns the HttpApplication instance that serves the current request, taken from the
            // page's HttpContext.
            get {
                return this.Context.ApplicationInstance;
            }
        }
    }
}

#pragma warning restore 1591
