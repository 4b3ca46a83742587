/// <summary>
/// SendMessage class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class SendMessage : System.Web.UI.UserControl {
    
    protected global::System.Web.UI.WebControls.Label lblRecipient;
    
    protected global::System.Web.UI.WebControls.TextBox txtTo;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl toDesc;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDisplayName;
    
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divCountDown;
    
    protected global::System.Web.UI.WebControls.Button btnSend;
    
    protected global::System.Web.UI.WebControls.Button btnBack;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessage;
}
