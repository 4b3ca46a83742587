/*
 * User control whose only action is a redirect to Terms.aspx when the terms link posts back;
 * Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class Footer : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void lnkTerms_Click(object sender, EventArgs e)
    {
        Response.Redirect("Terms.aspx");
    }
}
