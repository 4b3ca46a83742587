/*
 * Lets a signed-in user add a contact, optionally prefilled from an encrypted id query value
 * holding a name and an email split by a newline. Creating fills in a missing name from the email,
 * calls Users.CreateContact and shows its result in the labels, while Back returns to the address
 * kept in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class AddContact : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// Without a UserID in session the forms ticket is also cleared, so the user has to sign in
		// again.
		if (Session["UserID"] == null)
		{
			FormsAuthentication.SignOut();

			Response.Redirect("Login_verify.aspx");

			return;
		}
		
		if (!IsPostBack)
		{
			if (Request.QueryString["id"] == null)
			{
				Response.Redirect("PageNotFound.aspx");

				return;
			}

			Crypto crypt = new Crypto();

			string decryptString = "";

			try
			{
				decryptString = crypt.DecryptByTripleDES(Request.QueryString["id"].ToString());
				decryptString = Server.HtmlDecode(decryptString);
			}
			catch
			{
				Response.Redirect("PageNotFound.aspx");
				return;
			}

			// The boxes are prefilled only when the text has exactly one newline; any other shape
			// leaves both empty.
			string[] stringList = decryptString.Split('\n');

			if (stringList.Length == 2)
			{
				txtName.Text = stringList[0].ToString();
				txtEmail.Text = stringList[1].ToString();
			}
		}

		// With submit behavior off the button renders as a plain button that posts back through
		// client script.
		btnCreateContact.UseSubmitBehavior = false;
	}
	protected void btnCreateContact_Click(object sender, EventArgs e)
	{
		if (!this.Page.IsValid)
		{
			lblErrorMessageContact.Text = "";
			lblSuccessMessageContact.Text = "";

			return;
		}

		string name = txtName.Text.Trim();
		string email = txtEmail.Text.Trim();

		if (name == "")
		{
			int loc = email.IndexOf('@');
			// loc is -1 when there is no '@' and 0 when '@' comes first, and neither leaves text
			// for a name; an '@' at index 4 gives the first four characters.
			if (loc <= 0)
			{
				lblErrorMessageContact.Text = "There has been an error processing your request. Please try again.";
				lblSuccessMessageContact.Text = "";

				return;
			}

			name = email.Substring(0, loc);
		}

		long returnResult = Users.CreateContact(Convert.ToInt64(Session["UserID"]), name, email);

		// A result of -1 is reported as a duplicate email, 0 as a failure and any other value as
		// success.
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
	protected void btnBack_Click(object sender, EventArgs e)
	{
		if (Session["ViewProfileBackAddr"] != null)
		{
			// The sel value is copied into session before leaving this page.
			if (Request.QueryString["sel"] != null)
				Session["BackSel"] = Request.QueryString["sel"].ToString();

			Response.Redirect(Session["ViewProfileBackAddr"].ToString());
		}
		else
		{
			FormsAuthentication.SignOut();
			Response.Redirect("Login_verify.aspx"); 
		}
	}

	protected void hiddenButton1_Click(object sender, EventArgs e)
	{
	}
}
