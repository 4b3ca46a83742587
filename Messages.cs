using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;

/// <summary>
/// Video messages and who they went to. An instance is one row of a message list: the message,
/// the other party (the sender in Inbox and Junk, the recipients in Sent) and the encrypted
/// "senderId\Messages\file" that Forward hands to Compose.
/// </summary>
public class Messages
{
    public long MessageId { get; set; }
    public long UserId { get; set; }
    public string FullName { get; set; }
    public string EMail { get; set; }
    public string Date { get; set; }
    public string Text { get; set; }
    public bool IsRead { get; set; }
    public string File { get; set; }
    public string FileName { get; set; }

    const string DateFormat = "yyyy-MM-dd HH:mm:ss";

    static Messages FromRow(DataRow r, long senderId, int timeZone, Crypto crypto)
    {
        Messages m = new Messages();
        m.MessageId = Convert.ToInt64(r["MessageId"]);
        m.UserId = Convert.ToInt64(r["UserId"]);
        m.FullName = r["FullName"].ToString();
        m.EMail = r["EMail"].ToString();
        // timeZone is the browser's offset from UTC in minutes, as getTimezoneOffset gives it.
        m.Date = DateTime.ParseExact(r["Created"].ToString(), DateFormat, CultureInfo.InvariantCulture).AddMinutes(-timeZone).ToString("yyyy-MM-dd HH:mm");
        m.Text = r["Body"].ToString();
        m.IsRead = Convert.ToInt32(r["IsRead"]) != 0;
        m.FileName = r["FileName"].ToString();
        m.File = crypto.EncryptByTripleDES(senderId + "\\Messages\\" + m.FileName);
        return m;
    }

    static void CountUnread(SqliteConnection conn, long userId, out long unreadRecords, out long unreadJunkRecords)
    {
        const string sql = "SELECT COUNT(*) FROM Recipients WHERE RecipientId = @p0 AND IsDeleted = 0 AND IsRead = 0 AND IsJunk = @p1";
        unreadRecords = Users.Scalar(conn, sql, userId, 0);
        unreadJunkRecords = Users.Scalar(conn, sql, userId, 1);
    }

    /// <summary>
    /// One page of the messages a member received: mode 0 the Inbox, 1 Junk. Null on failure.
    /// </summary>
    public static ArrayList ListMessages(long userId, long startingRecord, long count, int mode, int age, int timeZone, out long totalRecords, out long unreadRecords, out long unreadJunkRecords)
    {
        totalRecords = unreadRecords = unreadJunkRecords = 0;
        try
        {
            using (SqliteConnection conn = Users.Open())
            {
                CountUnread(conn, userId, out unreadRecords, out unreadJunkRecords);
                totalRecords = Users.Scalar(conn, "SELECT COUNT(*) FROM Recipients WHERE RecipientId = @p0 AND IsDeleted = 0 AND IsJunk = @p1", userId, mode);
                startingRecord = Users.FirstRow(startingRecord, count, totalRecords);
                DataTable t = Users.Query(conn,
                    "SELECT m.MessageId, m.SenderId AS UserId, " + Users.NameSql + " AS FullName, u.Email AS EMail, m.Created, m.Body, m.FileName, r.IsRead " +
                    "FROM Recipients r JOIN Messages m ON m.MessageId = r.MessageId JOIN Users u ON u.UserId = m.SenderId " +
                    "WHERE r.RecipientId = @p0 AND r.IsDeleted = 0 AND r.IsJunk = @p1 ORDER BY m.MessageId DESC LIMIT @p2 OFFSET @p3",
                    userId, mode, count, startingRecord - 1).Tables[0];
                Crypto crypto = new Crypto();
                ArrayList list = new ArrayList();
                foreach (DataRow r in t.Rows)
                {
                    list.Add(FromRow(r, Convert.ToInt64(r["UserId"]), timeZone, crypto));
                }
                return list;
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// One page of the messages a member sent, each with its recipients' names; the first
    /// recipient is the one Reply and the name link go to. Null on failure.
    /// </summary>
    public static ArrayList ListSentMessages(long userId, long startingRecord, long count, int age, int timeZone, string displayName, string userEmail, int permissionId, out long totalRecords, out long unreadRecords, out long unreadJunkRecords)
    {
        totalRecords = unreadRecords = unreadJunkRecords = 0;
        try
        {
            using (SqliteConnection conn = Users.Open())
            {
                CountUnread(conn, userId, out unreadRecords, out unreadJunkRecords);
                totalRecords = Users.Scalar(conn, "SELECT COUNT(*) FROM Messages WHERE SenderId = @p0 AND SenderDeleted = 0", userId);
                startingRecord = Users.FirstRow(startingRecord, count, totalRecords);
                DataTable t = Users.Query(conn,
                    "SELECT m.MessageId, m.Created, m.Body, m.FileName, 1 AS IsRead, " +
                    "(SELECT r.RecipientId FROM Recipients r WHERE r.MessageId = m.MessageId ORDER BY r.rowid LIMIT 1) AS UserId, " +
                    "(SELECT r.EMail FROM Recipients r WHERE r.MessageId = m.MessageId ORDER BY r.rowid LIMIT 1) AS EMail, " +
                    "(SELECT group_concat(IFNULL(" + Users.NameSql + ", r.EMail), ', ') FROM Recipients r LEFT JOIN Users u ON u.UserId = r.RecipientId WHERE r.MessageId = m.MessageId) AS FullName " +
                    "FROM Messages m WHERE m.SenderId = @p0 AND m.SenderDeleted = 0 ORDER BY m.MessageId DESC LIMIT @p1 OFFSET @p2",
                    userId, count, startingRecord - 1).Tables[0];
                Crypto crypto = new Crypto();
                ArrayList list = new ArrayList();
                foreach (DataRow r in t.Rows)
                {
                    list.Add(FromRow(r, userId, timeZone, crypto));
                }
                return list;
            }
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Stores a message and one recipient row for each address; an address that is a member's
    /// puts the message in that member's Inbox. Returns the message id, 0 on failure.
    /// </summary>
    public static long InsertMessage(long senderId, int type, string fileName, string text, string recipients, int sendToEmailOnly, int isReplyOrForward, string replyMessageId, string replyTab)
    {
        try
        {
            using (SqliteConnection conn = Users.Open())
            using (SqliteTransaction tx = conn.BeginTransaction())
            {
                Users.Execute(conn, "INSERT INTO Messages (SenderId, FileName, Body, Created) VALUES (@p0, @p1, @p2, @p3)",
                    senderId, fileName, text, DateTime.UtcNow.ToString(DateFormat, CultureInfo.InvariantCulture));
                long messageId = Users.Scalar(conn, "SELECT last_insert_rowid()");
                foreach (string address in recipients.Split(','))
                {
                    if (address.Trim() != "")
                    {
                        Users.Execute(conn, "INSERT OR IGNORE INTO Recipients (MessageId, RecipientId, EMail) VALUES (@p0, IFNULL((SELECT UserId FROM Users WHERE Email = @p1 AND IsDeleted = 0), 0), @p1)", messageId, address.Trim());
                    }
                }
                tx.Commit();
                return messageId;
            }
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// The name of the other party of a member's message: its sender, or for a message the member
    /// sent, its first recipient. "" when the message is none of the member's.
    /// </summary>
    public static string GetMessage(long userId, string messageId)
    {
        try
        {
            using (SqliteConnection conn = Users.Open())
            {
                DataTable t = Users.Query(conn,
                    "SELECT " + Users.NameSql + " AS Name FROM Recipients r JOIN Messages m ON m.MessageId = r.MessageId JOIN Users u ON u.UserId = m.SenderId WHERE r.MessageId = @p1 AND r.RecipientId = @p0 " +
                    "UNION ALL SELECT IFNULL(" + Users.NameSql + ", r.EMail) FROM Messages m JOIN Recipients r ON r.MessageId = m.MessageId LEFT JOIN Users u ON u.UserId = r.RecipientId WHERE m.MessageId = @p1 AND m.SenderId = @p0",
                    userId, Convert.ToInt64(messageId)).Tables[0];
                return t.Rows.Count == 0 ? "" : t.Rows[0]["Name"].ToString();
            }
        }
        catch
        {
            return "";
        }
    }

    /// <summary>
    /// Deletes the listed messages for a member: mode 0 from what the member received, 1 from what the member sent.
    /// </summary>
    public static bool DeleteMessages(long userId, string messageIds, int mode)
    {
        return Users.ForEachId(messageIds, mode == 1
            ? "UPDATE Messages SET SenderDeleted = 1 WHERE SenderId = @p0 AND MessageId = @p1"
            : "UPDATE Recipients SET IsDeleted = 1 WHERE RecipientId = @p0 AND MessageId = @p1", userId);
    }

    /// <summary>
    /// Moves the listed received messages to Junk (mode 1) or back to the Inbox (mode 0).
    /// </summary>
    public static bool MoveMessagesToJunk(long userId, string messageIds, int mode)
    {
        return Users.ForEachId(messageIds, "UPDATE Recipients SET IsJunk = @p2 WHERE RecipientId = @p0 AND MessageId = @p1", userId, mode);
    }
}
