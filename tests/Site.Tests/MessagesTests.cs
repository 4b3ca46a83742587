/*
 * Tests the message lists of Default.aspx (Inbox, Sent, Junk, All) and Compose.aspx with several
 * members at once, each a Member browser that also remembers its e-mail and user id. Messages get
 * in two ways. Insert writes Messages and Recipients rows straight through Db with no video. Send
 * runs a recording script to produce the video under the name Compose shows, then posts the send
 * button with fileCount=1. Row reads a list row's data- attributes, and Open turns them into the
 * hidden fields a click on that row fills; the detail buttons are posted back with those fields.
 * Thumbnail polls until the generated jpg appears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Xunit;

namespace Site.Tests
{
    /// <summary>
    /// Shares the site fixture with the other "site" classes, which do not run in parallel with it.
    /// </summary>
    [Collection("site")]
    public class MessagesTests
    {
        readonly SiteFixture m_site;

        public MessagesTests(SiteFixture site)
        {
            m_site = site;
        }

        /// <summary>
        /// A Browser that also carries its member's address and user id, so one object is both the
        /// session and the identity checked in the database.
        /// </summary>
        class Member : Browser
        {
            public string Email;
            public long Id;

            public Member(SiteFixture site) : base(site)
            {
            }
        }

        // A new member, signed up and on Default.aspx.
        Member New(string prefix)
        {
            Member m = new Member(m_site);
            m.Email = m_site.NewEmail(prefix);
            m.SignUp(m.Email);
            // The user id keys messages in the database and the member's folder under VideoDir.
            m.Id = (long)m_site.Db("SELECT UserId FROM Users WHERE Email = @p0", m.Email);
            return m;
        }

        // Stores a message straight into the database (no video), as InsertMessage does; returns its id.
        long Insert(long senderId, string text, params string[] to)
        {
            // The FileName is a fresh GUID, so no video file exists for it. Created is stored as
            // UTC text, such as "2024-01-01 10:00:00". The trailing SELECT returns the new message
            // id.
            long id = (long)m_site.Db("INSERT INTO Messages (SenderId, FileName, Body, Created) VALUES (@p0, @p1, @p2, @p3); SELECT last_insert_rowid()",
                senderId, Guid.NewGuid().ToString(), text, DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
            foreach (string email in to)
            {
                // The RecipientId subquery is NULL when no member has that address; the address
                // itself is kept in EMail.
                m_site.Db("INSERT INTO Recipients (MessageId, RecipientId, EMail) VALUES (@p0, (SELECT UserId FROM Users WHERE Email = @p1), @p1)", id, email);
            }
            return id;
        }

        // Records with stubs/record-video under the name Compose shows, then sends with the given fields.
        Browser Send(Browser compose, params string[] fields)
        {
            // Compose shows the recording name prefixed with "v"; the capture drops that prefix,
            // so "vabc" gives "abc".
            string tmpFile = Regex.Match(compose.Html, "id=\"recordName\">v([^<]*)<").Groups[1].Value;
            // The script is found by walking up five directories from the test binaries.
            string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/record-video"));
            // The script gets the video directory and the recording name. The test waits for it
            // and requires exit code 0, so a failed recording stops the test before the send.
            Process p = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\" \"" + m_site.VideoDir + "\" " + tmpFile + " 1") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            // fileCount=1 comes after the caller's fields, so it wins over any earlier value.
            // Without it, the send asks for a recording.
            return compose.PostBack("SendMessage1$btnSend", "", fields.Concat(new[] { "fileCount=1" }).ToArray());
        }

        // The data a row of the list carries: id, name, email, file, filename, date, text, add.
        static Dictionary<string, string> Row(Browser b, int i)
        {
            // Rows are divs with ids row0, row1 and so on in page order, so row 0 is the first
            // message shown.
            Match m = Regex.Match(b.Html, "<div id=\"row" + i + "\"([^>]*)>");
            Assert.True(m.Success, "no row " + i);
            // Each data-x="..." becomes key x with its value HTML-decoded. A row that repeats an
            // attribute name makes ToDictionary throw.
            return Regex.Matches(m.Groups[1].Value, "data-(\\w+)=\"([^\"]*)\"").Cast<Match>()
                .ToDictionary(a => a.Groups[1].Value, a => HttpUtility.HtmlDecode(a.Groups[2].Value));
        }

        // The hidden fields a click on row i fills.
        static string[] Open(Browser b, int i)
        {
            Dictionary<string, string> r = Row(b, i);
            // rowNum, messageId, fullName, eMail and file are the hidden inputs filled from the
            // row's data-id, data-name, data-email and data-file.
            return new[] { "rowNum=" + i, "messageId=" + r["id"], "fullName=" + r["name"], "eMail=" + r["email"], "file=" + r["file"] };
        }

        /// <summary>
        /// Counts only the rows on the current page.
        /// </summary>
        static int Rows(Browser b) => Regex.Matches(b.Html, "<div id=\"row\\d+\"").Count;

        string Thumbnail(long userId, string fileName)
        {
            // The thumbnail is the video's file name plus "1.jpg", in the sender's Messages
            // folder.
            string jpg = m_site.VideoDir + "\\" + userId + "\\Messages\\" + fileName + "1.jpg";
            // Waits up to 100 × 200 ms, or 20 seconds. The path is returned even if the file never
            // appears, so callers must assert that it exists.
            for (int i = 0; i < 100 && !File.Exists(jpg); i++)
            {
                Thread.Sleep(200);
            }
            return jpg;
        }

        // Inbox with paging (Prev, Next, page links) and the unread count; Sent and Junk tabs; empty lists.
        [Fact]
        public void ListsPageAndCountUnread()
        {
            Member a = New("lists");
            Assert.Contains("There are no messages.", a.Html);
            Member b = New("listsfrom");
            // Twelve messages go in oldest first, so "note 12" is the newest.
            for (int i = 1; i <= 12; i++)
            {
                Insert(b.Id, "note " + i, a.Email);
            }

            a.Get("Default.aspx");
            Assert.Contains("Inbox&nbsp;(12)", a.Html);
            Assert.Contains("Messages 1-10 of 12", a.Html);
            Assert.Equal(10, Rows(a));
            // The first page holds 10 rows, newest first, and has no Prev link.
            Assert.Equal("note 12", Row(a, 0)["text"]);
            Assert.Null(a.Attribute("lnkPrevBottom", "href"));

            // lnk2 is the page-2 link. It shows messages 11 and 12, and its second row is the
            // oldest, "note 1".
            a.PostBack("lnk2", "");
            Assert.Contains("Messages 11-12 of 12", a.Html);
            Assert.Equal("note 1", Row(a, 1)["text"]);
            Assert.Null(a.Attribute("lnkNextBottom", "href"));
            Assert.Contains("Messages 1-10 of 12", a.PostBack("lnkPrevBottom", "").Html);
            Assert.Contains("Messages 11-12 of 12", a.PostBack("lnkNextBottom", "").Html);

            // The Junk tab is empty for this member and is marked selected.
            a.PostBack("lnkJunk", "");
            Assert.Contains("There are no messages.", a.Html);
            Assert.Contains("<li id=\"selected\"><a id=\"lnkJunk\"", a.Html);
            Assert.Contains("There are no messages.", a.PostBack("lnkSent", "").Html);

            // The sender's Sent list shows the same 12 messages under a To: heading, with the
            // recipient's address.
            b.PostBack("lnkSent", "");
            Assert.Contains("<h3>To:</h3>", b.Html);
            Assert.Contains("Messages 1-10 of 12", b.Html);
            Assert.Equal(a.Email, Row(b, 0)["email"]);
        }

        // To as "Name" <a@b.c> and a plain address; the member's Inbox, the sender's Sent, the thumbnail and a mail.
        [Fact]
        public void SendReachesInboxSentThumbnailAndMail()
        {
            Member a = New("sender");
            Member b = New("receiver");
            string outsider = m_site.NewEmail("outsider");

            // To mixes a quoted name with an address in angle brackets and a bare address,
            // separated by "; ".
            Send(a.Get("Compose.aspx"), "SendMessage1$txtTo=\"Bee\" <" + b.Email + ">; " + outsider, "SendMessage1$txtDescription=Hello there");
            Assert.Contains("successfully sent to:<br>" + b.Email + "<br>" + outsider, a.Html);

            Dictionary<string, string> got = Row(b.Get("Default.aspx"), 0);
            Assert.Equal("Hello there", got["text"]);
            Assert.Equal(a.Email, got["email"]);
            Assert.Contains("Inbox&nbsp;(1)", b.Html);
            // The Sent row's name holds both recipients: b by the part of the address before "@",
            // and the outsider by full address.
            string to = Row(a.Get("Default.aspx").PostBack("lnkSent", ""), 0)["name"];
            Assert.Contains(b.Email.Split('@')[0], to);
            Assert.Contains(outsider, to);
            // The video is stored under the sender's id, not the receiver's.
            Assert.True(File.Exists(m_site.VideoDir + "\\" + a.Id + "\\Messages\\" + got["filename"] + ".flv"));
            Assert.True(File.Exists(Thumbnail(a.Id, got["filename"])));
            // The outsider is not a member, so some file in MailDir must hold a mail addressed to
            // that address.
            Assert.Contains(Directory.GetFiles(m_site.MailDir), f => File.ReadAllText(f).Contains("To: " + outsider));
        }

        [Fact]
        public void SendWithoutRecordingOrWithABadAddressFails()
        {
            Member a = New("nosend");
            // With no recording script run and no fileCount, the send is refused.
            a.Get("Compose.aspx").PostBack("SendMessage1$btnSend", "", "SendMessage1$txtTo=" + m_site.NewEmail("x"), "SendMessage1$txtDescription=hi");
            Assert.Contains("Please record your message.", a.Html);
            // With fileCount present, the bad address is refused instead.
            a.PostBack("SendMessage1$btnSend", "", "SendMessage1$txtTo=not-an-address", "fileCount=1");
            Assert.Contains("Please enter a valid e-mail address.", a.Html);
            // Neither attempt stored a message.
            Assert.Equal(0L, (long)m_site.Db("SELECT COUNT(*) FROM Messages WHERE SenderId = @p0", a.Id));
        }

        // The address book lists the member's contacts ("0,name" -> e-mail) and groups ("1,name" -> members' e-mails).
        [Fact]
        public void ComposeListsContactsAndGroups()
        {
            Member a = New("book");
            m_site.Db("INSERT INTO Contacts (UserId, NickName, EMail) VALUES (@p0, 'Pal', 'pal@example.com')", a.Id);
            // Team gets every non-group contact of this member as a member, which here is only
            // Pal.
            m_site.Db("INSERT INTO Contacts (UserId, IsGroup, NickName) VALUES (@p0, 1, 'Team'); INSERT INTO GroupContacts SELECT last_insert_rowid(), ContactId FROM Contacts WHERE UserId = @p0 AND IsGroup = 0", a.Id);
            a.Get("Compose.aspx");
            // Option text is "0," for a contact or "1," for a group, followed by the name; the
            // option value holds the e-mail.
            Assert.Contains("<option value=\"pal@example.com\">0,Pal</option>", a.Html);
            // The group's value holds its members' e-mails, which here is just Pal's.
            Assert.Contains("<option value=\"pal@example.com\">1,Team</option>", a.Html);
        }

        // Reply from the open message goes to Compose with the sender's name shown and reaches the sender.
        [Fact]
        public void ReplyReachesTheSender()
        {
            Member a = New("asker");
            Member b = New("replier");
            long mid = Insert(a.Id, "Question?", b.Email);

            // Reply is posted from the open detail, so Open supplies the row's hidden fields.
            b.Get("Default.aspx").PostBack("btnReplyDetailTop", "", Open(b, 0));
            Assert.StartsWith("Compose.aspx?id=", b.Page);
            // Both sel and mid carry the replied-to message id; tab=0 is the Inbox tab the reply
            // started from.
            Assert.EndsWith("&sel=" + mid + "&mid=" + mid + "&tab=0", b.Page);
            // The display name shown is the part of a's address before "@".
            Assert.Contains("<div id=\"SendMessage1_divDisplayName\">" + a.Email.Split('@')[0] + "</div>", b.Html);
            // No To field is given; the reply page already addresses the sender.
            Send(b, "SendMessage1$txtDescription=Answer!");
            Assert.Contains("This video message has been successfully sent.", b.Html);

            Assert.Equal("Answer!", Row(a.Get("Default.aspx"), 0)["text"]);
            Assert.Equal(b.Email, Row(a, 0)["email"]);
        }

        // Forward sends the same video and thumbnail on to a new address.
        [Fact]
        public void ForwardCarriesTheSameVideo()
        {
            Member a = New("origin");
            Member b = New("forwarder");
            Member c = New("forwardee");
            // A real send, so an actual video exists to forward.
            Send(a.Get("Compose.aspx"), "SendMessage1$txtTo=" + b.Email, "SendMessage1$txtDescription=Watch this");
            Dictionary<string, string> row = Row(b.Get("Default.aspx"), 0);
            string original = row["filename"];
            // The thumbnail must exist before forwarding, since the copy needs one too.
            Thumbnail(a.Id, original);

            b.PostBack("btnForwardDetailBottom", "", Open(b, 0));
            // The forward address carries the row's data-file value plus the message id as both
            // sel and mid.
            Assert.Equal("Compose.aspx?forward=" + row["file"] + "&sel=" + row["id"] + "&mid=" + row["id"] + "&tab=0", b.Page);
            // No recording is made: the forward reuses the existing video.
            b.PostBack("SendMessage1$btnSend", "", "SendMessage1$txtTo=" + c.Email, "SendMessage1$txtDescription=Look");
            Assert.Contains("successfully sent to:<br>" + c.Email, b.Html);

            string copy = Row(c.Get("Default.aspx"), 0)["filename"];
            // The copy gets a new file name but byte-identical video, stored under the forwarder's
            // id.
            Assert.NotEqual(original, copy);
            Assert.Equal(File.ReadAllBytes(m_site.VideoDir + "\\" + a.Id + "\\Messages\\" + original + ".flv"),
                File.ReadAllBytes(m_site.VideoDir + "\\" + b.Id + "\\Messages\\" + copy + ".flv"));
            // The copy's thumbnail is checked without waiting.
            Assert.True(File.Exists(m_site.VideoDir + "\\" + b.Id + "\\Messages\\" + copy + "1.jpg"));
        }

        // Delete checked rows from the list, the open row from the detail, and from Sent.
        [Fact]
        public void DeleteFromListAndDetail()
        {
            Member a = New("deleter");
            Member b = New("deletefrom");
            for (int i = 1; i <= 3; i++)
            {
                Insert(b.Id, "gone " + i, a.Email);
            }

            // Delete with nothing checked is refused.
            a.Get("Default.aspx").PostBack("btnDeleteTop", "");
            Assert.Contains("There are no messages selected.", a.Html);
            // ctl00 and ctl02 are the first and third rows, "gone 3" and "gone 1" with newest
            // first. That leaves "gone 2".
            a.PostBack("btnDeleteTop", "", "dlMessages$ctl00$chkSelect=on", "dlMessages$ctl02$chkSelect=on");
            Assert.Contains("2 messages have been deleted.", a.Html);
            Assert.Equal("gone 2", Row(a, 0)["text"]);
            // After a list delete, rowNum is -1, so no row stays open.
            Assert.Equal("-1", a.Attribute("rowNum", "value"));

            // Deleting the last message from its detail empties the inbox.
            a.PostBack("btnDeleteDetailBottom", "", Open(a, 0));
            Assert.Contains("The message has been deleted", a.Html);
            Assert.Contains("There are no messages.", a.Html);

            // a's deletes did not touch b's Sent, which still lists 3. Row 1 there is "gone 2",
            // leaving "gone 3" and "gone 1".
            b.PostBack("lnkSent", "").PostBack("btnDeleteBottom", "", Open(b, 1));
            Assert.Contains("The message has been deleted.", b.Html);
            Assert.Contains("Messages 1-2 of 2", b.Html);
            Assert.Equal("gone 3", Row(b, 0)["text"]);
        }

        // Junk moves checked rows to Junk; Not junk in the Junk tab's detail moves the open one back.
        [Fact]
        public void JunkAndNotJunk()
        {
            Member a = New("junker");
            Member b = New("spammer");
            Insert(b.Id, "keep", a.Email);
            Insert(b.Id, "spam", a.Email);

            // ctl00 is the newest row, "spam", so Junk and Inbox each end up with 1.
            a.Get("Default.aspx").PostBack("btnJunkBottom", "", "dlMessages$ctl00$chkSelect=on");
            Assert.Contains("The message has been moved to Junk folder.", a.Html);
            Assert.Contains("Junk&nbsp;(1)", a.Html);
            Assert.Contains("Inbox&nbsp;(1)", a.Html);
            Assert.Equal("keep", Row(a, 0)["text"]);

            a.PostBack("lnkJunk", "");
            // In the Junk tab the same button reads "Not junk".
            Assert.Equal("Not junk", a.Attribute("btnJunkTop", "value"));
            Assert.Equal("spam", Row(a, 0)["text"]);
            a.PostBack("btnJunkDetailTop", "", Open(a, 0));
            Assert.Contains("The message has been moved to Inbox folder.", a.Html);
            Assert.Contains("There are no messages.", a.Html);
            // The All tab shows both messages again.
            Assert.Equal(2, Rows(a.PostBack("lnkAll", "")));
        }

        // The sender's name opens ViewProfile (with sel when a row is open); New opens Compose, whose Back reselects the row.
        [Fact]
        public void NameOpensProfileAndNewOpensCompose()
        {
            Member a = New("reader");
            Member b = New("author");
            Insert(b.Id, "older", a.Email);
            long mid = Insert(b.Id, "newer", a.Email);

            // With no row open, the name link gives a profile address with only an id.
            a.Get("Default.aspx").PostBack("dlMessages$ctl00$lnkName", "");
            Assert.Matches("^ViewProfile\\.aspx\\?id=[0-9a-f]+$", a.Page);
            // With row 0 open, the newer message's id is added as sel.
            a.Get("Default.aspx").PostBack("dlMessages$ctl00$lnkName", "", Open(a, 0));
            Assert.Matches("^ViewProfile\\.aspx\\?id=[0-9a-f]+&sel=" + mid + "$", a.Page);

            Assert.Equal("Compose.aspx", a.Get("Default.aspx").PostBack("btnNewTop", "").Page);
            a.Get("Default.aspx").PostBack("btnNewDetailTop", "", Open(a, 1));
            // The two inserts run one after the other, so the older message in row 1 has id mid -
            // 1.
            Assert.Equal("Compose.aspx?sel=" + (mid - 1), a.Page);
            a.Click("SendMessage1$btnBack");
            Assert.Equal("Default.aspx", a.Page);
            // Back from Compose reopens the row it came from, row 1.
            Assert.Equal("1", a.Attribute("rowNum", "value"));
        }

        // A member's delete touches only that member's rows: not the other recipients', not the sender's Sent.
        [Fact]
        public void DeleteNeverTouchesAnotherMembersRows()
        {
            Member a = New("shareda");
            Member b = New("sharedb");
            Member c = New("sharedc");
            // shared goes to both a and c; notA goes only to c.
            long shared = Insert(b.Id, "to both", a.Email, c.Email);
            long notA = Insert(b.Id, "only c", c.Email);

            // a deletes its own copy of shared.
            a.Get("Default.aspx").PostBack("btnDeleteDetailTop", "", Open(a, 0));
            // a posts the id of a message not addressed to it.
            a.PostBack("btnDeleteDetailTop", "", "rowNum=0", "messageId=" + notA);
            // From the Sent tab, a posts shared, though b sent it.
            a.PostBack("lnkSent", "").PostBack("btnDeleteDetailTop", "", "rowNum=0", "messageId=" + shared);

            Assert.Equal(2, Rows(c.Get("Default.aspx")));
            Assert.Equal(2, Rows(b.PostBack("lnkSent", "")));
            // No recipient but a has either message marked deleted.
            Assert.Equal(0L, (long)m_site.Db("SELECT COUNT(*) FROM Recipients WHERE RecipientId <> @p0 AND IsDeleted = 1 AND MessageId IN (@p1, @p2)", a.Id, shared, notA));
        }
    }
}
