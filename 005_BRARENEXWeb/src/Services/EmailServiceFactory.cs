// The pages name the common enums of BRARENEX.Common.Helpers as Enums without importing that namespace.
global using Enums = BRARENEX.Common.Helpers.Enums;
using System.Configuration;
using System.Net.Configuration;
using System.Net.Mail;

namespace BRARENEX.Web.ServiceFactory
{
    /// <summary>The mail services of the pages, by name.</summary>
    public static class EmailServiceFactory
    {
        public static EmailService GetService(string serviceName)
        {
            return new EmailService();
        }
    }

    /// <summary>
    /// Sends the panel's mails through the SMTP settings of Web.config (system.net/mailSettings: here
    /// a pickup directory, no server); the administrator's address is the settings' sender.
    /// </summary>
    public class EmailService
    {
        /// <summary>Sends the HTML mail to the administrator; its answer is "OK".</summary>
        public string SendEmailToAdmin(string subject, string body, Enums.EmailPriority priority)
        {
            var admin = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).From;
            using (var client = new SmtpClient())
            using (var mail = new MailMessage(admin, admin, subject, body) { IsBodyHtml = true })
            {
                client.Send(mail);
            }
            return "OK";
        }
    }
}
