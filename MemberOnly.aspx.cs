/*
 * Shown only when the id query value is present and decrypts; otherwise the visitor goes to
 * PageNotFound.aspx. Login Now sends them to sign in with ViewProfile.aspx and that id as the
 * return target, and Back uses the address kept in session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class MemberOnly : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		if(!IsPostBack)
		{

			if (Request.QueryString["id"] == null)
			{
				Response.Redirect("PageNotFound.aspx");

				return;
			}

			Crypto crypt = new Crypto();

			try
			{
				// The decrypted text is discarded, so only whether this call throws matters.
				crypt.DecryptByTripleDES(Request.QueryString["id"].ToString());
			}
			catch
			{
				Response.Redirect("PageNotFound.aspx");
				return;
			}

			if (Session["ViewProfileBackAddr"] == null)
			{
				btnGo.Visible = true;
				btnBack.Visible = false;
			}
		}
	}
	protected void btnLoginNow_Click(object sender, EventArgs e)
	{
		string q = Request.QueryString["id"].ToString();

		// %3d encodes '=', which keeps id inside the ReturnURL value instead of making it a
		// separate parameter.
		Response.Redirect("Login_verify.aspx?ReturnURL=ViewProfile.aspx?id%3d" + q);
	}
	protected void btnBack_Click(object sender, EventArgs e)
	{
		if (Session["ViewProfileBackAddr"] != null)
		{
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
