/*
 * Lists member profiles, or the signed-in user's favorites, in a paged DataList with tabs, page
 * links and buttons to view, message, add to favorites or remove from favorites. Page_Load takes
 * the current page from Session and the record total from ViewState, rebuilds the page links on
 * every postback, then applies the tab stored in Session["PublicTab"]. BindData fetches one page
 * through Users, clamps the page number, fills the labels and the list, and writes the page back
 * to Session; most tab, paging and favorites handlers call it to refresh. Hidden inputs rowNum,
 * tabNum and userId carry the highlighted row index, the active tab and the profile shown in
 * detail between browser and server.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Public : System.Web.UI.Page
{
    /// <summary>
    /// Attribute text that marks the Profiles tab item as selected, either id="selected" or empty;
    /// liFavorites does the same for the Favorites tab, and at most one of the two is set.
    /// </summary>
    protected String liProfles = "";
    protected String liFavorites = "";
    /// <summary>
    /// One-based page number, kept across requests in Session["CurrentPage"] and not in ViewState.
    /// </summary>
    long _currentPage = 1;
    /// <summary>
    /// Row count from the last Users query, kept across postbacks in ViewState["TotalRecords"] so
    /// ShowPaging can rebuild the links without querying again.
    /// </summary>
    long _totalRecords;

    protected void Page_Load(object sender, EventArgs e)
    {
        // On the first request the list is bound from the database; on a postback only the page
        // links are rebuilt.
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
            // A postback without a stored page, for example after the session has expired, cannot
            // restore paging and goes to the error page.
            if (Session["CurrentPage"] == null)
            {
                Response.Redirect("Error.aspx");
                return;
            }
            _totalRecords = Convert.ToInt64(this.ViewState["TotalRecords"]);
            _currentPage = Convert.ToInt64(Session["CurrentPage"]);
            // The page LinkButtons are created in code, so they must be created again on every
            // postback before events run, or their Command events never fire; Page_Load runs
            // before the control event handlers, so those handlers see the restored page and
            // total.
            ShowPaging();
        }

        //Selecting one item if BackSel
        if (Session["BackSel"]!=null)
        {
            // Session["BackSel"] holds a profile id; when it is found among the bound rows, its
            // zero-based index goes into rowNum so the client can highlight that row. Any failure
            // is ignored and leaves no row selected.
            try
            {
                Int32 id = Convert.ToInt32(Session["BackSel"]);
                // The value is removed at once so the selection is applied only on the first load
                // after it is set.
                Session.Remove("BackSel");
                //Looking for a profile
                DataListItemCollection items = dlProfiles.Items;
                // i2 always equals i, so rowNum receives the DataList item index of the match.
                Int32 i2 = 0;
                for (Int32 i = 0; i < items.Count; i++)
                {
                    Int64 id1 = Convert.ToInt64(dlProfiles.DataKeys[i]);
                    if (id1 == id)
                    {
                        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
                        rowNum.Value = i2.ToString();
                        break;
                    }
                    i2++;
                }
            }
            catch
            {
            }
        }

        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");
        //In case of the first opening
        Constants.PublicTabs t = (Constants.PublicTabs)Convert.ToInt32(Session["PublicTab"]);
        // The Favorites tab needs a signed-in user; without Session["UserID"] the page falls back
        // to the Profiles tab, matching the choice BindData makes.
        if (t == Constants.PublicTabs.Favorites && Session["UserID"] == null)
            t = Constants.PublicTabs.Profiles;
        switch (t)
        {
            case Constants.PublicTabs.Favorites:
                liProfles = "";
                liFavorites = "id=\"selected\"";
                tabNum.Value = "1";
                btnAddToFavoritesTop.Visible = btnAddToFavoritesBottom.Visible = false;
                btnRemoveFromFavoritesTop.Visible = btnRemoveFromFavoritesBottom.Visible = true;
                break;
            case Constants.PublicTabs.Profiles:
            default:
                liProfles = "id=\"selected\"";
                liFavorites = "";
                tabNum.Value = "0";
                btnAddToFavoritesTop.Visible = btnAddToFavoritesBottom.Visible = true;
                btnRemoveFromFavoritesTop.Visible = btnRemoveFromFavoritesBottom.Visible = false;
                break;
        }
        // With UseSubmitBehavior off, these buttons render as plain buttons that post back through
        // the page's __doPostBack script instead of submitting the form.
        btnComposeDetailTop.UseSubmitBehavior = btnComposeDetailBottom.UseSubmitBehavior = false;
        btnAddToFavoritesDetailTop.UseSubmitBehavior = btnAddToFavoritesDetailBottom.UseSubmitBehavior = false;
        btnRemoveFromFavoritesDetailTop.UseSubmitBehavior = btnRemoveFromFavoritesDetailBottom.UseSubmitBehavior = false;
        btnAddToFavoritesTop.UseSubmitBehavior = btnAddToFavoritesBottom.UseSubmitBehavior = false;
        btnRemoveFromFavoritesTop.UseSubmitBehavior = btnRemoveFromFavoritesBottom.UseSubmitBehavior = false;        
        // Lets the profile view page return to this list.
        Session["ViewProfileBackAddr"] = "Public.aspx";
    }

    /// <summary>
    /// Loads one page of rows and refreshes every list-related control; it reads _currentPage and
    /// writes _currentPage and _totalRecords.
    /// </summary>
    private void BindData()
    {
        _totalRecords = 0;

        // Converts the page number to a one-based start row, e.g. page 3 with 10 per page gives
        // row 21.
        long firstRow = (_currentPage - 1) * Constants.profilesPerPage + 1;
        ArrayList alProfiles = null;
        Constants.PublicTabs t = (Constants.PublicTabs)Convert.ToInt32(Session["PublicTab"]);
        // Signed-in users see profiles with every permission, anonymous users only public ones;
        // Favorites is used only when the tab is Favorites and a user is signed in.
        if (t == Constants.PublicTabs.Profiles || Session["UserID"] == null)
        {
            //Looking for Users
            Int32 permission = (Int32)Constants.Permission.Public;
            if (Session["UserID"] != null)
            {
                permission = (Int32)Constants.Permission.All;
            }
            alProfiles = Users.ListProfiles(firstRow, Constants.profilesPerPage, permission, 0, ref _totalRecords);
        }
        else
        {
            //Looking for Favorites
            alProfiles = Users.ListFavorites(firstRow, Constants.profilesPerPage, Convert.ToInt64(Session["UserID"]), 0, ref _totalRecords);
        }

        // A null list means the Users call failed; an empty list is a valid result.
        if (alProfiles == null)
        {
            Response.Redirect("Error.aspx");
            return;
        }

        // Steps back a page at a time until the start row lies inside the total. Example with 10
        // per page and 15 records: start 21 becomes 11, the page becomes (11+9)/10 = 2, and the
        // label reads "Profiles 11-15 of 15". The rows were already fetched with the requested
        // start row; this step sets only the label, the page number and what is saved to Session.
        while (firstRow > _totalRecords && firstRow > 1)
            firstRow = firstRow - Constants.profilesPerPage;
        // With 0 records the start row stays 1 and lastRow becomes 0, but the paging panels are
        // hidden further down.
        if (firstRow < 1) firstRow = 1;
        _currentPage = (firstRow + Constants.profilesPerPage - 1) / Constants.profilesPerPage;
        long lastRow = firstRow + Constants.profilesPerPage - 1;
        if (lastRow > _totalRecords)
            lastRow = _totalRecords;

        if (_totalRecords == 1)
        {
            lblShowRecordsTop.Text = lblShowRecordsBottom.Text = "Profile " + firstRow.ToString() + "-" + lastRow.ToString() + " of " + _totalRecords;
        }
        else
        {
            lblShowRecordsTop.Text = lblShowRecordsBottom.Text = "Profiles " + firstRow.ToString() + "-" + lastRow.ToString() + " of " + _totalRecords;
        }

        dlProfiles.DataSource = alProfiles;
        this.dlProfiles.DataBind();

        //набить ClientID
        HtmlGenericControl td;
        // Static ClientIDMode keeps these cells' ids free of the naming-container prefix, so
        // client script can find them by their plain id.
        foreach (DataListItem i in dlProfiles.Items)
        {
            td = (HtmlGenericControl)i.FindControl("tdDisplayName");
            td.ClientIDMode = ClientIDMode.Static;
            td = (HtmlGenericControl)i.FindControl("tdUserId");
            td.ClientIDMode = ClientIDMode.Static;
        }

        ShowPaging();

        // Saves the total for ShowPaging on the next postback and the page for Page_Load.
        this.ViewState["TotalRecords"] = _totalRecords;
        Session["CurrentPage"] = _currentPage;

        if (_totalRecords == 0)
        {
            updatePanelTop.Visible = updatePanelBottom.Visible = false;
            lblMessage.Text = "<p>There are no profiles.</p>";
        }
        else
        {
            updatePanelTop.Visible = updatePanelBottom.Visible = true;
            lblMessage.Text = "";
        }
    }

    /// <summary>
    /// Builds the numbered page links, showing up to 9 pages either side of the current page, plus
    /// Prev and Next links. Page count is the total over Constants.messagesPerPage, rounded up.
    /// </summary>
    private void ShowPaging()
    {
        lnkPrevBottom.Visible = false;
        lnkNextBottom.Visible = false;
        linkButtons.Visible = false;
        // With one page or less, every paging control stays hidden.
        if (_totalRecords <= Constants.messagesPerPage)
            return;
        linkButtons.Controls.Clear();
        long totalPages = _totalRecords / Constants.messagesPerPage;
        if ((_totalRecords % Constants.messagesPerPage) > 0)
        {
            totalPages++;
        }
        // Example: page 15 of 30 shows pages 6 to 24; page 5 of 12 shows pages 1 to 12.
        long firstPage = (_currentPage - 9) > 0 ? (_currentPage - 9) : 1;
        long lastPage = (_currentPage + 9) > totalPages ? totalPages : (_currentPage + 9);
        for (long page = firstPage; page <= lastPage; page++)
        {
            if (page == _currentPage)
            {
                // The current page is plain bold text, not a link.
                Label l = new Label();
                l.Text = "<b>" + page.ToString() + "</b>&nbsp;&nbsp;";
                l.CssClass = "bigText";
                l.ID = "lbl" + page.ToString();
                linkButtons.Controls.Add(l);
            }
            else
            {
                LinkButton l = new LinkButton();
                l.Text = page.ToString();
                l.CssClass = "bigLinkText";
                // The ID depends only on the page number, so the link rebuilt on a postback gets
                // the same ID and the click is routed to it.
                l.ID = "lnk" + page.ToString();
                l.Command += new CommandEventHandler(NavigationLink_Click);
                // Runs the client script changePage before the postback.
                l.OnClientClick = "changePage();";
                l.CommandName = page.ToString();
                l.CommandArgument = page.ToString();

                linkButtons.Controls.Add(l);
                HtmlGenericControl h = new HtmlGenericControl();
                h.InnerHtml = "&nbsp;";
                linkButtons.Controls.Add(h);

                // Registers each link as an asynchronous trigger, so a click refreshes
                // updatePanelPublics through a partial postback rather than reloading the whole
                // page.
                AsyncPostBackTrigger t = new AsyncPostBackTrigger();
                t.ControlID = l.ClientID;
                t.EventName = "Click";
                updatePanelPublics.Triggers.Add(t);
            }
        }
        if (totalPages > 1 && _currentPage > 1)
        {
            lnkPrevBottom.Visible = true;
        }
        if (totalPages > 1 && _currentPage < totalPages)
        {
            lnkNextBottom.Visible = true;
        }
        linkButtons.Visible = true;
    }

    /// <summary>
    /// CommandArgument holds the target page number as text; BindData clamps it if the record count
    /// has shrunk.
    /// </summary>
    protected void NavigationLink_Click(object sender, CommandEventArgs e)
    {
        string paramStr = e.CommandArgument.ToString();
        _currentPage = Convert.ToInt64(paramStr);
        this.BindData();
    }

    protected void lnkPrev_Click(object sender, EventArgs e)
    {
        // Page 1 has no previous page, so the click does nothing.
        if (_currentPage == 1)
            return;
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        // -1 in rowNum means no highlighted row, because the row indexes change with the page.
        rowNum.Value = "-1";
        _currentPage--;
        BindData();
    }

    protected void lnkNext_Click(object sender, EventArgs e)
    {
        // Page count is worked out the same way as in ShowPaging; on the last page the click does
        // nothing.
        long totalPages = _totalRecords / Constants.messagesPerPage;
        if ((_totalRecords % Constants.messagesPerPage) > 0)
        {
            totalPages++;
        }
        if (_currentPage >= totalPages)
            return;
        _currentPage++;
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        rowNum.Value = "-1";
        BindData();
    }

    /// <summary>
    /// Switches to the Profiles tab: resets the row and tab inputs, clears every message label,
    /// saves the tab in Session and binds page 1.
    /// </summary>
    protected void lnkProfles_Click(object sender, EventArgs e)
    {
        //сбрасывается тек. ряд
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");
        rowNum.Value = "-1";
        tabNum.Value = "0";

        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        Session["PublicTab"] = (Int32)Constants.PublicTabs.Profiles;

        liProfles = "id=\"selected\"";
        liFavorites = "";

        _currentPage = 1;
        BindData();

        // Set after BindData because they are the Profiles-tab favorite buttons: add is shown,
        // remove hidden.
        btnAddToFavoritesTop.Visible = btnAddToFavoritesBottom.Visible = true;
        btnRemoveFromFavoritesTop.Visible = btnRemoveFromFavoritesBottom.Visible = false;
    }

    /// <summary>
    /// Mirror of lnkProfles_Click for the Favorites tab; BindData still shows profiles if no user
    /// is signed in.
    /// </summary>
    protected void lnkFavorites_Click(object sender, EventArgs e)
    {
        //сбрасывается тек. ряд
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        HtmlInputHidden tabNum = (HtmlInputHidden)this.FindControl("tabNum");
        rowNum.Value = "-1";
        tabNum.Value = "1";

        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        Session["PublicTab"] = (Int32)Constants.PublicTabs.Favorites;

        liProfles = "";
        liFavorites = "id=\"selected\"";

        _currentPage = 1;
        BindData();

        btnAddToFavoritesTop.Visible = btnAddToFavoritesBottom.Visible = false;
        btnRemoveFromFavoritesTop.Visible = btnRemoveFromFavoritesBottom.Visible = true;
    }

    protected void dlProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {

        // The key of the clicked row is the profile id, which is encrypted with TripleDES before
        // it goes into the query string.
        Int64 id = Convert.ToInt64(dlProfiles.DataKeys[dlProfiles.SelectedIndex]);

        //Encrypting
        string encId = "";
        try
        {
            Crypto c = new Crypto();
            encId = c.EncryptByTripleDES(id.ToString());
        }
        catch
        {
            Response.Redirect("Error.aspx");
            return;
        }

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        // A highlighted row means a detail view is open, so the userId input is forwarded as sel
        // unless it holds "0"; otherwise only the encrypted id is passed.
        if (rowNum == null || rowNum.Value == "-1")
        {
            Response.Redirect("ViewProfile.aspx?id=" + encId);
        }
        else
        {
            HtmlInputHidden userId = (HtmlInputHidden)this.FindControl("userId");
            if (userId != null && userId.Value != "0")
            {
                Response.Redirect("ViewProfile.aspx?id=" + encId + "&sel=" + userId.Value.Trim());
            }
            else
            {
                Response.Redirect("ViewProfile.aspx?id=" + encId);
            }
        }
    }

    /// <summary>
    /// Opens the compose page for the profile in the detail view, sending "email,name" from the
    /// hidden inputs fullName and eMail as one encrypted id value.
    /// </summary>
    protected void btnComposeDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        // Lets the compose page return to this list.
        Session["ComposeBackAddr"] = "Public.aspx";
        HtmlInputHidden name = (HtmlInputHidden)this.FindControl("fullName");
        HtmlInputHidden email = (HtmlInputHidden)this.FindControl("eMail");
        if (name == null || email == null)
        {
            Response.Redirect("Error.aspx");
            return;
        }

        //Encrypting
        string encData = "";
        try
        {
            Crypto c = new Crypto();
            encData = c.EncryptByTripleDES(email.Value.Trim() + "," +name.Value.Trim());
        }
        catch
        {
            Response.Redirect("Error.aspx");
            return;
        }

        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        if (rowNum == null || rowNum.Value == "-1")
        {
            Response.Redirect("Compose.aspx?id=" + encData);
        }
        else
        {
            HtmlInputHidden userId1 = (HtmlInputHidden)this.FindControl("userId");
            if (userId1 != null && userId1.Value != "0")
            {
                Response.Redirect("Compose.aspx?id=" + encData + "&sel=" + userId1.Value.Trim());
            }
            else
            {
                Response.Redirect("Compose.aspx?id=" + encData);
            }
        }
    }

    /// <summary>
    /// Adds the ticked profiles to the signed-in user's favorites; anonymous users are sent to log
    /// in first.
    /// </summary>
    protected void btnAddToFavorites_Click(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login_verify.aspx?ReturnURL=Public.aspx");
            return;
        }
        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        String lstId = "";
        DataListItemCollection items = dlProfiles.Items;
        Int32 chkCount = 0;
        // Builds a comma-separated id list with a trailing comma, e.g. "12,45,", from each ticked
        // chkSelect.
        for (Int32 i = 0; i < items.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)items[i].FindControl("chkSelect");
            if (chk!=null && chk.Checked)
            {
                lstId += dlProfiles.DataKeys[i].ToString() + ",";
                chkCount++;
            }
        }
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        if (lstId.Equals(""))
        {
            // With nothing ticked, falls back to the highlighted row, whose index in rowNum picks
            // its data key; if no row is highlighted either, shows an error and stops.
            if (rowNum != null && rowNum.Value != "-1")
            {
                lstId = dlProfiles.DataKeys[Convert.ToInt32(rowNum.Value)].ToString();
            }
            else
            {
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There are no users selected.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
        }

        if (!Users.InsertFavorites(Convert.ToInt64(Session["UserID"]),lstId))
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
            return;
        }

        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        string message = "";
        // chkCount counts only ticked boxes, so the highlighted-row fallback (count 0) and a
        // single tick both get the singular message.
        if (chkCount>1)
        {
            message = chkCount.ToString() + " users have been added to Favorites";
        }
        else
        {
            message = "The user has been added to Favorites";
        }
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" +
                    message;
        BindData();
        // Cleared after rebinding because the row indexes may now point at other profiles.
        rowNum.Value = "-1";
    }

    /// <summary>
    /// Removes the ticked profiles, or the highlighted one, from the favorites, in the same way as
    /// btnAddToFavorites_Click.
    /// </summary>
    protected void btnRemoveFromFavorites_Click(object sender, EventArgs e)
    {
        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        String lstId = "";
        DataListItemCollection items = dlProfiles.Items;
        Int32 chkCount = 0;
        for (Int32 i = 0; i < items.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)items[i].FindControl("chkSelect");
            if (chk != null && chk.Checked)
            {
                lstId += dlProfiles.DataKeys[i].ToString() + ",";
                chkCount++;
            }
        }
        HtmlInputHidden rowNum = (HtmlInputHidden)this.FindControl("rowNum");
        if (lstId.Equals(""))
        {
            if (rowNum != null && rowNum.Value != "-1")
            {
                lstId = dlProfiles.DataKeys[Convert.ToInt32(rowNum.Value)].ToString();
            }
            else
            {
                lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There are no users selected.";
                lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
                return;
            }
        }

        if (!Users.DeleteFavorites(Convert.ToInt64(Session["UserID"]), lstId))
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
            return;
        }

        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        string message = "";
        if (chkCount > 1)
        {
            message = chkCount.ToString() + " users have been removed from Favorites";
        }
        else
        {
            message = "The user has been removed from Favorites";
        }
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" +
                    message;

        BindData();
        rowNum.Value = "-1";

        // When the list is now empty, the "no profiles" text set by BindData is shown together
        // with the success message.
        if (_totalRecords == 0)
        {
            lblMessage.Text = "<p>" + lblSuccessMessageTop.Text + "</p><p>There are no profiles.</p>";
        }
    }

    /// <summary>
    /// Adds the profile shown in the detail view, whose id is in the userId input, to the
    /// favorites. A value that does not parse, or one that is zero or less, shows the error text.
    /// </summary>
    protected void btnAddToFavoritesDetail_Click(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            Response.Redirect("Login_verify.aspx?ReturnURL=Public.aspx");
            return;
        }
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";

        HtmlInputHidden userId = (HtmlInputHidden)this.FindControl("userId");
        Int64 id;
        try
        {
            id = Convert.ToInt64(userId.Value);
            if (id > 0)
            {
                if (!Users.InsertFavorites(Convert.ToInt64(Session["UserID"]), id.ToString()))
                {
                    lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                        "There has been an error processing your request. Please try again.";
                }
                else
                {
                    lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" +
                        "The user has been added to Favorites folder.";
                }
                // Rebinds so the list matches the stored favorites, then refreshes both detail
                // message panels explicitly, since this runs inside a partial postback.
                BindData();
                rowNum.Value = "-1";
                updatePanelDetailMessageTop.Update();
                updatePanelDetailMessageBottom.Update();
            }
            else
            {
                lblSuccessMessageDetailTop.Text = "";
                lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
            }
        }
        catch
        {
            lblSuccessMessageDetailTop.Text = "";
            lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
        }
    }

    /// <summary>
    /// Removes the profile shown in detail from the favorites, then rebinds the list and refreshes
    /// the message, list and paging panels.
    /// </summary>
    protected void btnRemoveFromFavoritesDetail_Click(object sender, EventArgs e)
    {
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        lblErrorMessageDetailTop.Text = lblErrorMessageDetailBottom.Text = "";
        lblSuccessMessageDetailTop.Text = lblSuccessMessageDetailBottom.Text = "";

        HtmlInputHidden userId = (HtmlInputHidden)this.FindControl("userId");
        Int64 id;
        try
        {
            id = Convert.ToInt64(userId.Value);
            if (id > 0)
            {
                if (!Users.DeleteFavorites(Convert.ToInt64(Session["UserID"]), id.ToString()))
                {
                    lblErrorMessageDetailTop.Text = 
                        "<img src='images/error.gif' border=0 align=absmiddle />" +
                        "There has been an error processing your request. Please try again.";
                }
                else
                {
                    lblSuccessMessageDetailTop.Text = 
                        "<img src='images/info.gif' border=0 align=absmiddle />" +
                        "The user has been removed from Favorites folder.";
                    BindData();
                    rowNum.Value = "-1";
                    updatePanelDetailMessageTop.Update();
                    updatePanelPublics.Update();
                    // After the last favorite is removed, the paging panels are hidden and the
                    // right-hand panel is refreshed to show the empty message.
                    if (_totalRecords == 0)
                    {
                        updatePanelTop.Visible = updatePanelBottom.Visible = false;
                        lblMessage.Text = "<p>There are no profiles.</p>";
                        updatePanelRight.Update();
                    }
                    else
                    {
                        updatePanelTop.Visible = updatePanelBottom.Visible = true;
                        lblMessage.Text = "";
                        updatePanelTop.Update();
                        updatePanelBottom.Update();
                    }
                }
            }
            else
            {
                lblSuccessMessageDetailTop.Text = "";
                lblErrorMessageDetailTop.Text = 
                    "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
            }
        }
        catch
        {
            lblSuccessMessageDetailTop.Text = "";
            lblErrorMessageDetailTop.Text = 
                    "<img src='images/error.gif' border=0 align=absmiddle />" +
                    "There has been an error processing your request. Please try again.";
        }
    }

    protected void hiddenButton1_Click(object sender, EventArgs e)
    {
    }
}
