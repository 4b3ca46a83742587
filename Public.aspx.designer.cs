/// <summary>
/// Public class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class Public : System.Web.UI.Page {
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden rowNum;
    
    protected global::System.Web.UI.WebControls.Button btnAddToFavoritesTop;
    
    protected global::System.Web.UI.WebControls.Button btnRemoveFromFavoritesTop;
    
    protected global::System.Web.UI.WebControls.Label lblShowRecordsTop;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageTop;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageTop;
    
    protected global::System.Web.UI.UpdatePanel updatePanelTop;
    
    protected global::System.Web.UI.WebControls.DataList dlProfiles;
    
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    protected global::System.Web.UI.WebControls.PlaceHolder linkButtons;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkPrevBottom;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkNextBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelPublics;
    
    protected global::System.Web.UI.WebControls.Button btnAddToFavoritesBottom;
    
    protected global::System.Web.UI.WebControls.Button btnRemoveFromFavoritesBottom;
    
    protected global::System.Web.UI.WebControls.Label lblShowRecordsBottom;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageBottom;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelBottom;
    
    protected global::System.Web.UI.WebControls.Button btnComposeDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnAddToFavoritesDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnRemoveFromFavoritesDetailTop;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageDetailTop;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageDetailTop;
    
    protected global::System.Web.UI.UpdatePanel updatePanelDetailMessageTop;
    
    protected global::System.Web.UI.WebControls.Button btnComposeDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnAddToFavoritesDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnRemoveFromFavoritesDetailBottom;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageDetailBottom;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageDetailBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelDetailMessageBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelRight;
}
