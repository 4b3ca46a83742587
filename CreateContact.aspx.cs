/*
 * Lets a signed-in user create either a single contact or a named group of contacts, and each form
 * has its own error and success labels. Requests without a UserID in session are signed out and
 * sent to the login page. Both handlers call into Users and read -1 as a duplicate, 0 as a failure
 * and any other value as success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class CreateContact : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		if (Session["UserID"] == null)
		{
			FormsAuthentication.SignOut();

			Response.Redirect("Login_verify.aspx");

			return;
		}

		btnCreateContact.UseSubmitBehavior = false;
		btnCreateGroup.UseSubmitBehavior = false;
	}
	protected void btnCreateContact_Click(object sender, EventArgs e)
	{
		// An invalid page clears the labels of both forms, so stale messages from either form
		// disappear.
		if (!this.Page.IsValid)
		{
			lblErrorMessageContact.Text = "";
			lblSuccessMessageContact.Text = "";

			lblErrorMessageGroup.Text = "";
			lblSuccessMessageGroup.Text = "";

			return;
		}

		string name = txtName.Text.Trim();
		string email = txtEmail.Text.Trim();

		// With an empty name the text before the '@' is used, so an '@' at index 4 gives four
		// characters; no '@', or a leading one, is an error.
		if (name == "")
		{
			int loc = email.IndexOf('@');
			if (loc <= 0)
			{
				lblErrorMessageContact.Text = "There has been an error processing your request. Please try again.";
				lblSuccessMessageContact.Text = "";

				return;
			}

			name = email.Substring(0, loc);
		}

		long returnResult = Users.CreateContact(Convert.ToInt64(Session["UserID"]), name, email);

		if (returnResult == -1)
		{
			lblErrorMessageContact.Text = "The email " + Server.HtmlEncode(email) + " already exists.";
			lblSuccessMessageContact.Text = "";

			return;
		}
		else if (returnResult == 0)
		{
			lblErrorMessageContact.Text = "There has been an error processing your request. Please try again.";
			lblSuccessMessageContact.Text = "";

			return;
		}
		else
		{
			lblErrorMessageContact.Text = "";
			lblSuccessMessageContact.Text = "The contact \"" + Server.HtmlEncode(name) + "\" was successfully created.";
		}
	}
	protected void btnCreateGroup_Click(object sender, EventArgs e)
	{
		if (!this.Page.IsValid)
		{
			lblErrorMessageContact.Text = "";
			lblSuccessMessageContact.Text = "";

			lblErrorMessageGroup.Text = "";
			lblSuccessMessageGroup.Text = "";

			return;
		}

		string groupName = txtGroupName.Text.Trim();
		string emails = txtAddContacts.Text.Trim();
		// Semicolons become commas so either can separate addresses; Users.CreateGroup receives
		// this converted string, not the trimmed entries.
		emails = emails.Replace(';', ',');

		string[] arr = emails.Split(',');

		for (int i = 0; i < arr.Length; i++)
		{
			// Entries are trimmed only for this check, and one longer than 50 characters stops the
			// request and is shown cut to 50 characters plus an ellipsis.
			if (arr[i].Trim().Length > 50)
			{
				lblErrorMessageGroup.Text = "<img src='images/error.gif' border=0 align=absmiddle />The e-mail address \"" + Server.HtmlEncode(arr[i].Trim().Substring(0, 50)) + "...\" is too long. The maximum length of an email address is 50 characters.";
				lblSuccessMessageGroup.Text = "";

				return;
			}
		}

		long returnResult = Users.CreateGroup(Convert.ToInt64(Session["UserID"]), groupName, emails);

		if (returnResult == -1)
		{
			lblErrorMessageGroup.Text = "The group name \"" + Server.HtmlEncode(groupName) + "\" already exists.";
			lblSuccessMessageGroup.Text = "";

			return;
		}
		else if (returnResult == 0)
		{
			lblErrorMessageGroup.Text = "There has been an error processing your request. Please try again.";
			lblSuccessMessageGroup.Text = "";
		}
		else
		{
			lblErrorMessageGroup.Text = "";
			lblSuccessMessageGroup.Text = "The group \"" + Server.HtmlEncode(groupName) + "\" was successfully created.";
		}
	}

	/// <summary>
	/// This handler is empty, so a click only posts back and runs Page_Load.
	/// </summary>
	protected void hiddenButton1_Click(object sender, EventArgs e)
	{
	}
}
