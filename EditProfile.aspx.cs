/*
 * Lets the signed-in member edit their own profile. On the first GET it fills the controls from
 * GetUserProfile in read-only mode. btnSave_Click checks the birthday format and saves through
 * UpdateUserProfile. It then sets Session["DisplayName"] by the same first-name-else-e-mail rule
 * as Users.NameSql and redirects to ViewProfile with the member's id encrypted by Crypto. Every
 * request first needs Session["UserID"]. Without it the page signs out of forms authentication and
 * sends the browser to log in.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class EditProfile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Without a UserID in session there is no profile to load, so the forms ticket is dropped
        // as well as the page being left.
        if (Session["UserID"] == null)
        {
            FormsAuthentication.SignOut();
            Response.Redirect("Login_verify.aspx");
            return;
        }

        // The controls are filled only on the first request. On a postback, filling them again
        // would overwrite the member's edits before btnSave_Click reads them.
        if (!IsPostBack)
        {
            // Mode 1 only reads the profile: opening it here is no view.
            Users user = new Users();
            if (!user.GetUserProfile(Convert.ToInt64(Session["UserID"]), 1))
            {
                Response.Redirect("Error.aspx");
                return;
            }
            txtName.Text = user.NickName;
            ddlGender.SelectedValue = user.Gender;
            ddlStatus.SelectedValue = user.Status;
            txtBirthday.Text = user.Birthday;
            txtCity.Text = user.City;
            txtState.Text = user.State;
            txtZipCode.Text = user.ZipCode;
            txtCountry.Text = user.CountryName;
            txtDescription.Text = user.Description;
            ddlPermission.SelectedValue = user.PermissionID.ToString();
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        string birthday = txtBirthday.Text.Trim();
        DateTime date;
        // An empty birthday is allowed and saved as "". Anything else must match yyyy-MM-dd
        // exactly, so "1990-2-3" and "1990-02-30" are both rejected. Users.Fill later parses this
        // text to compute Age.
        if (birthday != "" && !DateTime.TryParseExact(birthday, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
        {
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Please enter the birthday as yyyy-mm-dd.";
            return;
        }

        Int64 userId = Convert.ToInt64(Session["UserID"]);
        string name = txtName.Text.Trim();
        if (!Users.UpdateUserProfile(userId, name, ddlGender.SelectedValue, ddlStatus.SelectedValue, birthday, txtCity.Text.Trim(), txtState.Text.Trim(),
            txtZipCode.Text.Trim(), txtCountry.Text.Trim(), txtDescription.Text.Trim(), Convert.ToInt32(ddlPermission.SelectedValue)))
        {
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
            return;
        }

        // The shown name follows the new one; with none it is the e-mail's part before '@', as at log in.
        if (name == "")
        {
            // This mirrors NameSql: an address whose local part is "sam" gives the name "sam". An
            // address with no '@' is kept whole.
            name = Session["UserEmail"].ToString();
            if (name.IndexOf('@') != -1)
            {
                name = name.Substring(0, name.IndexOf('@'));
            }
        }
        Session["DisplayName"] = name;

        string id;
        // Crypto reads its key settings in its constructor, so a missing or bad setting also lands
        // in this catch.
        try
        {
            Crypto crypt = new Crypto();
            id = crypt.EncryptByTripleDES(userId.ToString());
        }
        catch
        {
            Response.Redirect("Error.aspx");
            return;
        }
        Response.Redirect("ViewProfile.aspx?id=" + id);
    }

    protected void hiddenButton1_Click(object sender, EventArgs e)
    {
    }
}
