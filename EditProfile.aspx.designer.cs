/// <summary>
/// EditProfile class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class EditProfile : System.Web.UI.Page {
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    
    protected global::System.Web.UI.WebControls.TextBox txtName;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    
    protected global::System.Web.UI.WebControls.TextBox txtBirthday;
    
    protected global::System.Web.UI.WebControls.TextBox txtCity;
    
    protected global::System.Web.UI.WebControls.TextBox txtState;
    
    protected global::System.Web.UI.WebControls.TextBox txtZipCode;
    
    protected global::System.Web.UI.WebControls.TextBox txtCountry;
    
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    
    protected global::System.Web.UI.WebControls.DropDownList ddlPermission;
}
