/*
 * Composes and sends a recorded video message. On first load, the query string picks the recipient
 * mode: forward carries an encrypted file name, id carries an encrypted "email,name" recipient,
 * and otherwise the user types a list. The temp file name and the mode are kept in ViewState for
 * postbacks. Sending checks text and recipients, copies the video into the user's Messages folder
 * under a new GUID name, makes a thumbnail when needed, stores the message with
 * Messages.InsertMessage and notifies the recipient by e-mail.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;

public partial class SendMessage : System.Web.UI.UserControl
{
    /// <summary>
    /// m_tmpFile holds a fresh GUID for a new recording or the encrypted forward value.
    /// m_isReplyOrForward is 0 for a new message, 2 for an id-addressed recipient and 3 for a
    /// forward.
    /// </summary>
    string m_tmpFile = "";
    int m_isReplyOrForward = 0;
    public string TmpFile
    {
        get { return m_tmpFile; }
    }
    public int IsReplyOrForward
    {
        get { return m_isReplyOrForward; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            m_tmpFile = Guid.NewGuid().ToString();
            bool bIfUnknownEmail = true;
            m_isReplyOrForward = 0;
            if (Request.QueryString["forward"] != null)
            {
                m_tmpFile = Request.QueryString["forward"].ToString();
                m_isReplyOrForward = 3;
            }
            else if (Request.QueryString["id"] != null)
            {
                string sCode = "";
                try
                {
                    Crypto crypt = new Crypto();
                    sCode = crypt.DecryptByTripleDES(Request.QueryString["id"].ToString());
                }
                catch
                {
                    Response.Redirect("PageNotFound.aspx");
                    return;
                }
                long UserID = 0;
                // The decrypted text is split at the first comma into e-mail and display name. An
                // index of 0 or -1 (comma first or absent) leaves the recipient unknown, so the
                // typed-address field is shown.
                int index = sCode.IndexOf(",");
                if (index > 0)
                {
                    string email = sCode.Substring(0, index);
                    string name = sCode.Substring(index + 1);
                    if (Request.QueryString["mid"] != null)
                    {
                        string FileName = Request.QueryString["mid"].ToString();
                        // With a message id, a non-empty name from Messages.GetMessage replaces
                        // the name from the decrypted text.
                        string name2 = Messages.GetMessage(Convert.ToInt64(Session["UserID"]), FileName);
                        if ("" != name2)
                        {
                            name = name2;
                        }
                    }
                    txtTo.Visible = false;
                    toDesc.Visible = false;
                    divDisplayName.Visible = true;
                    lblRecipient.Text = "Recipient name:";
                    divDisplayName.InnerHtml = name;
                    txtTo.Text = email;
                    bIfUnknownEmail = false;
                }
                // The current compose URL, with its id, sel, mid and tab parameters, is stored
                // under both ViewProfileBackAddr and EditContactBackAddr.
                string sCurAddr = "Compose.aspx?id=" + Request.QueryString["id"].ToString();
                if (Request.QueryString["sel"] != null)
                {
                    sCurAddr = sCurAddr + "&sel=" + Request.QueryString["sel"].ToString();
                }
                if (Request.QueryString["mid"] != null)
                {
                    sCurAddr = sCurAddr + "&mid=" + Request.QueryString["mid"].ToString();
                }
                if (Request.QueryString["tab"] != null)
                {
                    sCurAddr = sCurAddr + "&tab=" + Request.QueryString["tab"].ToString();
                }
                Session["ViewProfileBackAddr"] = Session["EditContactBackAddr"] = sCurAddr;
                Session.Remove("ContactOrGroupID");
                m_isReplyOrForward = 2;
            }
            if (bIfUnknownEmail == true)
            {
                txtTo.Visible = true;
                toDesc.Visible = true;
                divDisplayName.Visible = false;
                lblRecipient.Text = "<font color=\"red\">*</font>Recipient e-mail addresses:";
                if (Session["SendTo"] != null)
                {
                    txtTo.Text = Session["SendTo"].ToString();
                }
            }
            // ViewState carries both values across postbacks. The else branch restores them in
            // Page_Load, which runs before any click handler uses them.
            ViewState["tmpFile"] = m_tmpFile;
            ViewState["isReplyOrForward"] = m_isReplyOrForward;     
        }
        else
        {
            m_tmpFile = ViewState["tmpFile"].ToString();
            m_isReplyOrForward = Convert.ToInt32(ViewState["isReplyOrForward"]);
        }
        btnSend.UseSubmitBehavior = false;
    }

    protected void btnSend_Click(object sender, EventArgs e)
    {
        // The trimmed text is capped at 10000 characters. For example, 10250 characters gives left
        // = -250 and the text is cut to 10000, while 9800 characters reports 200 left.
        string msg = txtDescription.Text.Trim();
        int left = 10000 - msg.Length;
        if (left < 0)
        {
            msg = msg.Substring(0, 10000);
            divCountDown.InnerHtml = "You have not entered too many characters and the excess will be cut off.";
        }
        else
        {
            divCountDown.InnerHtml = "You have " + left.ToString() + " characters left.";
        }
        // Length is handled before validation, so the countdown updates even when the page is
        // invalid.
        if (Page.IsValid == false)
        {
            lblSuccessMessage.Text = "";
            lblErrorMessage.Text = "";
            return;
        }
        long RecipientId;
        int iSendToEmailOnly;
        string sRecipient="";
        // With an id in the query string, the recipient is the e-mail from its decrypted text and
        // iSendToEmailOnly is 1. Otherwise the typed list is validated and the flag is 0.
        if (Request.QueryString["id"] != null)
        {
            Crypto crypt = new Crypto();
            string sCode = "";
            try
            {
                sCode = crypt.DecryptByTripleDES(Request.QueryString["id"].ToString());
            }
            catch
            {
                Response.Redirect("PageNotFound.aspx");
                return;
            }
            int index = sCode.IndexOf(",");
            if (index > 0)
            {
                sRecipient = sCode.Substring(0, index);
                // A part with no '@' is treated as still encrypted and decrypted once more; if it
                // still lacks '@', sending stops with an error.
                if (sRecipient.IndexOf("@") == -1)
                {
                    sRecipient = crypt.DecryptByTripleDES(sRecipient);
                    if (sRecipient.IndexOf("@") == -1)
                    {
                        lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                        lblSuccessMessage.Text = "";
                        return;
                    }
                }
            }
            iSendToEmailOnly = 1;
        }
        else
        {
            sRecipient = validateTo(txtTo.Text.Trim());
            if (sRecipient == "")
            {
                lblSuccessMessage.Text = "";
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Please enter a valid e-mail address.";
                return;
            }
            iSendToEmailOnly = 0;
        }
        string tmpFile = "";
        string FinalVideoFile = "";
        string FileName = "";
        // The count comes from a fileCount hidden input on the parent page. A forward needs no
        // count, and any other mode without a value asks the user to record first.
        HtmlInputHidden inputFileCount = (HtmlInputHidden)(Parent.FindControl("fileCount"));
        if ((m_isReplyOrForward == 3) || (inputFileCount != null && inputFileCount.Value != ""))
        {
            
                try
                {
                        if (m_isReplyOrForward == 3)
                        {
                            try
                            {
                                Crypto crypt = new Crypto();
                                // The forward value decrypts to an existing file base name, whose
                                // video and thumbnail are copied unchanged.
                                tmpFile = crypt.DecryptByTripleDES(m_tmpFile);
                                
                            }
                            catch
                            {
                                lblSuccessMessage.Text = "";
                                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                                return;
                            }
                            FinalVideoFile = tmpFile;
                            FileName = Guid.NewGuid().ToString();
                            // Both paths must resolve inside the video directory and the .flv must
                            // exist. Otherwise nothing is copied, but the message is still
                            // inserted with the new FileName.
                            if (IsInVideoDir(Constants.videoDir + "\\" + FinalVideoFile + ".flv") && IsInVideoDir(Constants.videoDir + "\\" + tmpFile + "1.jpg") && System.IO.File.Exists(Constants.videoDir + "\\" + FinalVideoFile + ".flv") == true)
                            {
                                //target directory
                                string targetDir = Constants.videoDir + "\\" + Session["UserID"].ToString() + "\\Messages\\";
                                if (!System.IO.Directory.Exists(targetDir))
                                {
                                    System.IO.Directory.CreateDirectory(targetDir);
                                }
                                // File.Copy without overwrite throws if the target exists; the new
                                // GUID name avoids that, and any exception lands in the outer
                                // catch.
                                System.IO.File.Copy(Constants.videoDir + "\\" + tmpFile + ".flv", targetDir + FileName + ".flv");
                                System.IO.File.Copy(Constants.videoDir + "\\" + tmpFile + "1.jpg", targetDir + FileName + "1.jpg");
                            }
                        }
                        else
                        {
                            // A new recording's source is the temp name plus the count with a 'v'
                            // prefix; for example, temp name abc and count 2 read vabc2.flv.
                            tmpFile = m_tmpFile + inputFileCount.Value;
                            FinalVideoFile = tmpFile;
                            FileName = Guid.NewGuid().ToString();
                            if (IsInVideoDir(Constants.videoDir + "\\v" + FinalVideoFile + ".flv") && System.IO.File.Exists(Constants.videoDir + "\\v" + FinalVideoFile + ".flv") == true)
                            {
                                //target directory
                                string targetDir = Constants.videoDir + "\\" + Session["UserID"].ToString() + "\\Messages\\";
                                if (!System.IO.Directory.Exists(targetDir))
                                {
                                    System.IO.Directory.CreateDirectory(targetDir);
                                }
                                System.IO.File.Copy(Constants.videoDir + "\\v" + tmpFile + ".flv", targetDir + FileName + ".flv");
                                string cmdFile = Constants.ffmpegExecFile;
                                // ffmpeg takes one frame at 122x92 with audio dropped. The %d
                                // pattern numbers output from 1, so the thumbnail lands as
                                // FileName1.jpg, like the copied one in the forward branch.
                                string cmdArgs = " -i \""+ targetDir + FileName + ".flv\" -s 122x92 -an -ss 00:00:00 -an -r 1 -vframes 1 -y \"" + targetDir + FileName + "%d.jpg\"";
                                // Process.Start does not wait, so the thumbnail may appear after
                                // the message is inserted.
                                Process.Start(cmdFile, cmdArgs);
                            }
                        }
                }
                catch
                {
                    lblSuccessMessage.Text = "";
                    lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
                    return;
                }
        }
        else
        {
            lblSuccessMessage.Text = "";
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Please record your message.";
            return;
       }
        string sAppend_MId="0";
        string sAppend_Tab="0";
        // Modes 2 and 3 pass the original message id and tab to InsertMessage; other cases send
        // "0" for both.
        if (m_isReplyOrForward > 1 && Request.QueryString["mid"] != null && Request.QueryString["tab"] != null)
        {
            sAppend_MId = Request.QueryString["mid"].ToString();
            sAppend_Tab = Request.QueryString["tab"].ToString();
        }

        // A positive return counts as stored, and only then is the notification e-mail sent.
        if (Messages.InsertMessage(Convert.ToInt64(Session["UserID"]), 1, FileName, msg, sRecipient, iSendToEmailOnly, m_isReplyOrForward, sAppend_MId, sAppend_Tab) > 0)
        {
            Emails.SendEmail_ReceiveNewVideoMessage(sRecipient, Session["DisplayName"].ToString());
            sRecipient = sRecipient.Replace(",", "<br>");
            if (iSendToEmailOnly == 0)
            {
                lblSuccessMessage.Text = "<img src='images/info.gif' border=0 align=absmiddle />This video message has been successfully sent to:<br>" + sRecipient + "<br>";
            }
            else
            {
                lblSuccessMessage.Text = "<img src='images/info.gif' border=0 align=absmiddle />This video message has been successfully sent.";
            }
            lblErrorMessage.Text = "";
        }
        else
        {
            lblSuccessMessage.Text = "";
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />There has been an error processing your request. Please try again.";
        }
    }

    private static bool IsInVideoDir(string path)
    {
        // Both paths are made absolute so '..' segments are resolved before the prefix test. The
        // trailing separator on the base keeps a sibling folder whose name merely begins the same
        // from matching, and the comparison ignores case.
        string baseDir = System.IO.Path.GetFullPath(Constants.videoDir + "\\");
        string fullPath = System.IO.Path.GetFullPath(path);
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }

    string validateTo(string to)
    {
        // Semicolons and commas both separate entries. Blank entries are skipped and valid
        // addresses are rejoined with single commas, so three entries with one blank yield two
        // addresses and one comma.
        string sEmails = to.Replace(';', ',');
        string[] emails = sEmails.Split(',');
        string sCurEmails = "";
        for (int i = 0; i < emails.Length; i++)
        {
            string email = emails[i].Trim();
            if (email == "")
            {
                continue;
            }
            string name = email;
            // For an entry with '<', the address is the text after the last '<' up to the last '>'
            // after it; an empty address is skipped.
            int idx = name.LastIndexOf("<");
            if (idx >= 0)
            {
                name = name.Substring(idx + 1);
                int idx2 = name.LastIndexOf(">");
                if (idx >= 0 && idx2 >= 0)
                {
                    email = name.Substring(0, idx2);
                    email = email.Trim();
                    if (email == "")
                    {
                        continue;
                    }
                }
                else if (idx >= 0 || idx2 >= 0)
                {
                    // A '<' with no closing '>' is skipped if the remaining text holds a quote,
                    // and otherwise rejects the whole list with an empty result.
                    int idx3 = name.IndexOf("\"");
                    if (idx3 >= 0)
                    {
                        continue;
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            // An entry whose checked text holds a quote is dropped without validation. Any other
            // entry failing the e-mail pattern makes the whole list invalid and returns empty.
            int idx4 = name.IndexOf("\"");
            if (idx4 < 0)
            {
                if (Regex.IsMatch(email, @"^(\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*\b([,;]\s?)?)*$") == false)
                {
                    return "";
                }
                if (sCurEmails != "")
                {
                    sCurEmails += ',';
                }
                sCurEmails += email;
            }
        }
        return sCurEmails;
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Without a stored ComposeBackAddr the click does nothing; otherwise sel is passed on
        // through Session["BackSel"] before the redirect.
        if (Session["ComposeBackAddr"] != null)
        {
            if (Request.QueryString["sel"] != null)
            {
                Session["BackSel"] = Request.QueryString["sel"].ToString();
            }
            Response.Redirect(Session["ComposeBackAddr"].ToString());
        }
    }
}
