/*
 * Code-behind for a paged message list with Inbox, Sent and Junk tabs and a detail area for one
 * message. Page_Load checks the session login state. On the first request BindData fetches one
 * page through Messages and records the totals. On postbacks the page number and totals are read
 * back and ShowPaging rebuilds the page links so their events can fire. Click handlers change the
 * tab or page, call BindData, and let it refresh captions, links and stored state. The hidden
 * inputs rowNum, messageId and tabNum carry the selected row, message id and tab between browser
 * and server, and the navigation handlers turn them into query strings for ViewProfile.aspx and
 * Compose.aspx.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

public partial class _Default : System.Web.UI.Page
{
    /// <summary>
    /// Page being shown, counted from 1. Page_Load reloads it from Session["CurrentPage"], and
    /// BindData may lower it when the requested page starts past the last record.
    /// </summary>
    private long _currentPage = 1;
    /// <summary>
    /// Total for the current tab, filled by the Messages list calls. ShowPaging and lnkNext_Click
    /// use it to count pages without querying again.
    /// </summary>
    private long _totalRecords;

    /// <summary>
    /// Unread counts shown in the Inbox and Junk tab captions.
    /// </summary>
    private long _unreadRecords;
    private long _unreadJunkRecords;

    /// <summary>
    /// Attribute text for the three tab items. Every block that sets them gives exactly one the
    /// value id="selected" and leaves the others empty.
    /// </summary>
    protected string liAll = "";
    protected string liSent = "";
    protected string liJunk = "";
    /// <summary>
    /// Column caption: "To:" on the Sent tab and "From:" on the others.
    /// </summary>
    protected string FromOrTo = "From:";

    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a user id the forms ticket is cleared and the browser is sent to the login check
        // page. Response.Redirect ends the request, so the return only keeps the flow explicit.
        if (Session["UserID"] == null)
        {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }

        // The page also needs the time zone and the current tab, because BindData and the tab
        // switch below read both.
        if ((Session["UserID"] == null) || (Session["TimeZone"] == null) || (Session["MainTab"] == null))
        {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }
        
		// On the first request the page number comes from the session, or is 1 if none is stored,
		// and the list is queried and bound.
		if (!IsPostBack)
        {
	        if (Session["CurrentPage"] != null)
	        {
	            _currentPage = Convert.ToInt64(Session["CurrentPage"]);
	        }
	        else
	        {
	            _currentPage = 1;
	        }   	                                                    
        
        	BindData();
        }
        else
        {
        	// A postback without a stored page number cannot rebuild the paging links, so it goes
        	// to the error page.
        	if (Session["CurrentPage"] == null)
        	{
        		Response.Redirect("Error.aspx");
        		return;
        	}
        
        	// On postback the list is not queried again; the totals and page come back from state
        	// so ShowPaging and the Prev/Next handlers see the values from the last render.
        	_totalRecords = Convert.ToInt64(ViewState["TotalRecords"]);
        
        	_unreadRecords = Convert.ToInt64(Session["UnreadRecords"]);
                
        	_unreadJunkRecords = Convert.ToInt64(Session["UnreadJunkRecords"]);

            _currentPage = Convert.ToInt64(Session["CurrentPage"]);        

        	// The page links are dynamic LinkButtons. Rebuilding them here, before event handlers
        	// run and with the restored page and total, recreates the same IDs, so ASP.NET can
        	// raise NavigationLink_Click for the link that was clicked.
        	ShowPaging();
        }
        
        // Session["BackSel"] holds a message id left for this page. Its position in the bound list
        // is written to rowNum, and the key is removed so this happens only once. Any conversion
        // or lookup failure is ignored and leaves rowNum unchanged.
        if (Session["BackSel"] != null)
        {
        	try
        	{
	        	long messageId = Convert.ToInt32(Session["BackSel"]);
	        	Session.Remove("BackSel");
	        	
	        	DataListItemCollection messages = dlMessages.Items;
	        	
	        	int index = 0;
	        	
	        	// index advances with i, so it ends as the zero-based DataList item index of the
	        	// matching key. A match on the third item writes "2", which btnDelete_Click later
	        	// uses as a DataKeys index.
	        	for (int i = 0; i < messages.Count; i++)
	        	{
	        		long id = Convert.ToInt64(dlMessages.DataKeys[i]);
	        	
	        		if (id == messageId)
	        		{
	        			HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
	        			
	        			rowNum.Value = index.ToString();
	        			
	        			break;
	        		}
	        		
	        		index++;
	        	}
	        }
	        catch
	        {
	        }
        }
        
        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");
             	
       	int mainTab = Convert.ToInt32(Session["MainTab"]);
        
        // Session["MainTab"] selects the tab markup, the column caption, the tabNum value (0
        // Inbox, 1 Sent, 2 Junk) and the Junk-button state. Any value other than Sent or Junk
        // falls through to the Inbox settings.
        switch (mainTab)
        {
            case ((int)Constants.MainTabs.Sent):

                liAll = "";
                liSent = "id=\"selected\"";
                liJunk = "";
                FromOrTo = "To:";
            
                tabNum.Value = "1";
                
                // The Sent tab has no junk action, so both Junk buttons are hidden.
                btnJunkTop.Visible = btnJunkBottom.Visible = false;
                btnJunkTop.Text = btnJunkBottom.Text = "Junk";
                break;
            case ((int)Constants.MainTabs.Junk):

                liAll = "";
                liSent = "";
                liJunk = "id=\"selected\"";
                FromOrTo = "From:";
            
                tabNum.Value = "2";

                // On the Junk tab the same buttons move messages back to the Inbox, which is why
                // their text is "Not junk".
                btnJunkTop.Visible = btnJunkBottom.Visible = true;
                btnJunkTop.Text = btnJunkBottom.Text = "Not junk";
                break;
            default:

                liAll = "id=\"selected\"";
                liSent = "";
                liJunk = "";
                FromOrTo = "From:"; 
            
                tabNum.Value = "0";

                btnJunkTop.Visible = btnJunkBottom.Visible = true;
                btnJunkTop.Text = btnJunkBottom.Text = "Junk";
                break;
        }
        
        // With UseSubmitBehavior false, these buttons post back through the ASP.NET client script
        // rather than acting as the form's submit buttons.
        btnNewTop.UseSubmitBehavior = btnNewBottom.UseSubmitBehavior = false;
        btnDeleteTop.UseSubmitBehavior = btnDeleteBottom.UseSubmitBehavior = false;
        btnJunkTop.UseSubmitBehavior = btnJunkBottom.UseSubmitBehavior = false;
        
        btnNewDetailTop.UseSubmitBehavior = btnNewDetailBottom.UseSubmitBehavior = false;
        btnDeleteDetailTop.UseSubmitBehavior = btnDeleteDetailBottom.UseSubmitBehavior = false;
        btnReplyDetailTop.UseSubmitBehavior = btnReplyDetailBottom.UseSubmitBehavior = false;
        btnForwardDetailTop.UseSubmitBehavior = btnForwardDetailBottom.UseSubmitBehavior = false;
        btnJunkDetailTop.UseSubmitBehavior = btnJunkDetailBottom.UseSubmitBehavior = false;
        
        // Profile and contact pages opened from here use these addresses to return to this list.
        Session["ViewProfileBackAddr"] = Session["EditContactBackAddr"] = "Default.aspx";        
        
        // Cleared on every load of this page, so values left by other pages do not carry over.
        Session.Remove("ContactOrGroupID");
        Session.Remove("SendTo");
    }

    private void BindData()
    {
    	_totalRecords = _unreadRecords = _unreadJunkRecords = 0;
    	
        // First record of the requested page, counted from 1. For example, page 3 at 20 per page
        // starts at record 41.
        long startingRecord = (_currentPage - 1) * Constants.messagesPerPage + 1;
        
        int age = Convert.ToInt32(Session["Age"]);
        
        ArrayList alMessages = null;
        
        int mainTab = Convert.ToInt32(Session["MainTab"]);
        
        // Inbox and Junk share ListMessages, with mode 0 for the Inbox and 1 for Junk. Sent uses
        // ListSentMessages, which also takes the display name, email and permission id from the
        // session. Both calls return the total and the two unread counts through out parameters.
        if ((mainTab == ((int)Constants.MainTabs.All)) || (mainTab == ((int)Constants.MainTabs.Junk)))
        {
                  int mode = 0;
                  if (mainTab == ((int)Constants.MainTabs.Junk)) mode = 1;
        
                  alMessages = Messages.ListMessages(Convert.ToInt64(Session["UserID"]), startingRecord, Constants.messagesPerPage, mode, age, Convert.ToInt32(Session["TimeZone"]), out _totalRecords, out _unreadRecords, out _unreadJunkRecords);
        }
        else
        {
        	alMessages = Messages.ListSentMessages(Convert.ToInt64(Session["UserID"]), startingRecord, Constants.messagesPerPage, age, Convert.ToInt32(Session["TimeZone"]), Session["DisplayName"].ToString(), Session["UserEmail"].ToString(), Convert.ToInt32(Session["PermissionId"]), out _totalRecords, out _unreadRecords, out _unreadJunkRecords);
        }
                          
        // A null list signals a failed query.
        if (alMessages == null) //error
        {
            Response.Redirect("Error.aspx");
        	return;
        }
        
        // Steps back one page at a time until the first record lies within the total. For example,
        // at 20 per page with start 41 and only 35 records, the start becomes 21. With 0 records
        // it stops at 1.
        while (startingRecord > _totalRecords && startingRecord > 1)
        {
        	startingRecord = startingRecord - Constants.messagesPerPage;
        }
        
        if (startingRecord < 1) startingRecord = 1;
        
        // Integer division turns the first record back into its page number, so (21 + 19) / 20 =
        // 2.
        _currentPage = (startingRecord + Constants.messagesPerPage - 1 ) / Constants.messagesPerPage;
        
        // The last record is clamped to the total, so 21 to 40 of 35 is shown as "Messages 21-35
        // of 35".
        long endRecord = startingRecord + Constants.messagesPerPage - 1;
        if (endRecord > _totalRecords) endRecord = _totalRecords;
        
        // Uses the singular caption when exactly one message exists.
        if (_totalRecords == 1)
        {
        	lblShowRecordsTop.Text = lblShowRecordsBottom.Text = "Message " + startingRecord.ToString() + "-" + endRecord.ToString() + " of " + _totalRecords;
        }
        else
        {
        	lblShowRecordsTop.Text = lblShowRecordsBottom.Text = "Messages " + startingRecord.ToString() + "-" + endRecord.ToString() + " of " + _totalRecords;
        }

        dlMessages.DataSource = alMessages;
        dlMessages.DataBind();

        // Runs after the totals and page are final, so the links match the clamped page.
        ShowPaging();
        
        ViewState["TotalRecords"] = _totalRecords;
        
        ViewState["UnreadRecords"] = _unreadRecords;
        
        ViewState["UnreadJunkRecords"] = _unreadJunkRecords;

        // Page_Load reads this back on postback, so the Prev/Next and page-link handlers start
        // from the page that was actually shown.
        Session["CurrentPage"] = _currentPage;
        
        // The &nbsp; keeps the caption and its unread count together on one line.
        if (_unreadRecords > 0)
        {
        	lnkAll.Text = "Inbox&nbsp;(" + _unreadRecords.ToString()+ ")";
        }
        else
        {
        	lnkAll.Text = "Inbox";
        }
        
        if (_unreadJunkRecords > 0)
        {
            lnkJunk.Text = "Junk&nbsp;(" + _unreadJunkRecords.ToString() + ")";
        }
        else
        {
        	lnkJunk.Text = "Junk";
        }
        
        // With no messages, the paging areas are hidden and a notice and a New button are shown
        // instead. Otherwise the notice and button are cleared.
        if (_totalRecords == 0)
        {
        	updatePanelTop.Visible = updatePanelBottom.Visible = false;
        	
        	lblMessage.Text = "<p>There are no messages.</p>";
        	
        	btnNewNoMessage.Visible = true;
        	
        	lblSpacer.Text = "<br>&nbsp;";
        }
        else
        {
        	updatePanelTop.Visible = updatePanelBottom.Visible = true;
        
        	lblMessage.Text = "";
        	
        	btnNewNoMessage.Visible = false;
        	lblSpacer.Text = "";
        }
    }

    /// <summary>
    /// Rebuilds the page-number links around the current page. If all records fit on one page, it
    /// returns with the links and the Prev/Next links hidden.
    /// </summary>
    private void ShowPaging()
    {
        lnkPrevBottom.Visible = false;
        lnkNextBottom.Visible = false;
        linkButtons.Visible = false;

        if (_totalRecords <= Constants.messagesPerPage) return;

        // Both Page_Load and a handler's BindData can call this in the same postback, so earlier
        // links are cleared before new ones are added.
        linkButtons.Controls.Clear();

        // Page count rounds up. For example, 250 records at 20 per page give 12 full pages plus a
        // remainder, for 13 pages.
        long numberOfPages = _totalRecords / Constants.messagesPerPage;
        if (_totalRecords % Constants.messagesPerPage > 0) numberOfPages++;

        // The window reaches up to 9 pages on each side of the current page. Page 5 of 30 shows 1
        // to 14, and page 20 of 30 shows 11 to 29.
        long lower = (_currentPage - 9 > 0) ? _currentPage - 9 : 1;
        long upper = (_currentPage + 9 > numberOfPages) ? numberOfPages : _currentPage + 9;

        for (long i = lower; i <= upper; i++)
        {
            // The current page is shown as a bold label instead of a link.
            if (i == _currentPage)
            {
                Label labelNo = new Label();
                labelNo.Text = "<b>" + i.ToString() + "</b>" + @"&nbsp;&nbsp;";
                labelNo.CssClass = "bigText";
                labelNo.ID = "lbl" + i.ToString();
                linkButtons.Controls.Add(labelNo);
            }
            else
            {
                LinkButton linkButton = new LinkButton();
                linkButton.Text = i.ToString();
                linkButton.CssClass = "bigLinkText";
                linkButton.ID = "lnk" + i.ToString();
                // Each link raises a Command event whose argument is its page number. Before
                // posting back, it calls the client function changePage.
                linkButton.Command += new CommandEventHandler(NavigationLink_Click);
                linkButton.OnClientClick = "changePage();";
                linkButton.CommandName = i.ToString();
                linkButton.CommandArgument = i.ToString();
                linkButtons.Controls.Add(linkButton);

                HtmlGenericControl space = new HtmlGenericControl();
                space.InnerHtml = @"&nbsp;";
                linkButtons.Controls.Add(space);

                // Registering the link as an async trigger of updatePanelMessages makes its click
                // a partial postback that refreshes that panel.
                AsyncPostBackTrigger trigger = new AsyncPostBackTrigger();
                trigger.ControlID = linkButton.ClientID;
                trigger.EventName = "Click";
                updatePanelMessages.Triggers.Add(trigger);
            }
        }
        
        // Prev appears only after page 1, and Next only before the last page.
        if ((numberOfPages > 1) && (_currentPage > 1))
        {
            lnkPrevBottom.Visible = true;
        }

        if ((numberOfPages > 1) && (_currentPage < numberOfPages))
        {
            lnkNextBottom.Visible = true;
        }

        linkButtons.Visible = true;
    }

    /// <summary>
    /// Clears rowNum because the new page holds different rows, then binds the page number taken
    /// from the link's CommandArgument.
    /// </summary>
    protected void NavigationLink_Click(object sender, CommandEventArgs e)
    {    
    	HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
    	
    	rowNum.Value = "-1";
    
        string commandArgument = e.CommandArgument.ToString();
        
        _currentPage = Convert.ToInt64(commandArgument);
        
        BindData();
    }
    
    /// <summary>
    /// Opens the profile of the user on the clicked row. The id read from the row's lblUserId label
    /// is encrypted with TripleDES through Crypto, and any failure there goes to the error page.
    /// </summary>
    protected void dlMessages_SelectedIndexChanged(Object sender, EventArgs e)
    {
        Label lblUserId = (Label)dlMessages.SelectedItem.FindControl("lblUserId");
        
        long userId = Convert.ToInt64(lblUserId.Text);
        
        string encryptedValue = "";
        
        Crypto crypto;

        try
        {
            crypto = new Crypto();

            encryptedValue = crypto.EncryptByTripleDES(userId.ToString());
        }
        catch
        {
            Response.Redirect("Error.aspx");
            return;
        }

    	HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
           	
    	// If rowNum is missing or "-1", no row selection is carried and the plain profile address
    	// is used. Otherwise, a messageId other than "0" is added as sel.
    	if ((rowNum == null) || (rowNum.Value == "-1"))
    	{
	        Response.Redirect("ViewProfile.aspx?id=" + encryptedValue);
	        return;
        }
        
        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");
        
        if ((messageId != null) && (messageId.Value != "0"))
        {
	        Response.Redirect("ViewProfile.aspx?id=" + encryptedValue + "&sel=" + messageId.Value.Trim());
	        return;
        }

        Response.Redirect("ViewProfile.aspx?id=" + encryptedValue);
    }

    protected void lnkPrev_Click(object sender, EventArgs e)
    {
    	// Page_Load has already restored _currentPage, so on page 1 nothing happens.
    	if (_currentPage == 1)
        {
            return;
        }
        
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        
        rowNum.Value = "-1";

        _currentPage--;

        BindData();
    }

    protected void lnkNext_Click(object sender, EventArgs e)
    {
        // Counts pages the same rounded-up way as ShowPaging and stops on the last page.
        long numberOfPages = _totalRecords / Constants.messagesPerPage;
        if (_totalRecords % Constants.messagesPerPage > 0) numberOfPages++;

        if (_currentPage >= numberOfPages)
        {
            return;
        }
        
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        
        rowNum.Value = "-1";

        _currentPage++;

        BindData();
    }
    
    /// <summary>
    /// Each tab handler clears the row selection, sets tabNum and the Junk buttons, clears old
    /// status text, stores the tab in the session, and binds from page 1.
    /// </summary>
    protected void lnkAll_Click(object sender, EventArgs e)
    {
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");

        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");

        rowNum.Value = "-1";
        tabNum.Value = "0";

        btnJunkTop.Visible = btnJunkBottom.Visible = true;
        btnJunkTop.Text = btnJunkBottom.Text = "Junk";
        
        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";
        
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        // Stored in the session so later postbacks and BindData query this tab.
        Session["MainTab"] = Convert.ToInt32(Constants.MainTabs.All);

        liAll = "id=\"selected\"";
        liSent = "";
        liJunk = "";
        FromOrTo = "From:";

        _currentPage = 1;
        BindData();
    }

    protected void lnkSent_Click(object sender, EventArgs e)
    {
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");

        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");

        rowNum.Value = "-1";
        tabNum.Value = "1";

        // The Junk buttons are only hidden here; their text is left as it was.
        btnJunkTop.Visible = btnJunkBottom.Visible = false;
        
        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";
        
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        Session["MainTab"] = Convert.ToInt32(Constants.MainTabs.Sent);

        liAll = "";
        liSent = "id=\"selected\"";
        liJunk = "";
        FromOrTo = "To:";

        _currentPage = 1;
        BindData();
    }

    protected void lnkJunk_Click(object sender, EventArgs e)
    {
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");

        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");

        rowNum.Value = "-1";
        tabNum.Value = "2";

        btnJunkTop.Visible = btnJunkBottom.Visible = true;
        btnJunkTop.Text = btnJunkBottom.Text = "Not junk";
        
        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";
        
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        Session["MainTab"] = Convert.ToInt32(Constants.MainTabs.Junk);

        liAll = "";
        liSent = "";
        liJunk = "id=\"selected\"";
        FromOrTo = "From:";

        _currentPage = 1;
        BindData();
    }

    /// <summary>
    /// Opens Compose.aspx. When a row is selected and a message id other than "0" is known, that id
    /// is passed as sel.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
    	Session["ComposeBackAddr"] = "Default.aspx";
    	
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");
   
    	if ((rowNum == null) || (rowNum.Value == "-1"))
    	{
	        Response.Redirect("Compose.aspx");
	        return;
        }
        
        if ((messageId != null) && (messageId.Value != "0"))
        {
	        Response.Redirect("Compose.aspx?sel=" + messageId.Value.Trim());
	        return;
        }

        Response.Redirect("Compose.aspx");
    }

    /// <summary>
    /// Deletes the checked rows, or the single selected row if none are checked, and then rebinds
    /// the list.
    /// </summary>
    protected void btnDelete_Click(object sender, EventArgs e)
    {
        string deleteIds = "";

        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";

        DataListItemCollection dlitc = dlMessages.Items;

        int numSelected = 0;

        for (int i = 0; i < dlitc.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)dlitc[i].FindControl("chkSelect");

            if ((chk != null) && chk.Checked) 
            {
                // Ids are joined with a trailing comma. For example, checking keys 12 and 15 gives
                // "12,15,".
                deleteIds = deleteIds + dlMessages.DataKeys[i].ToString() + ",";
       	        numSelected++;
            }
        }

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");

        // With nothing checked, the row at the rowNum index is used as a single id with no comma.
        // numSelected stays 0, so the singular text follows.
        if (deleteIds.Equals(""))
        {
            if ((rowNum != null) && (rowNum.Value != "-1"))
            {
                deleteIds = dlMessages.DataKeys[Convert.ToInt32(rowNum.Value)].ToString();
            }
            else
            {
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There are no messages selected.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
        }
        
        int mainTab = Convert.ToInt32(Session["MainTab"]);

        // Mode 1 is passed on the Sent tab and 0 on the other tabs.
        int mode = 0;
        
        if (mainTab == ((int)Constants.MainTabs.Sent))
        {
        	mode = 1;
        }
        
        bool succeeded = Messages.DeleteMessages(Convert.ToInt64(Session["UserID"]), deleteIds, mode);

        if (!succeeded) //error messages
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = ""; 
            return;
        }

        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        string tmpText = "";
        
        if (numSelected > 1)
        {
	        tmpText = numSelected.ToString() + " messages have been deleted.";
	    }
	    else
	    {
	    	tmpText = "The message has been deleted.";
	    }
	    
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = @"<img src='images/info.gif' border=0 align=absmiddle />" + tmpText;

        // Rebinding may move back a page if the current one is now empty. rowNum is reset because
        // row positions have shifted.
        BindData();
        rowNum.Value = "-1";
        
        // When nothing is left, the success text is also put into lblMessage, ahead of the
        // empty-list notice that BindData wrote there.
        if (_totalRecords == 0)
        {
        	lblMessage.Text = "<p>" + lblSuccessMessageTop.Text + "</p>" + "<p>There are no messages.</p>";
        }
    }

    protected void btnJunk_Click(object sender, EventArgs e)
    {
        string junkIds = "";

        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";

        DataListItemCollection dlitc = dlMessages.Items;

        int numSelected = 0;

        for (int i = 0; i < dlitc.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)dlitc[i].FindControl("chkSelect");

            if ((chk != null) && chk.Checked) 
            {
                 junkIds = junkIds + dlMessages.DataKeys[i].ToString() + ",";
       	         numSelected++;
            }
        }

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");

        if (junkIds.Equals(""))
        {
            if ((rowNum != null) && (rowNum.Value != "-1"))
            {
                junkIds = dlMessages.DataKeys[Convert.ToInt32(rowNum.Value)].ToString();
            }
            else
            {
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There are no messages selected.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
        }
        
        int mainTab = Convert.ToInt32(Session["MainTab"]);

        // Mode 1 moves messages from the Inbox to Junk, and mode 0 moves them from Junk back to
        // the Inbox.
        int mode = 1; //junk/ not junk - default
        
        // On the Sent tab it returns without moving anything and without setting a status message.
        if (mainTab == ((int)Constants.MainTabs.Sent)) //error
        {
        	return;
        }
        else if (mainTab == ((int)Constants.MainTabs.All))
        {
        	mode = 1; //move to junk
        }
        else if (mainTab == ((int)Constants.MainTabs.Junk))
        {
        	mode = 0;
        }
        
        bool succeeded = Messages.MoveMessagesToJunk(Convert.ToInt64(Session["UserID"]), junkIds, mode);

        if (!succeeded) //error messages
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = ""; 
            return;
        }

        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        string tmpText = "";
        
        if (numSelected > 1)
        {
	        tmpText = numSelected.ToString() + " messages have been moved";
	    }
	    else
	    {
	    	tmpText = "The message has been moved";
	    }

        // The suffix names the destination: Junk when moving from the Inbox, and the Inbox
        // otherwise.
        if (mainTab == ((int)Constants.MainTabs.All))
        {
		    tmpText = tmpText + " to Junk folder.";
		}
		else
		{
			tmpText = tmpText + " to Inbox folder.";
		}
	    
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = @"<img src='images/info.gif' border=0 align=absmiddle />" + tmpText;

        BindData();
        rowNum.Value = "-1";
        
        if (_totalRecords == 0)
        {
        	lblMessage.Text = "<p>" + lblSuccessMessageTop.Text + "</p>" + "<p>There are no messages.</p>";
        }
    }

    /// <summary>
    /// Deletes the message whose id is in the messageId hidden input. A value that is not positive,
    /// or that cannot be parsed (caught below), only shows the error text. The list is rebound even
    /// when the delete call reports failure.
    /// </summary>
    protected void btnDeleteDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");

        try
        {
            long mId = Convert.ToInt64(messageId.Value);

            if (mId > 0)
            {
            	int mainTab = Convert.ToInt32(Session["MainTab"]);

            	int mode = 0;
        
            	if (mainTab == ((int)Constants.MainTabs.Sent))
            	{
        			 mode = 1;
        		}
        		
                bool succeeded = Messages.DeleteMessages(Convert.ToInt64(Session["UserID"]), mId.ToString(), mode);

                if (!succeeded)
                {
                    lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                    lblSuccessMessage.Text = "";
                }
                else
                {
                    lblErrorMessage.Text = "";
                    lblSuccessMessage.Text = @"<img src='images/info.gif' border=0 align=absmiddle />The message has been deleted";
                }

                BindData();
                rowNum.Value = "-1";
                
                // Both the detail and list panels are refreshed explicitly in this partial
                // postback.
                updatePanelDetail.Update();
                updatePanelMessages.Update();
            }
            else
            {
                lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                lblSuccessMessage.Text = "";
            }
        }
        catch
        {
            lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessage.Text = "";
        }
    }

    protected void btnReplyDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        
        Session["ComposeBackAddr"] = "Default.aspx";
        
        // The sender's name and address of the opened message come from hidden inputs. If either
        // is missing, the handler goes to the error page.
        HtmlInputHidden fullName = (HtmlInputHidden)this.FindControl("fullName");
        HtmlInputHidden eMail = (HtmlInputHidden)this.FindControl("eMail");

        if ((fullName == null) || (eMail == null))
        {
            Response.Redirect("Error.aspx");
            return;
        }

        string encryptedValue = "";
        
        Crypto crypto;

        try
        {
            crypto = new Crypto();

            // The address and name are encrypted together as "email,name" and passed as the id
            // parameter.
            encryptedValue = crypto.EncryptByTripleDES(eMail.Value.Trim() + "," + fullName.Value.Trim());
        }
        catch
        {
            Response.Redirect("Error.aspx");
            return;
        }

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        
        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");

        // mainTab is reused as a flag for Compose.aspx: 1 for Sent and 0 for any other tab.
        int mainTab = Convert.ToInt32(Session["MainTab"]);
        
        if (mainTab == ((int)Constants.MainTabs.Sent)) 
        {
        	mainTab = 1;
        }
        else
        {
        	mainTab = 0;
        }
        
    	// For example, with rowNum "-1" and messageId "57" the target is
    	// Compose.aspx?id=…&mid=57&tab=0. With a row selected, sel=57 is also added.
    	if ((rowNum == null) || (rowNum.Value == "-1"))
    	{
	        if ((messageId != null) && (messageId.Value != "0"))
	        {
		        Response.Redirect("Compose.aspx?id=" + encryptedValue + "&mid=" + messageId.Value.Trim() + "&tab=" + mainTab);
		        return;
		    }

	        Response.Redirect("Compose.aspx?id=" + encryptedValue);
	        return;
        }
        
        if ((messageId != null) && (messageId.Value != "0"))
        {
	        Response.Redirect("Compose.aspx?id=" + encryptedValue + "&sel=" + messageId.Value.Trim()  + "&mid=" + messageId.Value.Trim()  + "&tab=" + mainTab);
	        return;
        }

        Response.Redirect("Compose.aspx?id=" + encryptedValue);
    }

    protected void btnForwardDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        
        Session["ComposeBackAddr"] = "Default.aspx";
        
        // The value of the hidden input "file" is passed unchanged as the forward parameter. mid,
        // tab and sel follow the same rules as in the reply handler.
        HtmlInputHidden message = (HtmlInputHidden)this.FindControl("file");

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        
        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");

        int mainTab = Convert.ToInt32(Session["MainTab"]);
        
        if (mainTab == ((int)Constants.MainTabs.Sent))
        {
        	mainTab = 1;
        }
        else
        {
        	mainTab = 0;
        }

    	if ((rowNum == null) || (rowNum.Value == "-1"))
    	{
	        if ((messageId != null) && (messageId.Value != "0"))
	        {
		        Response.Redirect("Compose.aspx?forward=" + message.Value + "&mid=" + messageId.Value.Trim() + "&tab=" + mainTab);
		        return;
		    }

	        Response.Redirect("Compose.aspx?forward=" + message.Value);
	        return;
        }
        
        if ((messageId != null) && (messageId.Value != "0"))
        {
	        Response.Redirect("Compose.aspx?forward=" + message.Value + "&sel=" + messageId.Value.Trim() + "&mid=" + messageId.Value.Trim() + "&tab=" + mainTab);
	        return;
        }

        Response.Redirect("Compose.aspx?forward=" + message.Value);
    }

    /// <summary>
    /// Moves the message whose id is in messageId to Junk or back to the Inbox, using the same
    /// modes as btnJunk_Click. It rebinds and refreshes only the list panel, and only on success.
    /// On the Sent tab it returns after clearing the labels.
    /// </summary>
    protected void btnJunkDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessage.Text = "";
        lblSuccessMessage.Text = "";

        HtmlInputHidden messageId = (HtmlInputHidden)this.FindControl("messageId");

        try
        {
            long mId = Convert.ToInt64(messageId.Value);

            if (mId > 0)
            {
            	int mainTab = Convert.ToInt32(Session["MainTab"]);

        		int mode = 1;
        		
            	if (mainTab == ((int)Constants.MainTabs.Sent)) //error
            	{
            		return;
        		}
        		else if (mainTab == ((int)Constants.MainTabs.All))
        		{
        			mode = 1; //move to junk
        		}
        		else if (mainTab == ((int)Constants.MainTabs.Junk))
        		{
        			mode = 0;
        		}
        		
                bool succeeded = Messages.MoveMessagesToJunk(Convert.ToInt64(Session["UserID"]), mId.ToString(), mode);

                if (!succeeded)
                {
                    lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                    lblSuccessMessage.Text = "";
                }
                else
                {
           	        string tmpText = "The message has been moved";

        			if (mainTab == ((int)Constants.MainTabs.All))
        			{
		    			tmpText = tmpText + " to Junk folder.";
					}
					else
					{
						tmpText = tmpText + " to Inbox folder.";
					}
	       
                    lblSuccessMessage.Text = @"<img src='images/info.gif' border=0 align=absmiddle />" + tmpText;
                    
                    BindData();
                    rowNum.Value = "-1";
                    
                    updatePanelMessages.Update();
                }
            }
            else
            {
                lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                lblSuccessMessage.Text = "";
            }
        }
        catch
        {
            lblErrorMessage.Text = @"<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessage.Text = "";
        }
    }
    
    /// <summary>
    /// Does nothing itself, but a postback from it still runs Page_Load, which restores the paging
    /// state and the tab settings.
    /// </summary>
    protected void hiddenButton1_Click(object sender, EventArgs e)
    {
    }
}
