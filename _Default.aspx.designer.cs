/// <summary>
/// _Default class.
/// </summary>
/// <remarks>
/// Auto-generated class.
/// </remarks>
public partial class _Default : System.Web.UI.Page {
    
    protected global::System.Web.UI.HtmlControls.HtmlInputHidden rowNum;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkAll;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkSent;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkJunk;
    
    protected global::System.Web.UI.WebControls.Button btnNewTop;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteTop;
    
    protected global::System.Web.UI.WebControls.Button btnJunkTop;
    
    protected global::System.Web.UI.WebControls.Label lblShowRecordsTop;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageTop;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageTop;
    
    protected global::System.Web.UI.UpdatePanel updatePanelTop;
    
    protected global::System.Web.UI.WebControls.DataList dlMessages;
    
    protected global::System.Web.UI.WebControls.Label lblMessage;
    
    protected global::System.Web.UI.WebControls.Label lblSpacer;
    
    protected global::System.Web.UI.WebControls.Button btnNewNoMessage;
    
    protected global::System.Web.UI.WebControls.PlaceHolder linkButtons;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkPrevBottom;
    
    protected global::System.Web.UI.WebControls.LinkButton lnkNextBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelMessages;
    
    protected global::System.Web.UI.WebControls.Button btnNewBottom;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteBottom;
    
    protected global::System.Web.UI.WebControls.Button btnJunkBottom;
    
    protected global::System.Web.UI.WebControls.Label lblShowRecordsBottom;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessageBottom;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessageBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelBottom;
    
    protected global::System.Web.UI.WebControls.Button btnNewDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnReplyDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnForwardDetailTop;
    
    protected global::System.Web.UI.WebControls.Button btnJunkDetailTop;
    
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    
    protected global::System.Web.UI.WebControls.Label lblSuccessMessage;
    
    protected global::System.Web.UI.WebControls.Button btnNewDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnDeleteDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnReplyDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnForwardDetailBottom;
    
    protected global::System.Web.UI.WebControls.Button btnJunkDetailBottom;
    
    protected global::System.Web.UI.UpdatePanel updatePanelDetail;
}
