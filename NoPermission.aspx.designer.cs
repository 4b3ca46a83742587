/// <summary>
/// NoPermission class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class NoPermission : System.Web.UI.Page {
    
    protected global::System.Web.UI.WebControls.Button btnBack;
    
    protected global::System.Web.UI.HtmlControls.HtmlInputButton btnGo;
}
