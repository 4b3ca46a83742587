/*
 * Backs a page for editing one contact group, using a group id, a group name and a user id held in
 * session state. Page_Load turns away requests that lack any of these. On the first request it
 * fills the name box and calls BindData, which lists the group's contacts in dgContacts and
 * switches between the grid and an empty-group message. The remove, save, compose and delete
 * handlers read ticked grid rows or the text boxes, call the Users data methods, and report
 * results through paired top and bottom labels. Successful removes and saves call BindData again
 * so the grid matches the stored group.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///EditGroup 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class EditGroup : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        ///control1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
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
        ///updateProgress1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdateProgress updateProgress1;
        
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
        ///lblErrorMessageTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblErrorMessageTop;
        
        /// <summary>
        ///lblSuccessMessageTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblSuccessMessageTop;
        
        /// <summary>
        ///panelButtonTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel panelButtonTop;
        
        /// <summary>
        ///updatePanelButtonTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelButtonTop;
        
        /// <summary>
        ///btnComposeTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnComposeTop;
        
        /// <summary>
        ///btnRemoveTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnRemoveTop;
        
        /// <summary>
        ///btnDeleteTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnDeleteTop;
        
        /// <summary>
        ///txtGroupName 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.TextBox txtGroupName;
        
        /// <summary>
        ///valRequiredGroupName 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredGroupName;
        
        /// <summary>
        ///txtAddContacts 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.TextBox txtAddContacts;
        
        /// <summary>
        ///valRegExAddContact 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator valRegExAddContact;
        
        /// <summary>
        ///btnSave 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnSave;
        
        /// <summary>
        ///lblErrorMessageGroup 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblErrorMessageGroup;
        
        /// <summary>
        ///lblSuccessMessageGroup 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblSuccessMessageGroup;
        
        /// <summary>
        ///panelAddContacts 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel panelAddContacts;
        
        /// <summary>
        ///updatePanelAddContacts 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelAddContacts;
        
        /// <summary>
        ///lblTrackerTop 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblTrackerTop;
        
        /// <summary>
        ///dgContacts 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.DataGrid dgContacts;
        
        /// <summary>
        ///lblMessage 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblMessage;
        
        /// <summary>
        ///btnComposeBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnComposeBottom;
        
        /// <summary>
        ///btnRemoveBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnRemoveBottom;
        
        /// <summary>
        ///btnDeleteBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnDeleteBottom;
        
        /// <summary>
        ///lblTrackerBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblTrackerBottom;
        
        /// <summary>
        ///lblErrorMessageBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblErrorMessageBottom;
        
        /// <summary>
        ///lblSuccessMessageBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblSuccessMessageBottom;
        
        /// <summary>
        ///panelButtonBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel panelButtonBottom;
        
        /// <summary>
        ///updatePanelButtonBottom 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelButtonBottom;
        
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
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Casts the current request's profile object to DefaultProfile; a profile of any other
            // type would make this cast throw InvalidCastException.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            // Returns the HttpApplication instance that serves this request, read from the page's
            // HttpContext.
            get {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            // Later code reads all three session values: GroupName through ToString on first load,
            // and the two ids through Convert.ToInt64 in the handlers. If any is missing, the
            // forms-authentication ticket is dropped and the visitor goes to Login_verify.aspx
            // instead.
            if (Session["UserID"] == null || Session["ContactOrGroupId"] == null || Session["GroupName"] == null) {
                global::System.Web.Security.FormsAuthentication.SignOut();
                Response.Redirect("Login_verify.aspx");
                return;
            }
            // The name box and grid are filled only on the first request. On postbacks they keep
            // their view-state and posted values, so ticked checkboxes and an edited name survive
            // until a click handler reads them.
            if (!IsPostBack) {
                txtGroupName.Text = Session["GroupName"].ToString();
                BindData();
            }
            // Set on every request, postbacks included, so these four buttons render as plain
            // buttons that post back through script rather than as submit inputs.
            btnRemoveTop.UseSubmitBehavior = false;
            btnDeleteTop.UseSubmitBehavior = false;
            btnRemoveBottom.UseSubmitBehavior = false;
            btnDeleteBottom.UseSubmitBehavior = false;
        }
        /// <summary>
        ///BindData 方法。
        ///</summary>
        private void BindData() {
            // ListContacts receives the group id from session. A null DataSet counts as a failed
            // lookup and sends the visitor to Error.aspx before any control is touched.
            global::System.Data.DataSet contacts = global::Users.ListContacts(global::System.Convert.ToInt64(Session["ContactOrGroupId"]));
            if (contacts == null) {
                Response.Redirect("Error.aspx");
                return;
            }
            dgContacts.DataSource = contacts;
            dgContacts.DataBind();
            // The tracker uses the bound row count for both its upper bound and its total: 4 rows
            // give "1 - 4 of 4". Zero rows would give "1 - 0 of 0", but the trackers are hidden in
            // that case.
            long count = dgContacts.Items.Count;
            // The empty-group text is built on every bind but shown only when the count is zero.
            // The group name is HTML-encoded because the label renders its text as markup next to
            // the img tag.
            lblMessage.Text = "<img src='images/info.gif' border=0 align=absmiddle />There are no contacts in the group \"" + global::System.Web.HttpUtility.HtmlEncode(txtGroupName.Text) + "\".";
            lblTrackerTop.Text = lblTrackerBottom.Text = "1 - " + count.ToString() + " of " + count.ToString();
            // Each bind resets Session["SendTo"] to an empty string, so recipients gathered by
            // btnCompose_Click do not outlive a later rebind.
            Session["SendTo"] = "";
            // With no rows, the grid, remove buttons and trackers are hidden and the message is
            // shown. The early return keeps the branch below from undoing that.
            if (count <= 0) {
                lblMessage.Visible = true;
                dgContacts.Visible = false;
                btnRemoveTop.Visible = btnRemoveBottom.Visible = false;
                lblTrackerTop.Visible = lblTrackerBottom.Visible = false;
                return;
            }
            // The branch for a non-empty group restores visibility, because an earlier bind may
            // have hidden these controls and view state would otherwise keep them hidden.
            lblMessage.Visible = false;
            dgContacts.Visible = true;
            btnRemoveTop.Visible = btnRemoveBottom.Visible = true;
            lblTrackerTop.Visible = lblTrackerBottom.Visible = true;
        }
        /// <summary>
        ///btnRemove_Click 方法。
        ///</summary>
        protected void btnRemove_Click(object sender, global::System.EventArgs e) {
            // Builds a comma-terminated id list from each ticked grid row, using that row's
            // DataKeys entry. Ticking the rows keyed 12 and 40 gives "12,40," and a selectedCount
            // of 2.
            string selectedIds = "";
            global::System.Web.UI.WebControls.DataGridItemCollection items = dgContacts.Items;
            int selectedCount = 0;
            for (int i = 0; i < items.Count; i++) {
                // The as-cast leaves chkSelect null for a row without an HtmlInputCheckBox of that
                // id, and such a row is skipped instead of throwing.
                global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelect = items[i].FindControl("chkSelect") as global::System.Web.UI.HtmlControls.HtmlInputCheckBox;
                if (chkSelect != null && chkSelect.Checked) {
                    selectedIds = selectedIds + dgContacts.DataKeys[i].ToString() + ",";
                    selectedCount++;
                }
            }
            // Both tests describe the same state, since every counted row also appends to
            // selectedIds. Either one stops the handler when nothing is ticked, and both message
            // labels are updated.
            if (selectedIds.Equals("") || selectedCount == 0) {
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There are no contacts selected.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
            // DeleteContacts receives the group id and the id list with its trailing comma. On
            // true, the grid is rebound before the messages are set, so the removed rows vanish in
            // the same response.
            if (global::Users.DeleteContacts(global::System.Convert.ToInt64(Session["ContactOrGroupId"]), selectedIds)) {
                BindData();
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
                // The count picks the wording: 1 gives "1 contact has been removed from the
                // group", while 3 puts the number 3 in front of the plural text.
                if (selectedCount == 1) {
                    lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />1 contact has been removed from the group.";
                    return;
                }
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" + selectedCount.ToString() + " contacts has been removed from the group.";
                return;
            }
            // A false result leaves the grid as it was and shows the generic error in both the top
            // and bottom labels.
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        }
        /// <summary>
        ///btnSave_Click 方法。
        ///</summary>
        protected void btnSave_Click(object sender, global::System.EventArgs e) {
            // When any validator fails, every message label on the page is blanked so that old
            // results do not sit beside the validator text. Nothing is saved.
            if (!this.Page.IsValid) {
                lblSuccessMessageGroup.Text = "";
                lblSuccessMessageTop.Text = "";
                lblSuccessMessageBottom.Text = "";
                lblErrorMessageGroup.Text = "";
                lblErrorMessageTop.Text = "";
                lblErrorMessageBottom.Text = "";
                return;
            }
            // The group name is trimmed before saving. The contact text is passed on untrimmed,
            // apart from the separator change below.
            string groupName = txtGroupName.Text.Trim();
            string contacts = txtAddContacts.Text;
            contacts = contacts.Replace(';', ',');
            string[] addresses = contacts.Split(',');
            foreach (string address in addresses) {
                // Any single trimmed entry longer than 50 characters stops the save. The message
                // shows its first 50 characters, HTML-encoded, followed by "...".
                if (address.Trim().Length > 50) {
                    lblErrorMessageGroup.Text = "<img src='images/error.gif' border=0 align=absmiddle />The e-mail address \"" + global::System.Web.HttpUtility.HtmlEncode(address.Trim().Substring(0, 50)) + "...\" is too long. The maximum length of an email address is 50 characters.";
                    lblSuccessMessageGroup.Text = "";
                    return;
                }
            }
            // InsertContacts takes the user id, the group id, the trimmed name and the
            // comma-joined contact string. Its int result chooses one of the three branches below.
            int result = global::Users.InsertContacts(global::System.Convert.ToInt64(Session["UserID"]), global::System.Convert.ToInt64(Session["ContactOrGroupId"]), groupName, contacts);
            // A result of -1 is reported as a group name that already exists.
            if (result == -1) {
                lblErrorMessageGroup.Text = "The group name \"" + global::System.Web.HttpUtility.HtmlEncode(groupName) + "\" already exists.";
                lblSuccessMessageGroup.Text = "";
                return;
            }
            // A result of 0 is reported as a generic failure. Any other value counts as success.
            if (result == 0) {
                lblErrorMessageGroup.Text = "There has been an error processing your request. Please try again.";
                lblSuccessMessageGroup.Text = "";
                return;
            }
            // On success the error is cleared, the confirmation is shown, and the grid is rebound
            // so newly added contacts appear.
            lblErrorMessageGroup.Text = "";
            lblSuccessMessageGroup.Text = "<img src='images/info.gif' border=0 align=absmiddle />The group has been updated successfully.";
            BindData();
        }
        /// <summary>
        ///btnCompose_Click 方法。
        ///</summary>
        protected void btnCompose_Click(object sender, global::System.EventArgs e) {
            // SendTo is rebuilt from scratch on each click, so clicking more than once does not
            // append duplicates.
            Session["SendTo"] = "";
            global::System.Web.UI.WebControls.DataGridItemCollection items = dgContacts.Items;
            int selectedCount = 0;
            // This first pass only counts ticked rows, because the second pass needs to know in
            // advance whether anything was selected.
            for (int i = 0; i < items.Count; i++) {
                global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelect = items[i].FindControl("chkSelect") as global::System.Web.UI.HtmlControls.HtmlInputCheckBox;
                if (chkSelect != null && chkSelect.Checked) {
                    selectedCount++;
                }
            }
            for (int i = 0; i < items.Count; i++) {
                global::System.Web.UI.HtmlControls.HtmlInputCheckBox chkSelect = items[i].FindControl("chkSelect") as global::System.Web.UI.HtmlControls.HtmlInputCheckBox;
                if (selectedCount == 0 || (chkSelect != null && chkSelect.Checked)) {
                    // These lookups use direct casts, so every included row must contain Label
                    // controls with the ids lblName and lblEmail.
                    global::System.Web.UI.WebControls.Label lblName = (global::System.Web.UI.WebControls.Label)items[i].FindControl("lblName");
                    global::System.Web.UI.WebControls.Label lblEmail = (global::System.Web.UI.WebControls.Label)items[i].FindControl("lblEmail");
                    Session["SendTo"] = Session["SendTo"] + "\"" + lblName.Text.Trim() + "\" <" + lblEmail.Text.Trim() + ">, ";
                }
            }
            // Records this page's address in ComposeBackAddr for the compose page, then redirects
            // there with the recipients waiting in Session["SendTo"].
            Session["ComposeBackAddr"] = "EditGroup.aspx";
            Response.Redirect("Compose.aspx");
        }
        /// <summary>
        ///btnDelete_Click 方法。
        ///</summary>
        protected void btnDelete_Click(object sender, global::System.EventArgs e) {
            // Reads the group id as a string and calls DeleteContactAndGroups with an empty first
            // argument. On success the visitor leaves for Contacts.aspx, so no rebind is needed.
            string groupId = Session["ContactOrGroupId"].ToString();
            if (!global::Users.DeleteContactAndGroups("", groupId)) {
                // On failure the visitor stays on the page and the generic error appears in both
                // the top and bottom labels.
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
            Response.Redirect("Contacts.aspx");
        }
        /// <summary>
        ///Truncate 方法。
        ///</summary>
        protected string Truncate(string input, int characterLimit) {
            // Cuts the input to characterLimit characters and appends "...": "abcdefgh" with a
            // limit of 5 gives "abcde...". Strings at or under the limit, and any limit of zero or
            // less, are returned unchanged.
            string output = input;
            if (output.Length > characterLimit && characterLimit > 0) {
                output = output.Substring(0, characterLimit);
                output += "...";
            }
            return output;
        }
        /// <summary>
        ///hiddenButton1_Click 方法。
        ///</summary>
        protected void hiddenButton1_Click(object sender, global::System.EventArgs e) {
        }
    }
}

#pragma warning restore 1591
