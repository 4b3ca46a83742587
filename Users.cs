/*
 * Keeps members, profiles, contacts, groups and favorites in a SQLite database. The database is
 * reached through Open, which builds the file from App_Data/schema.sql on first use. Every
 * statement goes through Command, which binds its arguments by position as @p0, @p1 and so on.
 * Execute, Scalar and Query are the three ways to run a statement, and Messages uses them too.
 * Each public method opens its own connection, catches every exception and reports failure as a
 * sentinel (false, null, 0, -1 or "") instead of throwing. Changes to several rows run in one
 * transaction. Paged lists count first, move the first row into range with FirstRow, then read
 * with LIMIT and OFFSET.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web.Hosting;
using Mono.Data.Sqlite;

/// <summary>
/// Members, their profiles, contacts, groups and favorites, kept in the site's SQLite database.
/// An instance holds one profile or contact, filled by GetUserProfile or GetContact.
/// </summary>
public class Users
{
    // A member's shown name: the first name, else the part of the e-mail before '@'.
    internal const string NameSql = "CASE WHEN u.FirstName <> '' THEN u.FirstName ELSE substr(u.Email, 1, instr(u.Email, '@') - 1) END";

    /// <summary>
    /// Ends with a space so that callers can append a WHERE clause. It aliases Users as u, which
    /// NameSql needs. NickName is computed from NameSql, not stored.
    /// </summary>
    const string ProfileSql = "SELECT u.UserId, " + NameSql + " AS NickName, u.Email, u.Gender, u.Status, u.Birthday, u.City, u.State, u.ZipCode, u.Country, u.Description, u.Video, u.PermissionId, u.TotalView, u.IsDeleted FROM Users u ";

    /// <summary>
    /// Serialises the file-exists check and the schema script. Without it, two first requests could
    /// both see no file and both run schema.sql.
    /// </summary>
    static readonly object s_lock = new object();

    /// <summary>
    /// For a profile this is the member's id. After GetContact it is the id of the member who owns
    /// the contact's e-mail, or 0.
    /// </summary>
    public long UserID;
    public string NickName = "";
    public string ContactName = "";
    public string ContactEmail = "";
    public string Gender = "";
    public string Status = "";
    public string Birthday = "";
    /// <summary>
    /// Stays 0 when Birthday does not parse as a date.
    /// </summary>
    public int Age;
    public string City = "";
    public string State = "";
    public string ZipCode = "";
    public string CountryName = "";
    public string Description = "";
    public string Video = "";
    public int PermissionID;
    public long TotalView;
    /// <summary>
    /// Holds the stored flag. Queries elsewhere treat only 0 as a live member.
    /// </summary>
    public int IsDeleted;

    // Data binding reads properties, so the profile lists bind these.
    public long UserId { get { return UserID; } }
    /// <summary>
    /// Both properties return fields filled by Fill, so bound lists show the computed name and the
    /// stored Email.
    /// </summary>
    public string DisplayName { get { return NickName; } }
    public string EMail { get { return ContactEmail; } }

    /// <summary>
    /// Opens the database, creating it from App_Data/schema.sql when the file is missing.
    /// </summary>
    internal static SqliteConnection Open()
    {
        // The |DataDirectory| token is replaced by the mapped App_Data folder before anything
        // reads the string.
        string cs = ConfigurationManager.ConnectionStrings["Site"].ConnectionString.Replace("|DataDirectory|", HostingEnvironment.MapPath("~/App_Data"));
        // The builder is used only to pull the Data Source path out of the connection string for
        // the existence check.
        DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
        builder.ConnectionString = cs;
        SqliteConnection conn = new SqliteConnection(cs);
        lock (s_lock)
        {
            // The check must come before Open, because opening a SQLite file that does not exist
            // creates it empty. After that the file would always exist.
            bool create = !File.Exists(builder["Data Source"].ToString());
            conn.Open();
            if (create)
            {
                // The whole script runs as one command. It stays inside the lock, so no other
                // request can use a database that has no tables yet.
                Execute(conn, File.ReadAllText(HostingEnvironment.MapPath("~/App_Data/schema.sql")));
            }
        }
        // The caller owns the open connection and must dispose it. Every caller here does so with
        // using.
        return conn;
    }

    static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
    {
        SqliteCommand cmd = new SqliteCommand(sql, conn);
        for (int i = 0; i < args.Length; i++)
        {
            // Names follow argument order, so SQL must refer to @p0 for args[0] and so on. One
            // name may appear twice, as @p1 does in Messages.InsertMessage.
            cmd.Parameters.AddWithValue("@p" + i, args[i]);
        }
        return cmd;
    }

    internal static int Execute(SqliteConnection conn, string sql, params object[] args)
    {
        using (SqliteCommand cmd = Command(conn, sql, args))
        {
            return cmd.ExecuteNonQuery();
        }
    }

    internal static long Scalar(SqliteConnection conn, string sql, params object[] args)
    {
        using (SqliteCommand cmd = Command(conn, sql, args))
        {
            object o = cmd.ExecuteScalar();
            // "No row" and a NULL value both come back as 0. AddToGroup relies on this to treat 0
            // as "not found".
            return (o == null || o is DBNull) ? 0 : Convert.ToInt64(o);
        }
    }

    internal static DataSet Query(SqliteConnection conn, string sql, params object[] args)
    {
        using (SqliteCommand cmd = Command(conn, sql, args))
        using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
        {
            DataSet ds = new DataSet();
            // Fill adds one table per result set. ListContactAndGroups depends on this to return
            // its two tables.
            adapter.Fill(ds);
            return ds;
        }
    }

    /// <summary>
    /// The ids of a list such as "12,15," or "12".
    /// </summary>
    internal static long[] Ids(string list)
    {
        ArrayList ids = new ArrayList();
        // "12,15," gives 12 and 15, and blank pieces are skipped. A non-numeric piece throws
        // FormatException, which each caller's catch turns into failure.
        foreach (string id in list.Split(','))
        {
            if (id.Trim() != "")
            {
                ids.Add(Convert.ToInt64(id.Trim()));
            }
        }
        return (long[])ids.ToArray(typeof(long));
    }

    /// <summary>
    /// Steps a 1-based first row back a page at a time until it lies within total rows.
    /// </summary>
    internal static long FirstRow(long firstRow, long count, long total)
    {
        // Moves back a whole page at a time. With count 10: first row 21 and total 15 gives 11,
        // and total 0 gives 21→11→1. A result below 1, such as 5−10 = −5, is clamped to 1.
        while (firstRow > total && firstRow > 1)
        {
            firstRow -= count;
        }
        return firstRow < 1 ? 1 : firstRow;
    }

    static string Hash(string password)
    {
        using (SHA256 sha = SHA256.Create())
        {
            // BitConverter writes "AB-CD-…". Removing the dashes leaves 64 uppercase hex
            // characters, the form stored in Password and compared by Login.
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(password))).Replace("-", "");
        }
    }

    /// <summary>
    /// The ref values change only on a match. A failed login and an error both return 0.
    /// </summary>
    public static long Login(string email, string password, ref string UserEmail, ref string FirstName, ref int AutoMessagePerm, ref int PermissionId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // The e-mail is trimmed but the password is not. Deleted members never match.
                DataTable t = Query(conn, "SELECT UserId, Email, FirstName, AutoMessagePerm, PermissionId FROM Users WHERE Email = @p0 AND Password = @p1 AND IsDeleted = 0", email.Trim(), Hash(password)).Tables[0];
                if (t.Rows.Count == 0)
                {
                    return 0;
                }
                DataRow r = t.Rows[0];
                UserEmail = r["Email"].ToString();
                FirstName = r["FirstName"].ToString();
                AutoMessagePerm = Convert.ToInt32(r["AutoMessagePerm"]);
                PermissionId = Convert.ToInt32(r["PermissionId"]);
                return Convert.ToInt64(r["UserId"]);
            }
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Returns the new member's id, -2 when the e-mail is already registered, -1 on failure.
    /// </summary>
    public static long CreateUser(string email, string password, ref string UserEmail, ref string FirstName, ref int AutoMessagePerm, ref int PermissionId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // This count also sees deleted members, so their e-mail addresses cannot be
                // registered again.
                if (Scalar(conn, "SELECT COUNT(*) FROM Users WHERE Email = @p0", email.Trim()) > 0)
                {
                    return -2;
                }
                // New members start as Public with no first name, matching the ref values set
                // below.
                Execute(conn, "INSERT INTO Users (Email, Password, PermissionId) VALUES (@p0, @p1, @p2)", email.Trim(), Hash(password), (int)Constants.Permission.Public);
                UserEmail = email.Trim();
                FirstName = "";
                AutoMessagePerm = 0;
                PermissionId = (int)Constants.Permission.Public;
                // last_insert_rowid is per connection, so it has to run on the connection that did
                // the insert.
                return Scalar(conn, "SELECT last_insert_rowid()");
            }
        }
        catch
        {
            return -1;
        }
    }

    /// <summary>
    /// Gives the member a new random password and returns it; "" for an unknown e-mail.
    /// </summary>
    public static string ResetPassword(string email)
    {
        try
        {
            string password = "";
            byte[] b = new byte[8];
            RandomNumberGenerator.Create().GetBytes(b);
            foreach (byte c in b)
            {
                // Each of the 8 random bytes picks one of the 31 characters by remainder. For
                // example, byte 40 gives 40 % 31 = 9, which is 'k'.
                password += "abcdefghjkmnpqrstuvwxyz23456789"[c % 31];
            }
            using (SqliteConnection conn = Open())
            {
                // Returns "" when no live member has the e-mail, because then zero rows change.
                return Execute(conn, "UPDATE Users SET Password = @p1 WHERE Email = @p0 AND IsDeleted = 0", email.Trim(), Hash(password)) > 0 ? password : "";
            }
        }
        catch
        {
            return "";
        }
    }

    static Users FromRow(DataRow r)
    {
        Users u = new Users();
        u.Fill(r);
        return u;
    }

    void Fill(DataRow r)
    {
        UserID = Convert.ToInt64(r["UserId"]);
        NickName = r["NickName"].ToString();
        ContactEmail = r["Email"].ToString();
        Gender = r["Gender"].ToString();
        Status = r["Status"].ToString();
        Birthday = r["Birthday"].ToString();
        City = r["City"].ToString();
        State = r["State"].ToString();
        ZipCode = r["ZipCode"].ToString();
        CountryName = r["Country"].ToString();
        Description = r["Description"].ToString();
        Video = r["Video"].ToString();
        PermissionID = Convert.ToInt32(r["PermissionId"]);
        TotalView = Convert.ToInt64(r["TotalView"]);
        IsDeleted = Convert.ToInt32(r["IsDeleted"]);
        DateTime birthday;
        // The stored text is parsed with the current culture. Unparseable or empty text leaves Age
        // as it was.
        if (DateTime.TryParse(Birthday, out birthday))
        {
            // Subtracts one year if this year's birthday has not come yet. For example, today on
            // day 100 of 2024 with a birthday on day 150 of 1990 gives 2024 − 1990 − 1 = 33.
            Age = DateTime.Today.Year - birthday.Year - (DateTime.Today.DayOfYear < birthday.DayOfYear ? 1 : 0);
        }
    }

    /// <summary>
    /// Fills this instance with a member's profile. Mode 0 counts it as a view; another mode only reads it.
    /// </summary>
    public bool GetUserProfile(long userId, int mode)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // The view is counted before the read, so TotalView as returned already includes
                // it.
                if (mode == 0)
                {
                    Execute(conn, "UPDATE Users SET TotalView = TotalView + 1 WHERE UserId = @p0", userId);
                }
                // There is no IsDeleted filter, so deleted profiles load too, with IsDeleted
                // filled for the caller to check.
                DataTable t = Query(conn, ProfileSql + "WHERE u.UserId = @p0", userId).Tables[0];
                if (t.Rows.Count == 0)
                {
                    return false;
                }
                Fill(t.Rows[0]);
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Saves what EditProfile edits of a member's profile.
    /// </summary>
    public static bool UpdateUserProfile(long userId, string firstName, string gender, string status, string birthday, string city, string state, string zipCode, string country, string description, int permissionId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // Email and Password are left alone. Returns false when no row has the id.
                return Execute(conn, "UPDATE Users SET FirstName = @p1, Gender = @p2, Status = @p3, Birthday = @p4, City = @p5, State = @p6, ZipCode = @p7, Country = @p8, Description = @p9, PermissionId = @p10 WHERE UserId = @p0",
                    userId, firstName, gender, status, birthday, city, state, zipCode, country, description, permissionId) > 0;
            }
        }
        catch
        {
            return false;
        }
    }

    static ArrayList ListUsers(string where, long firstRow, long count, ref long totalRecords, params object[] args)
    {
        using (SqliteConnection conn = Open())
        {
            // The count uses the same where clause as the page, so totalRecords and FirstRow agree
            // with the rows shown.
            totalRecords = Scalar(conn, "SELECT COUNT(*) FROM Users u " + where, args);
            firstRow = FirstRow(firstRow, count, totalRecords);
            object[] all = new object[args.Length + 2];
            args.CopyTo(all, 0);
            all[args.Length] = count;
            all[args.Length + 1] = firstRow - 1;
            ArrayList list = new ArrayList();
            foreach (DataRow r in Query(conn, ProfileSql + where + " ORDER BY u.UserId LIMIT @p" + args.Length + " OFFSET @p" + (args.Length + 1), all).Tables[0].Rows)
            {
                list.Add(FromRow(r));
            }
            return list;
        }
    }

    /// <summary>
    /// One page of profiles: the public ones, or every one for Permission.All.
    /// </summary>
    public static ArrayList ListProfiles(long firstRow, long count, int permission, int mode, ref long totalRecords)
    {
        try
        {
            // @p0 is used twice. Permission All matches every live profile; any other value keeps
            // only profiles with that PermissionId.
            return ListUsers("WHERE u.IsDeleted = 0 AND (@p0 = " + (int)Constants.Permission.All + " OR u.PermissionId = @p0)", firstRow, count, ref totalRecords, permission);
        }
        catch
        {
            return null;
        }
    }

    public static ArrayList ListFavorites(long firstRow, long count, long userId, int mode, ref long totalRecords)
    {
        try
        {
            return ListUsers("WHERE u.IsDeleted = 0 AND u.UserId IN (SELECT FavoriteId FROM Favorites WHERE UserId = @p0)", firstRow, count, ref totalRecords, userId);
        }
        catch
        {
            return null;
        }
    }

    public static bool InsertFavorites(long userId, string ids)
    {
        // With OR IGNORE, a row that breaks a table constraint is skipped instead of failing the
        // whole transaction.
        return ForEachId(ids, "INSERT OR IGNORE INTO Favorites (UserId, FavoriteId) VALUES (@p0, @p1)", userId);
    }

    public static bool DeleteFavorites(long userId, string ids)
    {
        return ForEachId(ids, "DELETE FROM Favorites WHERE UserId = @p0 AND FavoriteId = @p1", userId);
    }

    /// <summary>
    /// Runs one statement for each id of the list, with owner as @p0, the id as @p1 and value as @p2, in one transaction.
    /// </summary>
    internal static bool ForEachId(string ids, string sql, long owner, int value = 0)
    {
        try
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                // Ids parses inside the try, so one bad id fails the call before anything is
                // committed.
                foreach (long id in Ids(ids))
                {
                    // value is always bound as @p2, and only statements that name it use it.
                    Execute(conn, sql, owner, id, value);
                }
                tx.Commit();
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Fills ContactName, ContactEmail and UserID (the member with that e-mail, else 0) of a contact.
    /// </summary>
    public bool GetContact(long contactId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // IsGroup = 0 makes a group's id return false.
                DataTable t = Query(conn, "SELECT c.NickName, c.EMail, IFNULL((SELECT u.UserId FROM Users u WHERE u.Email = c.EMail AND u.IsDeleted = 0), 0) AS UserId FROM Contacts c WHERE c.ContactId = @p0 AND c.IsGroup = 0", contactId).Tables[0];
                if (t.Rows.Count == 0)
                {
                    return false;
                }
                ContactName = t.Rows[0]["NickName"].ToString();
                ContactEmail = t.Rows[0]["EMail"].ToString();
                UserID = Convert.ToInt64(t.Rows[0]["UserId"]);
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The contact's id, -1 when the member already has a contact with that e-mail, 0 on failure.
    /// </summary>
    public static long CreateContact(long userId, string name, string email)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // Duplicates are judged per member and among contacts only. A group with the same
                // text does not count.
                if (Scalar(conn, "SELECT COUNT(*) FROM Contacts WHERE UserId = @p0 AND IsGroup = 0 AND EMail = @p1", userId, email) > 0)
                {
                    return -1;
                }
                // AddContact reuses this connection so that its last_insert_rowid sees this
                // insert.
                return AddContact(conn, userId, name, email);
            }
        }
        catch
        {
            return 0;
        }
    }

    static long AddContact(SqliteConnection conn, long userId, string name, string email)
    {
        Execute(conn, "INSERT INTO Contacts (UserId, IsGroup, NickName, EMail) VALUES (@p0, 0, @p1, @p2)", userId, name, email);
        return Scalar(conn, "SELECT last_insert_rowid()");
    }

    /// <summary>
    /// 1 when saved, -1 when another contact of the member has that e-mail, 0 on failure.
    /// </summary>
    public static int UpdateContact(long userId, long contactId, string name, string email)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // Excluding contactId means that saving a contact with its own unchanged e-mail is
                // not a duplicate.
                if (Scalar(conn, "SELECT COUNT(*) FROM Contacts WHERE UserId = @p0 AND IsGroup = 0 AND EMail = @p1 AND ContactId <> @p2", userId, email, contactId) > 0)
                {
                    return -1;
                }
                // UserId in the WHERE clause limits the change to the member's own contacts. Zero
                // rows gives 0.
                return Execute(conn, "UPDATE Contacts SET NickName = @p2, EMail = @p3 WHERE UserId = @p0 AND ContactId = @p1 AND IsGroup = 0", userId, contactId, name, email) > 0 ? 1 : 0;
            }
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Puts each address of the list into the group, as the member's contact with that e-mail or a new one named by it.
    /// </summary>
    static void AddToGroup(SqliteConnection conn, long userId, long groupId, string emails)
    {
        foreach (string address in emails.Split(','))
        {
            string email = address.Trim();
            if (email == "")
            {
                continue;
            }
            // Scalar gives 0 when no row exists, which means a new contact is needed. A new
            // contact is named by the part before '@', so "sam@host" becomes "sam". An address
            // starting with '@' keeps the whole address.
            long contactId = Scalar(conn, "SELECT ContactId FROM Contacts WHERE UserId = @p0 AND IsGroup = 0 AND EMail = @p1", userId, email);
            if (contactId == 0)
            {
                int at = email.IndexOf('@');
                contactId = AddContact(conn, userId, at > 0 ? email.Substring(0, at) : email, email);
            }
            Execute(conn, "INSERT OR IGNORE INTO GroupContacts (GroupId, ContactId) VALUES (@p0, @p1)", groupId, contactId);
        }
    }

    /// <summary>
    /// The group's id, -1 when the member already has a group of that name, 0 on failure.
    /// </summary>
    public static long CreateGroup(long userId, string groupName, string emails)
    {
        try
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                // Returning here disposes the transaction uncommitted, though nothing has been
                // written yet.
                if (Scalar(conn, "SELECT COUNT(*) FROM Contacts WHERE UserId = @p0 AND IsGroup = 1 AND NickName = @p1", userId, groupName) > 0)
                {
                    return -1;
                }
                Execute(conn, "INSERT INTO Contacts (UserId, IsGroup, NickName) VALUES (@p0, 1, @p1)", userId, groupName);
                // A group is a Contacts row with IsGroup 1, so its id comes from the same sequence
                // as contact ids.
                long groupId = Scalar(conn, "SELECT last_insert_rowid()");
                // Contacts created for the addresses share the transaction, so a failure removes
                // them along with the group.
                AddToGroup(conn, userId, groupId, emails);
                tx.Commit();
                return groupId;
            }
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Renames the group and adds the addresses to it: 1 when done, -1 when another group has the name, 0 on failure.
    /// </summary>
    public static int InsertContacts(long userId, long groupId, string groupName, string contacts)
    {
        try
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                if (Scalar(conn, "SELECT COUNT(*) FROM Contacts WHERE UserId = @p0 AND IsGroup = 1 AND NickName = @p1 AND ContactId <> @p2", userId, groupName, groupId) > 0)
                {
                    return -1;
                }
                // Zero rows means the id is not one of this member's groups, so nothing is added.
                if (Execute(conn, "UPDATE Contacts SET NickName = @p2 WHERE UserId = @p0 AND ContactId = @p1 AND IsGroup = 1", userId, groupId, groupName) == 0)
                {
                    return 0;
                }
                AddToGroup(conn, userId, groupId, contacts);
                tx.Commit();
                return 1;
            }
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// The contacts of a group: ContactId, NickName, EMail.
    /// </summary>
    public static DataSet ListContacts(long groupId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                return Query(conn, "SELECT c.ContactId, c.NickName, c.EMail FROM GroupContacts g JOIN Contacts c ON c.ContactId = g.ContactId WHERE g.GroupId = @p0 ORDER BY c.NickName", groupId);
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// The member's contacts and groups whose name or e-mail holds the search text. Tables[0]:
    /// ContactId, IsGroup, NickName, EMail (a group's member addresses, comma-separated), Num (a
    /// group's member count), UserId (the member a contact's e-mail belongs to, else 0; "" for a group).
    /// Tables[1]: TotalRec, all of the member's contacts and groups.
    /// </summary>
    public static DataSet ListContactAndGroups(long userId, string search)
    {
        try
        {
            using (SqliteConnection conn = Open())
            {
                // @p1 = '' shows everything, and @p2 wraps the search in % for LIKE. Num is 0 for
                // a plain contact. TotalRec ignores the search.
                return Query(conn,
                    "SELECT c.ContactId, c.IsGroup, c.NickName, " +
                    "CASE WHEN c.IsGroup = 1 THEN IFNULL((SELECT group_concat(m.EMail, ',') FROM GroupContacts g JOIN Contacts m ON m.ContactId = g.ContactId WHERE g.GroupId = c.ContactId), '') ELSE c.EMail END AS EMail, " +
                    "(SELECT COUNT(*) FROM GroupContacts g WHERE g.GroupId = c.ContactId) AS Num, " +
                    "CASE WHEN c.IsGroup = 1 THEN '' ELSE CAST(IFNULL((SELECT u.UserId FROM Users u WHERE u.Email = c.EMail AND u.IsDeleted = 0), 0) AS TEXT) END AS UserId " +
                    "FROM Contacts c WHERE c.UserId = @p0 AND (@p1 = '' OR c.NickName LIKE @p2 OR c.EMail LIKE @p2) ORDER BY c.IsGroup DESC, c.NickName; " +
                    "SELECT COUNT(*) AS TotalRec FROM Contacts WHERE UserId = @p0",
                    userId, search, "%" + search + "%");
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Takes the listed contacts out of a group.
    /// </summary>
    public static bool DeleteContacts(long groupId, string contactIds)
    {
        return ForEachId(contactIds, "DELETE FROM GroupContacts WHERE GroupId = @p0 AND ContactId = @p1", groupId);
    }

    /// <summary>
    /// Deletes the listed contacts and groups, and their group memberships.
    /// </summary>
    public static bool DeleteContactAndGroups(string contactIds, string groupIds)
    {
        try
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                // Both lists are joined and handled alike. A trailing comma leaves an empty piece,
                // which Ids skips.
                foreach (long id in Ids(contactIds + "," + groupIds))
                {
                    // Memberships go first, both where the id is the group and where it is a
                    // member, so no GroupContacts row points at a deleted Contacts row.
                    Execute(conn, "DELETE FROM GroupContacts WHERE GroupId = @p0 OR ContactId = @p0", id);
                    Execute(conn, "DELETE FROM Contacts WHERE ContactId = @p0", id);
                }
                tx.Commit();
                return true;
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Adds the listed contacts, and the members of the listed groups, to a group.
    /// </summary>
    public static bool InsertContactsToGroup(string contactIds, string groupIds, long toGroupId)
    {
        try
        {
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                foreach (long id in Ids(contactIds))
                {
                    Execute(conn, "INSERT OR IGNORE INTO GroupContacts (GroupId, ContactId) VALUES (@p0, @p1)", toGroupId, id);
                }
                foreach (long id in Ids(groupIds))
                {
                    // Copies only the direct members of each listed group. The listed group itself
                    // is not added, and OR IGNORE skips rows that break a constraint.
                    Execute(conn, "INSERT OR IGNORE INTO GroupContacts (GroupId, ContactId) SELECT @p0, ContactId FROM GroupContacts WHERE GroupId = @p1", toGroupId, id);
                }
                tx.Commit();
                return true;
            }
        }
        catch
        {
            return false;
        }
    }
}
