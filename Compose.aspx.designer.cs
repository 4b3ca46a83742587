/// <summary>
/// Compose class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Compose : System.Web.UI.Page {
    
    protected global::System.Web.UI.WebControls.DropDownList ddlHiddenContacts;
}
