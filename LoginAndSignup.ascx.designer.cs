/// <summary>
/// LoginAndSignup class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class LoginAndSignup : System.Web.UI.UserControl {
    
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    
    protected global::System.Web.UI.WebControls.Label lblPicture;
    
    protected global::System.Web.UI.HtmlControls.HtmlTable tblPicture;
    
    protected global::System.Web.UI.WebControls.Label lblChar;
    
    protected global::System.Web.UI.WebControls.Label lblCharRequired;
    
    protected global::System.Web.UI.WebControls.TextBox txtChar;
    
    protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredChar;
    
    protected global::System.Web.UI.WebControls.Button btnLogin;
    
    protected global::System.Web.UI.WebControls.Button btnSignup;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkForgotPassword;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden timeZone;
}
