/*
 * Shows the no-permission page and sends the user back to the page saved in ViewProfileBackAddr.
 * With no saved address, the Back button is hidden in favour of Go. If Back is still used, the
 * handler ends the forms login and redirects to the login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class NoPermission : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Runs only on the first load, so button visibility set here is kept in view state
            // across postbacks.
            if (Session["ViewProfileBackAddr"] == null)
            {
                btnGo.Visible = true;
                btnBack.Visible = false;
            }
        }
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
