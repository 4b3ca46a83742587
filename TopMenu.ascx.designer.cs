/// <summary>
/// TopMenu class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class TopMenu : System.Web.UI.UserControl {
    
    protected global::System.Web.UI.WebControls.Label lblWelcome;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkHome;
    
    protected global::System.Web.UI.WebControls.Label lblHomeSeperate;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkViewProfile;
    
    protected global::System.Web.UI.WebControls.Label lblViewProfileSeperate;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkEditProfile;
    
    protected global::System.Web.UI.WebControls.Label lblEditProfileSeperate;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkContacts;
    
    protected global::System.Web.UI.WebControls.Label lblContactsSeperate;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkLogout;
    
    protected global::System.Web.UI.WebControls.Label lblLogoutSeperate;
}
