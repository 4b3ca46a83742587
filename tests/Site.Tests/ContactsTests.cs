/*
 * Drives the contact pages end to end through Browser against the shared site fixture. Each test
 * signs up a member under a fresh NewEmail address, builds contacts and groups by posting back
 * CreateContact.aspx, then reads the HTML of Contacts.aspx, EditContact.aspx and EditGroup.aspx to
 * check counts, messages and where each button lands. Row, Check and Open find a list row by its
 * visible text and turn it into a checked-box field or a lnkSelect postback. Their fields come
 * from the page the browser is on, so a test must load the list page before calling them.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// xUnit hands every class in the "site" collection the same SiteFixture and does not run those
    /// classes in parallel with each other.
    /// </summary>
    [Collection("site")]
    public class ContactsTests
    {
        /// <summary>
        /// Supplies fresh member addresses (NewEmail) and direct database access (Db); Browser
        /// takes the site's base URL from it.
        /// </summary>
        readonly SiteFixture m_site;

        public ContactsTests(SiteFixture site)
        {
            m_site = site;
        }

        // A member with the contact "Bob B" (a member's address), "carol" and the group "Friends" (carol, dan).
        Browser MemberWithContacts(string bob)
        {
            // SignUp leaves the browser on Default.aspx, so it must load CreateContact.aspx before
            // posting its buttons back with that page's view state.
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("ann")).Get("CreateContact.aspx");
            // The response is still CreateContact.aspx, so the group postback on the next line can
            // reuse its form.
            b.PostBack("btnCreateContact", "", "txtName=Bob B", "txtEmail=" + bob);
            // carol and dan are not contacts yet; creating the group adds them. The list therefore
            // holds 4 items: Bob B, carol, dan and Friends.
            b.PostBack("btnCreateGroup", "", "txtGroupName=Friends", "txtAddContacts=carol@example.com; dan@example.com");
            // Ends on Contacts.aspx so callers can use Row, Check and Open right away.
            return b.Get("Contacts.aspx");
        }

        // The row of the list (Contacts or EditGroup) that shows the text.
        static string Row(Browser b, string text)
        {
            // Splitting on "<tr" yields one piece per table row, running up to the next row. The
            // first piece is the markup before any row and the first match wins, so callers pass
            // text with its angle brackets, such as ">Bob B<", to avoid matching an e-mail address
            // or an attribute.
            foreach (string row in b.Html.Split(new[] { "<tr" }, StringSplitOptions.None))
            {
                if (row.Contains(text))
                {
                    return row;
                }
            }
            // Throwing names the missing text instead of letting a later regex run on an empty
            // string.
            throw new Exception(text + " is not listed");
        }

        // "name=value" that checks the row's checkbox, as a browser sends it.
        static string Check(Browser b, string text)
        {
            string row = Row(b, text);
            // The pattern needs name to be the first attribute after "<input" and to end in
            // chkSelect.
            string box = Regex.Match(row, "<input name=\"([^\"]*chkSelect)\"[^>]*>").Value;
            Match value = Regex.Match(box, "value=\"([^\"]*)\"");
            // A checkbox with no value attribute is sent as "on", as a browser does. For example,
            // a box named "x$chkSelect" with no value gives "x$chkSelect=on".
            return Regex.Match(box, "name=\"([^\"]*)\"").Groups[1].Value + "=" + (value.Success ? value.Groups[1].Value : "on");
        }

        static Browser Open(Browser b, string text)
        {
            // The link's href holds __doPostBack with HTML-encoded quotes (&#39;). The capture
            // stops at the next "&", which is the encoded closing quote. Posting that target with
            // an empty argument is what clicking the link does.
            return b.PostBack(Regex.Match(Row(b, text), "__doPostBack\\(&#39;([^&]*lnkSelect)").Groups[1].Value, "");
        }

        static void AssertOnCompose(Browser b)
        {
            // Page holds both the path and the query, so this also requires that no query string
            // was added.
            Assert.Equal("Compose.aspx", b.Page);
        }

        // Contacts and groups with counts, search, "View profile" for a member, open a contact or a group.
        [Fact]
        public void ListSearchViewProfileAndOpen()
        {
            string bob = m_site.NewEmail("bob");
            // Bob signs up in his own browser, so his address belongs to a member and his contact
            // row offers "View profile".
            new Browser(m_site).SignUp(bob);
            Browser b = MemberWithContacts(bob);
            Assert.Contains("1 - 4 of 4", b.Html);
            Assert.Contains("<b>Friends</b>", b.Html);
            Assert.Contains("<b>2 contacts</b> - <font color=#666666>carol@example.com,dan@example.com</font>", b.Html);
            // Only Bob is a member, so the whole list must have exactly one profile link.
            Assert.Single(Regex.Matches(b.Html, "href=\"ViewProfile.aspx\\?id="));
            string profile = Regex.Match(Row(b, ">Bob B<"), "href=\"(ViewProfile.aspx\\?id=[0-9a-f]+)\">View profile").Groups[1].Value;
            Assert.StartsWith("ViewProfile.aspx", b.Get(profile).Page);

            b.Get("Contacts.aspx").PostBack("btnSearchContactsTop", "", "txtSearchContactsTop=carol");
            // The search shows one row, but the total after "of" stays at all 4 items.
            Assert.Contains("1 - 1 of 4", b.Html);
            Assert.DoesNotContain(">Bob B<", b.Html);

            Assert.Equal("EditContact.aspx", Open(b, ">carol<").Page);
            Assert.Equal("carol@example.com", b.Attribute("txtEmail", "value"));
            // A null result means carol's edit page has no lnkViewProfile element, or one without
            // an href, because carol is not a member.
            Assert.Null(b.Attribute("lnkViewProfile", "href"));
            Assert.Equal("EditGroup.aspx", Open(b.Get("Contacts.aspx"), "<b>Friends</b>").Page);
            Assert.Equal("Friends", b.Attribute("txtGroupName", "value"));
        }

        [Fact]
        public void EmptyListSaysSo()
        {
            // A brand-new member owns nothing, so the pager reads 0 - 0 of 0.
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("ann")).Get("Contacts.aspx");
            Assert.Contains("There are no contacts or groups.", b.Html);
            Assert.Contains("0 - 0 of 0", b.Html);
        }

        // A contact and a group; an empty name is taken from the e-mail.
        [Fact]
        public void CreateContactAndGroup()
        {
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("ann")).Get("CreateContact.aspx");
            b.PostBack("btnCreateContact", "", "txtName=", "txtEmail=zed.z@example.com");
            Assert.Contains("The contact \"zed.z\" was successfully created.", b.Html);
            // A bare ";" also separates addresses. zed.z already exists and amy is new, so the
            // list holds zed.z, amy and Team: 3 items.
            b.PostBack("btnCreateGroup", "", "txtGroupName=Team", "txtAddContacts=zed.z@example.com;amy@example.com");
            Assert.Contains("The group \"Team\" was successfully created.", b.Html);
            b.Get("Contacts.aspx");
            Assert.Contains("1 - 3 of 3", b.Html);
            Assert.Contains("<b>2 contacts</b>", Row(b, "<b>Team</b>"));
            Assert.Contains(">amy<", b.Html);
        }

        [Fact]
        public void CreateRefusesDuplicatesLongAndBadAddresses()
        {
            Browser b = MemberWithContacts("bob@example.com").Get("CreateContact.aspx");
            b.PostBack("btnCreateContact", "", "txtName=Other", "txtEmail=carol@example.com");
            Assert.Contains("The email carol@example.com already exists.", b.Html);
            b.PostBack("btnCreateContact", "", "txtName=Other", "txtEmail=carol");
            Assert.Contains("Please enter a valid e-mail address.", b.Html);
            // The duplicate group name is refused even when no addresses are given.
            b.PostBack("btnCreateGroup", "", "txtGroupName=Friends", "txtAddContacts=");
            Assert.Contains("The group name \"Friends\" already exists.", b.Html);
            // A comma also separates addresses. The long one is 45 "a" characters plus
            // "@example.com", which is 57 characters.
            b.PostBack("btnCreateGroup", "", "txtGroupName=Long", "txtAddContacts=x@example.com, " + new string('a', 45) + "@example.com");
            // The message shows the first 50 characters (45 "a" plus "@exam") followed by "...".
            Assert.Contains("The e-mail address \"" + new string('a', 45) + "@exam...\" is too long.", b.Html);
            b.PostBack("btnCreateGroup", "", "txtGroupName=Bad", "txtAddContacts=x@example.com, nobody");
            Assert.Contains("Please enter valid e-mail addresses", b.Html);
            // A rejected group is not saved.
            Assert.DoesNotContain(">Bad<", b.Get("Contacts.aspx").Html);
        }

        // The message detail links to AddContact with the sender's name and e-mail; Create, Back.
        [Fact]
        public void AddContactFromMessageLink()
        {
            string bob = m_site.NewEmail("bob");
            new Browser(m_site).SignUp(bob);
            string ann = m_site.NewEmail("ann");
            Browser b = new Browser(m_site).SignUp(ann);
            // The second statement takes the new message's id from last_insert_rowid(), so ann
            // becomes the recipient of the message from bob.
            m_site.Db("INSERT INTO Messages (SenderId, FileName, Body, Created) SELECT UserId, 'v.flv', 'Hi', '2024-01-01 10:00:00' FROM Users WHERE Email = @p0; " +
                "INSERT INTO Recipients (MessageId, RecipientId, EMail) SELECT last_insert_rowid(), UserId, Email FROM Users WHERE Email = @p1", bob, ann);
            string link = Regex.Match(b.Get("Default.aspx").Html, "AddContact\\.aspx\\?id=[0-9a-f]+").Value;
            // An empty match means the inbox showed no AddContact link with a hex id.
            Assert.NotEqual("", link);
            b.Get(link);
            Assert.Equal(bob, b.Attribute("txtEmail", "value"));
            // Posting with no fields submits the form as the page filled it, with the sender's
            // name and e-mail.
            b.PostBack("btnCreateContact", "");
            Assert.Contains("was successfully created.", b.Html);
            // Click sends btnBack's value the way pressing a submit button does.
            b.Click("btnBack");
            Assert.Equal("Default.aspx", b.Page);
            Assert.Contains(bob, b.Get("Contacts.aspx").Html);
        }

        [Fact]
        public void AddContactWithoutOrWithBadIdIsNotFound()
        {
            Browser b = new Browser(m_site).SignUp(m_site.NewEmail("ann"));
            // Browser follows redirects, so Page reports where the request ended, whether the id
            // is missing or not hex.
            Assert.Equal("PageNotFound.aspx", b.Get("AddContact.aspx").Page);
            Assert.Equal("PageNotFound.aspx", b.Get("AddContact.aspx?id=abc").Page);
        }

        // Delete checked contacts and groups; add checked ones to a group with "Add contact to...".
        [Fact]
        public void DeleteCheckedAndAddCheckedToGroup()
        {
            Browser b = MemberWithContacts("bob@example.com").Get("CreateContact.aspx");
            // Work starts with no members.
            b.PostBack("btnCreateGroup", "", "txtGroupName=Work", "txtAddContacts=");
            b.Get("Contacts.aspx");
            // The dropdown option's value is the group's id.
            string work = Regex.Match(b.Html, "<option value=\"(\\d+)\">Work</option>").Groups[1].Value;
            // The dropdown posts back itself once its value is set. Checking Bob B and Friends
            // adds 3 contacts, since the group counts as its members carol and dan.
            b.PostBack("ddlAddContactToTop", "", "ddlAddContactToTop=" + work, Check(b, ">Bob B<"), Check(b, "<b>Friends</b>"));
            Assert.Contains("3 contacts have been added to group \"Work\".", b.Html);
            Assert.Contains("<b>3 contacts</b>", Row(b, "<b>Work</b>"));

            // The add postback stayed on Contacts.aspx, so Check reads the refreshed rows.
            // Deleting Bob B and Friends removes 2 items, leaving carol, dan and Work.
            b.PostBack("btnDeleteBottom", "", Check(b, ">Bob B<"), Check(b, "<b>Friends</b>"));
            Assert.Contains("2 contacts and groups have been deleted.", b.Html);
            Assert.Contains("1 - 3 of 3", b.Html);
            Assert.DoesNotContain(">Bob B<", b.Html);
            // Work drops from 3 to 2 members because the contact Bob B was deleted.
            Assert.Contains("<b>2 contacts</b>", Row(b, "<b>Work</b>"));
        }

        [Fact]
        public void NothingCheckedIsRefused()
        {
            Browser b = MemberWithContacts("bob@example.com");
            string friends = Regex.Match(b.Html, "<option value=\"(\\d+)\">Friends</option>").Groups[1].Value;
            // Neither Delete nor the add-to-group dropdown acts on an empty selection, and the
            // count stays at 4.
            Assert.Contains("There are no contacts or groups selected.", b.PostBack("btnDeleteTop", "").Html);
            Assert.Contains("There are no contacts or groups selected.", b.PostBack("ddlAddContactToBottom", "", "ddlAddContactToBottom=" + friends).Html);
            Assert.Contains("1 - 4 of 4", b.Html);
        }

        // Compose with a checked contact and group fills To with their names and addresses.
        [Fact]
        public void ComposeToCheckedFillsTo()
        {
            Browser b = MemberWithContacts("bob@example.com");
            b.PostBack("btnComposeTop", "", Check(b, ">Bob B<"), Check(b, "<b>Friends</b>"));
            AssertOnCompose(b);
            // The group's members (carol, dan) come before the checked contact, each followed by
            // ", ". The HTML is decoded because the page encodes quotes and angle brackets.
            Assert.Contains("\"carol\" <carol@example.com>, \"dan\" <dan@example.com>, \"Bob B\" <bob@example.com>, ", HttpUtility.HtmlDecode(b.Html));
        }

        // Edit a contact: save, view profile (a member's address), compose, back, delete.
        [Fact]
        public void EditContactSaveViewProfileComposeBackDelete()
        {
            string bob = m_site.NewEmail("bob");
            new Browser(m_site).SignUp(bob);
            Browser b = MemberWithContacts(bob);
            // Open lands on EditContact.aspx; Click then saves it with only the name changed.
            Open(b, ">Bob B<").Click("btnSave", "txtName=Robert");
            Assert.Contains("The contact has been updated successfully.", b.Html);
            // A malformed address is refused on save.
            b.Click("btnSave", "txtEmail=bob-at-example");
            Assert.Contains("Please enter a valid e-mail address.", b.Html);
            // The profile link still works on the page that showed the refusal.
            b.PostBack("lnkViewProfile", "");
            Assert.StartsWith("ViewProfile.aspx?id=", b.Page);
            b.Get("Contacts.aspx");
            Assert.Contains(">Robert<", b.Html);
            // Compose works from the edit page too.
            AssertOnCompose(Open(b, ">Robert<").PostBack("btnComposeBottom", ""));
            Assert.Equal("Contacts.aspx", Open(b.Get("Contacts.aspx"), ">Robert<").Click("btnBackTo").Page);
            // Deleting from the edit page returns to the list, which now holds carol, dan and
            // Friends: 3 items.
            Assert.Equal("Contacts.aspx", Open(b, ">Robert<").PostBack("btnDeleteTop", "").Page);
            Assert.DoesNotContain(">Robert<", b.Html);
            Assert.Contains("1 - 3 of 3", b.Html);
        }

        // Edit a group: rename and add addresses, remove checked members, compose, delete.
        [Fact]
        public void EditGroupRenameAddRemoveComposeDelete()
        {
            Browser b = Open(MemberWithContacts("bob@example.com"), "<b>Friends</b>");
            // bob is already a contact and eve is new, so the group lists 4 members: carol, dan,
            // bob and eve.
            b.Click("btnSave", "txtGroupName=Pals", "txtAddContacts=bob@example.com; eve@example.com");
            Assert.Contains("The group has been updated successfully.", b.Html);
            Assert.Contains("1 - 4 of 4", b.Html);
            // The member rows show names in plain cells, so "<td>dan</td>" picks a single row of
            // the group's list.
            b.PostBack("btnRemoveTop", "", Check(b, "<td>dan</td>"), Check(b, "<td>eve</td>"));
            // Removing dan and eve leaves Bob B and carol.
            Assert.Contains("2 contacts has been removed from the group.", b.Html);
            Assert.DoesNotContain("<td>dan</td>", b.Html);
            b.Click("btnComposeTop");
            AssertOnCompose(b);
            Assert.Contains("\"Bob B\" <bob@example.com>, \"carol\" <carol@example.com>, ", HttpUtility.HtmlDecode(b.Html));
            b.Get("Contacts.aspx");
            Assert.Contains("<b>2 contacts</b>", Row(b, "<b>Pals</b>"));
            Assert.Equal("Contacts.aspx", Open(b, "<b>Pals</b>").PostBack("btnDeleteBottom", "").Page);
            Assert.DoesNotContain("<b>Pals</b>", b.Html);
            // Deleting the group keeps its members as contacts.
            Assert.Contains(">dan<", b.Html);
        }

        [Fact]
        public void EditGroupRefusesNoSelectionAndTakenName()
        {
            Browser b = MemberWithContacts("bob@example.com").Get("CreateContact.aspx");
            b.PostBack("btnCreateGroup", "", "txtGroupName=Work", "txtAddContacts=");
            // A group with no members says so on its edit page.
            Open(b.Get("Contacts.aspx"), "<b>Work</b>");
            Assert.Contains("There are no contacts in the group \"Work\".", b.Html);
            // Renaming a group to another group's name is refused.
            b.Click("btnSave", "txtGroupName=Friends");
            Assert.Contains("The group name \"Friends\" already exists.", b.Html);
            // Remove with nothing checked is refused.
            Open(b.Get("Contacts.aspx"), "<b>Friends</b>").PostBack("btnRemoveBottom", "");
            Assert.Contains("There are no contacts selected.", b.Html);
        }
    }
}
