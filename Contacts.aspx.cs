/*
 * Lists a signed-in user's contacts and groups in a grid and acts on the rows ticked in it.
 * BindData loads the list through Users.ListContactAndGroups using the top search text. It fills
 * the grid, the "first - count of total" trackers and, on the first load only, the two group
 * drop-downs. The delete, add-to-group and search handlers call BindData again once they are done.
 * Every row-based handler reads the same template controls (chkSelect, lblIsGroup, lblNum,
 * lblName, lblEmailAddress) and DataKeys by index, so renaming a template id breaks them. Session
 * passes the user id, the chosen row, the recipient list and the return addresses to other pages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Contacts : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // A missing UserID ends the forms login and stops the request, since every later step
        // converts that value to a number.
        if (Session["UserID"] == null)
        {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }

        if (!IsPostBack)
        {
            BindData();
        }

        // With UseSubmitBehavior off, these buttons post back through the page's script instead of
        // acting as HTML submit buttons. This runs on every request, not only the first.
        btnComposeTop.UseSubmitBehavior = false;
        btnDeleteTop.UseSubmitBehavior = false;
        btnSearchContactsTop.UseSubmitBehavior = false;
        btnCreateContactTop.UseSubmitBehavior = false;
        btnComposeBottom.UseSubmitBehavior = false;
        btnDeleteBottom.UseSubmitBehavior = false;
        btnSearchContactsBottom.UseSubmitBehavior = false;
        btnCreateContactBottom.UseSubmitBehavior = false;

        // ViewProfile and EditContact pages read these keys to return here; NoPermission uses
        // ViewProfileBackAddr for its Back button.
        Session["ViewProfileBackAddr"] = Session["EditContactBackAddr"] = "Contacts.aspx";
    }

    private void BindData()
    {
        // Only the top search box feeds the query; the bottom search handler copies its text here
        // first, so either box filters the list.
        DataSet ds = Users.ListContactAndGroups(Convert.ToInt64(Session["UserID"]), txtSearchContactsTop.Text.Trim());

        if (ds == null)
        {
            Response.Redirect("Error.aspx");
            return;
        }

        dgContacts.DataSource = ds;
        dgContacts.DataBind();

        // c counts the rows bound to the grid, while total comes from the first row of the second
        // result table. For example, 12 rows out of 40 gives "1 - 12 of 40", and no rows gives "0
        // - 0 of 40".
        long c = dgContacts.Items.Count;
        lblMessage.Text = "<img src='images/info.gif' border=0 align=absmiddle />There are no contacts or groups.";
        long total = Convert.ToInt32(ds.Tables[1].Rows[0]["TotalRec"]);
        lblTrackerTop.Text = lblTrackerBottom.Text = (c == 0 ? "0 - " : "1 - ") + c.ToString() + " of " + total.ToString();

        if (c <= 0)
        {
            lblMessage.Visible = true;
            dgContacts.Visible = false;
        }
        else
        {
            lblMessage.Visible = false;
            dgContacts.Visible = true;
        }

        // The drop-downs are filled once and kept in view state across postbacks, so a rebind
        // after a postback does not add duplicate entries. Index 0 is always the placeholder item
        // with an empty value.
        if (!IsPostBack)
        {
            ddlAddContactToTop.Items.Add(new ListItem("Add contact to...", ""));
            ddlAddContactToBottom.Items.Add(new ListItem("Add contact to...", ""));

            if (c > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    int isGroup = Convert.ToInt32(dr["IsGroup"]);
                    string name = dr["NickName"].ToString().Trim();
                    long id = Convert.ToInt64(dr["ContactId"]);
                    // Only groups become targets, with ContactId as the value that
                    // InsertContactToGroup later receives as toGroupId.
                    if (isGroup > 0)
                    {
                        ddlAddContactToTop.Items.Add(new ListItem(name, id.ToString()));
                        ddlAddContactToBottom.Items.Add(new ListItem(name, id.ToString()));
                    }
                }
            }
        }

        ds.Dispose();
    }

    protected void dgContacts_SelectedIndexChanged(object sender, EventArgs e)
    {
        // DataKeys holds the row's id. A lblIsGroup value of "1" sends the user to the group
        // editor with the group's name; any other value opens the contact editor.
        string s = dgContacts.DataKeys[dgContacts.SelectedIndex].ToString();
        Session["ContactOrGroupID"] = s;
        Label lblIsGroup = (Label)dgContacts.SelectedItem.FindControl("lblIsGroup");
        if (lblIsGroup.Text == "1")
        {
            Label lblName = (Label)dgContacts.SelectedItem.FindControl("lblName");
            Session["GroupName"] = lblName.Text;
            Response.Redirect("EditGroup.aspx");
        }
        else
        {
            Response.Redirect("EditContact.aspx");
        }
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // The id lists end with a comma, for example "3,7,", and are passed to
        // Users.DeleteContactAndGroups in that form. Contacts and groups are counted separately so
        // the message can name what was deleted.
        string contactListIDs = "";
        string groupListIDs = "";
        long nGroup = 0;
        long nContact = 0;

        DataGridItemCollection dgCollections = dgContacts.Items;
        for (int i = 0; i < dgCollections.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)dgCollections[i].FindControl("chkSelect");
            if (chk != null && chk.Checked == true)
            {
                Label lbl = (Label)dgCollections[i].FindControl("lblIsGroup");
                if (lbl.Text == "1") // Group
                {
                    groupListIDs += dgContacts.DataKeys[i].ToString() + ",";
                    nGroup++;
                }
                else
                {
                    contactListIDs += dgContacts.DataKeys[i].ToString() + ",";
                    nContact++;
                }
            }
        }

        if (nGroup == 0 && nContact == 0)
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There are no contacts or groups selected.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
            return;
        }

        // The message depends on the counts. One contact gives "The contact has been deleted.",
        // while 2 contacts and 1 group give "3 contacts and groups have been deleted." The grid is
        // only rebound after a success, so the ticked rows stay visible after a failure.
        if (Users.DeleteContactAndGroups(contactListIDs, groupListIDs))
        {
            string msg = "";
            if (nGroup == 0)
            {
                if (nContact == 1)
                {
                    msg += "The contact has been deleted.";
                }
                else
                {
                    msg = msg + nContact.ToString() + " contacts have been deleted.";
                }
            }
            else if (nContact == 0)
            {
                if (nGroup == 1)
                {
                    msg += "The group has been deleted.";
                }
                else
                {
                    msg = msg + nGroup.ToString() + " groups have been deleted.";
                }
            }
            else
            {
                msg = msg + (nContact + nGroup).ToString() + " contacts and groups have been deleted.";
            }

            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" + msg;
            BindData();
        }
        else
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        }
    }

    /// <summary>
    /// Adds every ticked row to the group toGroupId. A contact counts as 1 toward nTotal, and a
    /// group counts as its lblNum member count. For example, one contact plus a group of 4 members
    /// reports "5 contacts". If the only ticked row is a group with 0 members, nTotal is 0 and the
    /// "none selected" error appears.
    /// </summary>
    protected void InsertContactToGroup(long toGroupId, string groupName)
    {
        string contactListIDs = "";
        string groupListIDs = "";
        long nTotal = 0;

        DataGridItemCollection dgCollections = dgContacts.Items;
        for (int i = 0; i < dgCollections.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)dgCollections[i].FindControl("chkSelect");
            if (chk != null && chk.Checked == true)
            {
                Label lbl = (Label)dgCollections[i].FindControl("lblIsGroup");
                if (lbl.Text == "1") // Group
                {
                    groupListIDs += dgContacts.DataKeys[i].ToString() + ",";
                    Label lblNum = (Label)dgCollections[i].FindControl("lblNum");
                    nTotal = nTotal + Convert.ToInt64(lblNum.Text);
                }
                else
                {
                    contactListIDs += dgContacts.DataKeys[i].ToString() + ",";
                    nTotal++;
                }
            }
        }

        // Both drop-downs go back to the placeholder, so picking the same group again still raises
        // SelectedIndexChanged, which only fires when the selection changes.
        ddlAddContactToTop.SelectedIndex = ddlAddContactToBottom.SelectedIndex = 0;

        if (nTotal == 0)
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There are no contacts or groups selected.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
            return;
        }

        if (Users.InsertContactsToGroup(contactListIDs, groupListIDs, toGroupId))
        {
            string msg = "";
            if (nTotal == 1)
            {
                // The group name is HTML-encoded because it is placed in label markup.
                msg += "The contact has been added to group \"" + HttpUtility.HtmlEncode(groupName) + "\".";
            }
            else
            {
                msg = msg + nTotal.ToString() + " contacts have been added to group \"" + HttpUtility.HtmlEncode(groupName) + "\".";
            }

            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "<img src='images/info.gif' border=0 align=absmiddle />" + msg;
            BindData();
        }
        else
        {
            lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";
        }
    }

    protected void ddlAddContactToTop_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The placeholder has an empty value, and Convert.ToInt64 would throw on it, so index 0 is
        // ignored.
        if (ddlAddContactToTop.SelectedIndex == 0)
        {
            return;
        }

        long toGroupId = Convert.ToInt64(ddlAddContactToTop.SelectedValue);
        InsertContactToGroup(toGroupId, ddlAddContactToTop.SelectedItem.Text.ToString());
    }

    protected void ddlAddContactToBottom_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (ddlAddContactToBottom.SelectedIndex == 0)
        {
            return;
        }

        long toGroupId = Convert.ToInt64(ddlAddContactToBottom.SelectedValue);
        InsertContactToGroup(toGroupId, ddlAddContactToBottom.SelectedItem.Text.ToString());
    }

    protected void btnSearchContactsTop_Click(object sender, EventArgs e)
    {
        // Clears the old result messages, trims the search text and copies it to the bottom box so
        // both toolbars show the same filter.
        lblErrorMessageTop.Text = lblErrorMessageBottom.Text = "";
        lblSuccessMessageTop.Text = lblSuccessMessageBottom.Text = "";

        txtSearchContactsTop.Text = txtSearchContactsTop.Text.Trim();
        txtSearchContactsBottom.Text = txtSearchContactsTop.Text;
        BindData();
    }

    protected void btnSearchContactsBottom_Click(object sender, EventArgs e)
    {
        txtSearchContactsBottom.Text = txtSearchContactsBottom.Text.Trim();
        txtSearchContactsTop.Text = txtSearchContactsBottom.Text;
        BindData();
    }

    protected void btnCreateContact_Click(object sender, EventArgs e)
    {
        Response.Redirect("CreateContact.aspx");
    }

    protected void btnCompose_Click(object sender, EventArgs e)
    {
        // Builds a recipient list of entries in the form "Name" <address>, each ending in ", ", so
        // the list keeps a trailing separator.
        Session["SendTo"] = "";

        DataGridItemCollection dgCollections = dgContacts.Items;
        for (int i = 0; i < dgCollections.Count; i++)
        {
            HtmlInputCheckBox chk = (HtmlInputCheckBox)dgCollections[i].FindControl("chkSelect");
            if (chk != null && chk.Checked == true)
            {
                Label lbl = (Label)dgCollections[i].FindControl("lblIsGroup");
                if (lbl.Text == "1") // Group
                {
                    // Retrieving the name and email address list for each group.
                    Label lblNum = (Label)dgCollections[i].FindControl("lblNum");
                    long nTotal = Convert.ToInt64(lblNum.Text);
                    if (nTotal > 0)
                    {
                        Label lblList = (Label)dgCollections[i].FindControl("lblEmailAddress");
                        // A group's lblEmailAddress holds its member addresses separated by
                        // commas. Each address is matched against the contact rows currently in
                        // the grid, and the first match supplies the display name. Addresses with
                        // no contact row in the current grid, for example rows hidden by a search,
                        // are left out. A contact that is ticked and also belongs to a ticked
                        // group is added twice.
                        foreach(string to in lblList.Text.Trim().Split(','))
                        {
                            string toemail = to.Trim();
                            for (int m = 0; m < dgCollections.Count; m++)
                            {
                                Label lblIsGroup = (Label)dgCollections[m].FindControl("lblIsGroup");
                                if (lblIsGroup.Text == "0")
                                {
                                    Label lblTmp1 = (Label)dgCollections[m].FindControl("lblName");
                                    Label lblTmp2 = (Label)dgCollections[m].FindControl("lblEmailAddress");
                                    if (toemail == lblTmp2.Text.Trim())
                                    {
                                        Session["SendTo"] = Session["SendTo"] + "\"" + lblTmp1.Text.Trim() + "\" <" + lblTmp2.Text.Trim() + ">, ";
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else // Contact
                {
                    Label lblName = (Label)dgCollections[i].FindControl("lblName");
                    Label lblEMail = (Label)dgCollections[i].FindControl("lblEmailAddress");
                    Session["SendTo"] = Session["SendTo"] + "\"" + lblName.Text.Trim() + "\" <" + lblEMail.Text.Trim() + ">, ";
                }
            }
        }

        // Compose reads ComposeBackAddr to return here, and it reads SendTo for the recipients.
        Session["ComposeBackAddr"] = "Contacts.aspx";
        Response.Redirect("Compose.aspx");
    }

    /// <summary>
    /// Returns a "View profile" link only for a numeric id above 0. The id is passed through
    /// Crypto.EncryptByTripleDES and placed in the query string. An empty id, a non-numeric id, an
    /// id of 0 or less, or any exception gives an empty string.
    /// </summary>
    protected string DisplayViewProfile(string userId)
    {
        if (userId == "")
        {
            return "";
        }

        try
        {
            long id = Convert.ToInt64(userId);

            if (id > 0)
            {
                Crypto c = new Crypto();
                string s = c.EncryptByTripleDES(id.ToString());
                return "<a href=\"" + "ViewProfile.aspx?" + "id=" + s + "\">View profile</a>";
            }
        }
        catch
        {
        }

        return "";
    }

    /// <summary>
    /// Shortens a cell's text to about characterLimit characters, and for groups (isgroup not 0)
    /// wraps it in markup. The markup is counted in the length, so the limit is raised by 7 for
    /// column 0 and by 34 for other columns. For a contact with limit 5, "Alexander" becomes
    /// "Alexa...". A limit of 0 or less turns off truncation.
    /// </summary>
    protected string Truncate(string input, int characterLimit, int column, int isgroup, long num)
    {
        string s = "";
        int n = characterLimit;

        if (isgroup != 0)
        {
            if (column == 0)
            {
                n += 7;
                s += "<b>";
            }
            else
            {
                n += 34;
                if (num > 1)
                    s = "<b>" + num.ToString() + " contacts</b> - <font color=#666666>";
                else if (num == 1)
                    s = "<b>1 contact</b> - <font color=#666666>";
                else if (num == 0)
                {
                    // A group with no members shows only the count, with no input text and no
                    // truncation.
                    s = "<b>0 contact</b>";
                    return s;
                }
            }
        }

        s += input;

        // The cut is made after the prefix is added, so for a group the prefix counts toward n. In
        // column 0, "<b>" takes 3 of the 7 extra characters. With limit 20 and a 30-character
        // name, the result keeps "<b>" plus 24 characters, then "...", then "</b>".
        if (s.Length > n && n > 0)
        {
            s = s.Substring(0, n);
            s += "...";
        }

        if (isgroup != 0)
        {
            if (column == 0)
            {
                s += "</b>";
            }
            else
            {
                s += "</font>";
            }
        }

        return s;
    }

    /// <summary>
    /// Gives -1 for a contact and the member count num for a group.
    /// </summary>
    protected long SetChkValue(int isgroup, long num)
    {
        if (isgroup == 0)
        {
            return -1;
        }
        else
        {
            return num;
        }
    }

    protected void hiddenButton1_Click(object sender, EventArgs e)
    {

    }
}
