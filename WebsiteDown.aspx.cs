/*
 * Page_Load is empty, so the page runs no server code of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


public partial class WebsiteDown : System.Web.UI.Page
{
	
	protected void Page_Load(object sender, EventArgs e)
	{

	}
}
