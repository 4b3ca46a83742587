/// <summary>
/// Contacts class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Contacts : System.Web.UI.Page {
    
    protected global::System.Web.UI.WebControls.TextBox txtSearchContactsTop;
    
    protected global::System.Web.UI.WebControls.Button btnSearchContactsTop;
    
    protected global::System.Web.UI.WebControls.Button btnComposeTop;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteTop;
    
    protected global::System.Web.UI.WebControls.Button btnCreateContactTop;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlAddContactToTop;
    
    protected global::System.Web.UI.WebControls.Label lblTrackerTop;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageTop;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageTop;
    
    protected global::System.Web.UI.WebControls.DataGrid dgContacts;
    
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    protected global::System.Web.UI.WebControls.TextBox txtSearchContactsBottom;
    
    protected global::System.Web.UI.WebControls.Button btnSearchContactsBottom;
    
    protected global::System.Web.UI.WebControls.Button btnComposeBottom;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteBottom;
    
    protected global::System.Web.UI.WebControls.Button btnCreateContactBottom;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlAddContactToBottom;
    
    protected global::System.Web.UI.WebControls.Label lblTrackerBottom;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageBottom;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageBottom;
}
