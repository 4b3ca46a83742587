using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Site.Tests
{
    [Collection("site")]
    public class ProfilesTests
    {
        readonly SiteFixture m_site;

        public ProfilesTests(SiteFixture site)
        {
            m_site = site;
        }

        // A new member; name is the part of the e-mail before '@', the name lists and profiles show.
        Browser Member(string prefix, out string name)
        {
            string email = m_site.NewEmail(prefix);
            name = email.Substring(0, email.IndexOf('@'));
            return new Browser(m_site).SignUp(email);
        }

        // Saves the member's profile from EditProfile, opened as TopMenu's Edit profile opens it.
        static Browser Edit(Browser b, params string[] fields)
        {
            return b.PostBack("TopMenu$lnkEditProfile", "").Click("btnSave", fields);
        }

        // The row of Public's list showing the named profile: row index (1), the item's prefix of names (2), member id (3).
        static Match Find(Browser b, string name)
        {
            return Regex.Match(b.Html, "<div id=\"row(\\d+)\"[^>]*>\\s*<input name=\"(dlProfiles\\$ctl\\d+\\$)chkSelect\"[^>]*>\\s*<span[^>]*class=\"name\">"
                + Regex.Escape(name) + "</span>\\s*<span[^>]*class=\"uid\"[^>]*>(\\d+)</span>");
        }

        // Steps on with Next from the current page of the list to the one that shows the named profile.
        static Match Row(Browser b, string name)
        {
            Match m;
            while (!(m = Find(b, name)).Success && b.Attribute("lnkNextBottom", "href") != null)
            {
                b.PostBack("lnkNextBottom", "");
            }
            return m;
        }

        // Adds members straight into the database, with the given permission.
        void AddMembers(string prefix, int count, int permission)
        {
            for (int i = 0; i < count; i++)
            {
                m_site.Db("INSERT INTO Users (Email, Password, PermissionId) VALUES (@p0, 'x', @p1)", m_site.NewEmail(prefix), permission);
            }
        }

        // ViewProfile shows name, gender, status, age, place, country, description and views; Compose goes to the member.
        [Fact]
        public void ViewProfileShowsTheProfile()
        {
            string name;
            Browser owner = Member("viewed", out name);
            string profile = Edit(owner, "txtName=Ann Lee", "ddlGender=F", "ddlStatus=S", "txtBirthday=1990-02-03", "txtCity=Oslo",
                "txtState=OS", "txtZipCode=0150", "txtCountry=Norway", "txtDescription=Line one\r\nLine & two").Page;

            Browser visitor = new Browser(m_site).Get(profile);
            foreach (string text in new[] { ">Ann Lee<", ">Female<", ">Single<", " Years Old<", ">Oslo, OS 0150<", ">Norway<", ">Line one<br>Line &amp; two<" })
            {
                Assert.Contains(text, visitor.Html);
            }
            string views = Regex.Match(visitor.Html, "id=\"lblViews\">(\\d+)<").Groups[1].Value;
            Assert.Contains("id=\"lblViews\">" + (int.Parse(views) + 1) + "<", visitor.Get(profile).Html);
            // With no page to return to, Go (to login.aspx) stands in for Back.
            Assert.Contains("login.aspx", visitor.Attribute("btnGoTop", "onclick"));
            Assert.Null(visitor.Attribute("btnBackTop", "value"));

            Browser reader = Member("reader", out name).Get(profile).Click("btnComposeTop");
            Assert.StartsWith("Compose.aspx?id=", reader.Page);
        }

        // A private profile shows the NoPermission page to others, not to its owner.
        [Fact]
        public void PrivateProfileShowsNoPermission()
        {
            string name;
            Browser owner = Member("private", out name);
            string profile = Edit(owner, "ddlPermission=3").Page;

            Assert.Contains("you do not have permission", new Browser(m_site).Get(profile).Html);
            Assert.Contains("you do not have permission", Member("other", out name).Get(profile).Html);
            Assert.DoesNotContain("you do not have permission", owner.Get(profile).Html);
        }

        // A members-only profile sends a visitor to MemberOnly, whose Login now goes to log in with the profile as ReturnURL; members see it.
        [Fact]
        public void MembersOnlyProfileAsksVisitorsToLogIn()
        {
            string name;
            Browser owner = Member("members", out name);
            string profile = Edit(owner, "ddlPermission=2").Page;
            string id = profile.Substring(profile.IndexOf("id=") + 3);

            Browser visitor = new Browser(m_site).Get(profile);
            Assert.Contains("can be seen by members only", visitor.Html);
            // The page is MemberOnly's (Server.Transfer): its form posts to it.
            Assert.Equal("/MemberOnly.aspx?id=" + id, visitor.Attribute("form1", "action"));
            visitor.Get("MemberOnly.aspx?id=" + id).Click("btnLoginNow");
            Assert.Equal("Login_verify.aspx?ReturnURL=ViewProfile.aspx?id%3d" + id, visitor.Page);

            string member;
            Assert.Contains(">" + name + "<", Member("member", out member).Get(profile).Html);
        }

        [Theory]
        [InlineData("ViewProfile.aspx")]
        [InlineData("ViewProfile.aspx?id=nothex")]
        [InlineData("MemberOnly.aspx?id=nothex")]
        public void ProfileWithoutAGoodIdIsNotFound(string path)
        {
            Assert.StartsWith("PageNotFound.aspx", new Browser(m_site).Get(path).Page);
        }

        // Visitors see the public profiles, members all; a profile opens from the list and Compose goes to the selected one.
        [Fact]
        public void PublicListsProfilesOpensAndComposes()
        {
            string open, hidden;
            Member("open", out open);
            Edit(Member("hidden", out hidden), "ddlPermission=2");

            Browser visitor = new Browser(m_site).Get("Public.aspx");
            Assert.True(Row(visitor, open).Success);
            Assert.False(Row(visitor.Get("Public.aspx"), hidden).Success);

            string name;
            Browser member = Member("lister", out name).Get("Public.aspx");
            Match row = Row(member, hidden);
            Assert.True(row.Success);
            member.PostBack(row.Groups[2].Value + "lnkSelect", "");
            Assert.StartsWith("ViewProfile.aspx?id=", member.Page);
            Assert.Contains(">" + hidden + "<", member.Html);
            Assert.Equal("Public.aspx", member.Click("btnBackTop").Page);

            row = Row(member, hidden);
            member.PostBack("btnComposeDetailTop", "", "rowNum=" + row.Groups[1].Value, "userId=" + row.Groups[3].Value,
                "fullName=" + hidden, "eMail=" + hidden + "@example.com");
            Assert.StartsWith("Compose.aspx?id=", member.Page);
            Assert.EndsWith("&sel=" + row.Groups[3].Value, member.Page);
        }

        // Ten profiles a page, with page links, Prev and Next.
        [Fact]
        public void PublicListPages()
        {
            string name;
            Browser member = Member("pager", out name);
            AddMembers("paged", 11, 1);
            member.Get("Public.aspx");
            Match count = Regex.Match(member.Html, "Profiles 1-10 of (\\d+)");
            Assert.True(count.Success);
            int total = int.Parse(count.Groups[1].Value);
            Assert.True(total > 11);
            Assert.Null(member.Attribute("lnkPrevBottom", "href"));

            Assert.Contains("Profiles 11-" + System.Math.Min(20, total) + " of " + total, member.PostBack("lnkNextBottom", "").Html);
            Assert.Contains("Profiles 1-10 of " + total, member.PostBack("lnkPrevBottom", "").Html);
            Assert.Contains("Profiles 11-", member.PostBack("lnk2", "").Html);
            Assert.Contains("Profiles 1-10 of", member.PostBack("lnk1", "").Html);
        }

        // Checked profiles go to Favorites, which lists them; Remove takes them out.
        [Fact]
        public void FavoritesAddListAndRemove()
        {
            string first, second, name;
            Member("fav", out first);
            Member("fav", out second);
            Browser member = Member("collector", out name).Get("Public.aspx");
            Match row = Row(member, first);
            if (!Find(member, second).Success)
            {
                // The two straddle a page: the second and a newer member share the next page.
                first = second;
                Member("fav", out second);
                row = Row(member, first);
            }
            string firstBox = row.Groups[2].Value + "chkSelect=on";
            string secondBox = Find(member, second).Groups[2].Value + "chkSelect=on";
            Assert.Contains("2 users have been added to Favorites", member.PostBack("btnAddToFavoritesTop", "", firstBox, secondBox).Html);

            member.PostBack("lnkFavorites", "");
            Assert.Contains("Profiles 1-2 of 2", member.Html);
            Assert.Equal("1", member.Attribute("tabNum", "value"));
            member.PostBack("btnRemoveFromFavoritesTop", "", Row(member, first).Groups[2].Value + "chkSelect=on");
            Assert.Contains("The user has been removed from Favorites", member.Html);
            Assert.False(Row(member, first).Success);

            row = Row(member, second);
            member.PostBack("btnRemoveFromFavoritesDetailTop", "", "rowNum=" + row.Groups[1].Value, "userId=" + row.Groups[3].Value);
            Assert.Contains("The user has been removed from Favorites folder.", member.Html);
            Assert.Contains("There are no profiles.", member.Html);
        }

        // The list buttons take the open row when nothing is checked, and say so when there is neither.
        [Fact]
        public void FavoritesTakeTheOpenRowOrNeedASelection()
        {
            string favorite, name;
            Member("single", out favorite);
            Browser member = Member("picker", out name).Get("Public.aspx");
            Assert.Contains("There are no users selected.", member.PostBack("btnAddToFavoritesTop", "").Html);

            Match row = Row(member, favorite);
            Assert.Contains("The user has been added to Favorites", member.PostBack("btnAddToFavoritesBottom", "", "rowNum=" + row.Groups[1].Value).Html);
            Assert.Equal("-1", member.Attribute("rowNum", "value"));

            Assert.Contains("There has been an error processing your request.", member.PostBack("btnAddToFavoritesDetailTop", "", "userId=0").Html);
            member.PostBack("lnkFavorites", "");
            Assert.True(Row(member, favorite).Success);
            Assert.Contains("There are no users selected.", member.PostBack("btnRemoveFromFavoritesBottom", "").Html);
        }

        // A visitor's Add asks to log in first.
        [Theory]
        [InlineData("btnAddToFavoritesTop")]
        [InlineData("btnAddToFavoritesDetailTop")]
        public void VisitorsAddGoesToLogIn(string button)
        {
            string name;
            Member("shown", out name);
            Browser visitor = new Browser(m_site).Get("Public.aspx").PostBack(button, "", "rowNum=0", "userId=1");
            Assert.Equal("Login_verify.aspx?ReturnURL=Public.aspx", visitor.Page);
        }

        // EditProfile, opened from TopMenu, shows the profile and saves it; TopMenu, ViewProfile and Public show the change.
        [Fact]
        public void EditProfileSavesWhatProfilesShow()
        {
            string name;
            Browser member = Member("editor", out name).PostBack("TopMenu$lnkEditProfile", "");
            Assert.Equal("EditProfile.aspx", member.Page);
            Assert.Equal(name, member.Attribute("txtName", "value"));

            member.Click("btnSave", "txtName=" + name + " Renamed", "ddlGender=M", "ddlStatus=F", "txtCountry=Chile");
            Assert.StartsWith("ViewProfile.aspx?id=", member.Page);
            Assert.Contains(">" + name + " Renamed<", member.Html);
            Assert.Contains(">Male<", member.Html);
            Assert.Contains(">Married<", member.Html);
            Assert.Contains(">Chile<", member.Html);
            Assert.Contains(">" + name + " Renamed</a>", member.Html);
            Assert.True(Row(member.Get("Public.aspx"), name + " Renamed").Success);

            // With no name the e-mail's part before '@' is shown again; a wrong birthday is refused.
            Edit(member, "txtName=");
            Assert.Contains(">" + name + "</a>", member.Html);
            Assert.Contains("Please enter the birthday as yyyy-mm-dd.", Edit(member, "txtBirthday=3 May 1990").Html);
            Assert.Equal("EditProfile.aspx", member.Page);
        }

        [Fact]
        public void EditProfileNeedsAMember()
        {
            Assert.Equal("Login_verify.aspx", new Browser(m_site).Get("EditProfile.aspx").Page);
        }
    }
}
