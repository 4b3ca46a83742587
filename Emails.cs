using System;
using System.Configuration;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web.Hosting;

/// <summary>
/// The site's notification mails, sent through system.net/mailSettings of Web.config.
/// </summary>
public class Emails
{
    public static void SendEmail_ReceiveNewVideoMessage(string recipients, string senderName)
    {
        foreach (string to in recipients.Split(','))
        {
            if (to.Trim() != "")
            {
                Send(to.Trim(), senderName + " has sent you a video message",
                    senderName + " has sent you a video message.\r\n\r\nSign in to watch it: " + ConfigurationManager.AppSettings["siteAddress"] + "\r\n");
            }
        }
    }

    public static void SendEmail_ResetPassword(string email, string name, string newPassword)
    {
        Send(email, "Your new password",
            "Dear " + name + ",\r\n\r\nYour password has been reset. Your new password is: " + newPassword + "\r\n\r\nSign in at " + ConfigurationManager.AppSettings["siteAddress"] + "\r\n");
    }

    static void Send(string to, string subject, string body)
    {
        using (MailMessage mail = new MailMessage(ConfigurationManager.AppSettings["mailFrom"], to, subject, body))
        {
            SmtpClient client = new SmtpClient();
            // Mono's SmtpClient leaves out the delivery method of mailSettings, so it is taken here;
            // a pickup folder given relative to the site is mapped into it.
            SmtpSection smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            client.DeliveryMethod = smtp.DeliveryMethod;
            if (smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                string dir = smtp.SpecifiedPickupDirectory.PickupDirectoryLocation;
                client.PickupDirectoryLocation = Path.IsPathRooted(dir) ? dir : HostingEnvironment.MapPath("~/" + dir);
            }
            client.Send(mail);
        }
    }
}
