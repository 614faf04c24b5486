/*
 * Wraps the API's panel-email-conf routes for the sent-email log: searching it, reading and
 * resending one email, and deleting emails by id, recipient, type, age or all at once. It also
 * sends the website-creation and invoice emails. Each method builds the ASCII bytes of a fixed
 * string and the JSON accept value, passes them with a verb-prefixed route to GetContent or Delete
 * from ServiceClientBase, and returns the answer as is.
 */
using System;
using System.Text;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Email;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class EmailsServiceClient : ServiceClientBase
    {
        #region GetAllEmails
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailsModel GetAllEmails(EmailSearchModel model)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The search model is the second argument, so whatever narrows the list comes from the
            // model, not the route.
            return GetContent<EmailSearchModel, EmailsModel>("GET panel-email-conf/emails", model, accept, byteArray);
        }
        #endregion

        #region Emails
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteEmail(int emailId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Deletes one logged email; the id is appended as text, so 42 gives
            // "panel-email-conf/emails/42".
            return Delete("DELETE panel-email-conf/emails/" + emailId.ToString(), accept, byteArray);
        }
        #endregion
        #region Emails

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteSentToEmail(string toaddress)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // The recipient goes into the path unencoded, and a null toaddress throws
            // NullReferenceException at ToString before any request is made.
            return Delete("DELETE panel-email-conf/emails/sent-to/" + toaddress.ToString(), accept, byteArray);
        }
        #endregion
        #region Emails

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteEmailType(string emailtype)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Same shape as the recipient delete, with the email type as the last path segment; a
            // null value throws here too.
            return Delete("DELETE panel-email-conf/emails/email-type/" + emailtype.ToString(), accept, byteArray);
        }
        #endregion
        #region Emails
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteAllEmails()
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // No argument narrows this call: the route carries no id, recipient, type or date.
            return Delete("DELETE panel-email-conf/emails/delete-all", accept, byteArray);
        }
        #endregion
        #region Emails
        /// <summary>
        /// The day goes in the path as yyyy-MM-dd, which the route's DateTime reads whatever the
        /// culture.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel DeleteSentBefore(DateTime sentbefore)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Only the date part reaches the path, so any two times on the same day produce the
            // same route.
            return Delete("DELETE panel-email-conf/emails/sent-before/" + sentbefore.ToString("yyyy-MM-dd"), accept, byteArray);
        }
        #endregion
        #region GetEmailDetail
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmailModel GetEmailDetail(int emailId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Reads one logged email by the same id path that DeleteEmail uses, with GET instead
            // of DELETE.
            return GetContent<EmailModel>("GET panel-email-conf/emails/" + emailId, accept, byteArray);
        }
        #endregion
        #region Resend Email

        /// <summary>
        /// Resending is requested through GetContent with the id in the path and no body (PUT).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel ResendEmail(int emailId)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            return GetContent<StatusModel>("PUT panel-email-conf/emails/" + emailId + "/resend", accept, byteArray);
        }
        #endregion
        #region MailForWebsiteCreation
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SendMailForWebsiteCreation(MailForWebsiteCreationModel input)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Unlike ResendEmail, this PUT carries a body: the model goes as the second argument
            // of the two-type GetContent.
            return GetContent<MailForWebsiteCreationModel, StatusModel>("PUT panel-email-conf/emails/website", input, accept, byteArray);
        }
        #endregion

        #region SendInvoiceEmail
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StatusModel SendInvoiceEmail(InvoiceEmailModel model)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes("API_USERNAME:API_PASSWORD");
            var accept = "application/json";
            // Posts the invoice email model through GetContent, not Add, and returns the API's
            // StatusModel.
            return GetContent<InvoiceEmailModel, StatusModel>("POST panel-email-conf/emails/invoice-email", model, accept, byteArray);
        }
        #endregion
    }
}
