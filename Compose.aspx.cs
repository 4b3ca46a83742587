/*
 * Prepares the compose page. A request with no UserID in session is signed out and sent to the
 * login page. Otherwise, on the first load only, each of the user's contacts and groups goes into
 * the hidden drop-down, with the e-mail address as the value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Net.Mime;

public partial class Compose : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (Session["UserID"] == null)
        {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }

        if (!IsPostBack)
        {
            // A null DataSet means the lookup failed, so the user goes to the error page before
            // any table is read.
            DataSet ds = Users.ListContactAndGroups(Convert.ToInt64(Session["UserID"]), "");

            if (ds == null)
            {
                Response.Redirect("Error.aspx");
                return;
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int isGroup = Convert.ToInt32(dr["IsGroup"]);
                string name = dr["NickName"].ToString().Trim();
                string email = dr["EMail"].ToString().Trim();
                // The item text puts the IsGroup flag before the nickname, so a group flagged 1
                // named Friends becomes "1,Friends", while a contact becomes "0,Name".
                if (isGroup > 0)
                    ddlHiddenContacts.Items.Add(new ListItem(isGroup.ToString() + "," + name, email));
                else
                    ddlHiddenContacts.Items.Add(new ListItem(isGroup.ToString() + "," + name, email));
            }
        }
    }

    protected void hiddenButton1_Click(object sender, EventArgs e)
    {

    }
}
