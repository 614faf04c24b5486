/*
 * Serves the stored-email endpoints under panel-email-conf/emails: listing, viewing, deleting,
 * resending and sending mail. Each action hands its work to one of the injected transaction
 * objects and wraps the result in an HttpResponseMessage serialized with the base controller's
 * JSON formatter. The delete actions share one helper that turns a status object into 200 or 404.
 * Resending reads the stored record, sends it again and saves the outcome back. The
 * website-creation mail first builds its webmail and admin links from the mail server's address,
 * then sends a templated message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Emails;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using AutoMapper;
using System.Net.Http.Formatting;
using Newtonsoft.Json;
using BRARENEX.Workflow.Apis.Controllers;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Common;
using BRARENEX.Common.Constants;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Emails are saved in the database whenever sent. This controller is used to viem these emails.
    /// </summary>
    [RoutePrefix("panel-email-conf/emails")]
    [ValidateRights]
    public class EmailsController : BaseController
    {
        /// <summary>
        /// Reads, deletes and saves stored emails and sends general notifications for the actions
        /// below.
        /// </summary>
        private readonly IEmailsTransaction _emailTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Does the actual sending for resends and for the templated website-creation mail.
        /// </summary>
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _usersTransaction;
        private readonly INatIpAddressTransaction _natIpAddressTransaction;
        /// <summary>
        /// Used with the NAT lookup to work out the address for the webmail and admin links.
        /// </summary>
        private readonly IServersTransaction _serversTransaction;

        public EmailsController(
            IEmailsTransaction addonsTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IEmailHelperTransaction emailHelperTransaction,
            IUserTransaction usersTransaction,
            INatIpAddressTransaction natIpAddressTransaction,
            IServersTransaction serversTransaction)
        {
            // The IEmailsTransaction argument arrives under the parameter name addonsTransaction
            // and backs every list, detail, delete and save call here.
            this._emailTransaction = addonsTransaction;
            this._userPermTransaction = userPermTransaction;
            this._emailHelperTransaction = emailHelperTransaction;
            this._usersTransaction = usersTransaction;
            this._natIpAddressTransaction = natIpAddressTransaction;
            this._serversTransaction = serversTransaction;
        }

        /// <summary>
        /// View all emails
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllEmails([FromUri]EmailsSearchDto searchDto)
        {
            // The search filters are bound from the query string. The ValidateModel filter runs
            // before this line.
            var emails = _emailTransaction.GetAllEmails(searchDto);
            // ObjectContent is given the runtime type of the result, so the formatter writes the
            // object's actual type rather than a declared base type.
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new ObjectContent(emails.GetType(), emails, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// Delete email with provided emailId
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [Route("{emailId:int:min(0)}")]
        [Audit("Emails", "DeleteEmail", "emailId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteEmail(int emailId = 0) { return Deleted(_emailTransaction.DeleteEmail(emailId, ApiUserId)); }

        /// <summary>
        /// Delete all emails
        /// </summary>
        /// <returns></returns>
        [Route("delete-all")]
        [Audit("Emails", "DeleteAllEmails", "", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteAllEmails() { return Deleted(_emailTransaction.DeleteEmail(0, ApiUserId)); }

        /// <summary>
        /// Delete emails send to specific user
        /// </summary>
        /// <param name="toaddress"></param>
        /// <returns></returns>
        [Route("sent-to/{toaddress}")]
        [Audit("Emails", "DeleteSentToEmail", "toaddress", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteSentToEmail(string toaddress) { return Deleted(_emailTransaction.DeleteSentToEmail(toaddress, ApiUserId)); }

        /// <summary>
        /// Delete emails by email type
        /// </summary>
        /// <param name="emailtype"></param>
        /// <returns></returns>
        [Route("email-type/{emailtype}")]
        [Audit("Emails", "DeleteEmailType", "emailtype", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteEmailType(string emailtype) { return Deleted(_emailTransaction.DeleteEmailType(emailtype, ApiUserId)); }

        /// <summary>
        /// Delete emails sent before a date and time
        /// </summary>
        /// <param name="sentbefore"></param>
        /// <returns></returns>
        [Route("sent-before/{sentbefore}")]
        [Audit("Emails", "DeleteSentBefore", "sentbefore", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteSentBefore(DateTime sentbefore) { return Deleted(_emailTransaction.DeleteSentBefore(sentbefore, ApiUserId)); }

        /// <summary>200 with the status when a mail was deleted, else 404.</summary>
        private HttpResponseMessage Deleted(Models.Shared.StatusDto status)
        {
            // Any status with Success false becomes a 404, whatever the reason for failure. The
            // status object is still returned as the body in both cases, so the caller gets its
            // Message either way.
            return new HttpResponseMessage(status.Success ? HttpStatusCode.OK : HttpStatusCode.NotFound) { Content = new ObjectContent(status.GetType(), status, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// View email details
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [Route("{emailId:int:min(1)}", Name = "GetEmailDetails")]
        [HttpGet]
        public HttpResponseMessage GetEmailDetails(int emailId)
        {
            // The route constraint min(1) keeps this action from matching id 0, which the delete
            // route accepts.
            var email = _emailTransaction.GetEmailDetails(emailId);
            if (email == null)
            {
                // A missing record gives a bare 404 with no body.
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new ObjectContent(email.GetType(), email, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// Resend an email by id
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("{emailId:int:min(1)}/resend", Name = "ResendEmail")]
        public HttpResponseMessage ResendEmail(int emailId)
        {
            // A resend works only from a record that is already stored. An unknown id stops here
            // with 404, and nothing is sent.
            var email = _emailTransaction.GetEmailDetails(emailId);
            if (email == null)
            {
                return new HttpResponseMessage(HttpStatusCode.NotFound);
            }
            // The stored subject, body and recipient are passed to SendTwoFaOtpEmail. Its boolean
            // result overwrites IsSent, so a record that had been sent before is marked unsent if
            // this attempt fails.
            email.IsSent = _emailHelperTransaction.SendTwoFaOtpEmail(email.Subject, email.Body, email.ToAddress);
            // The record is saved whether or not the send succeeded. The variable then holds the
            // record returned by the save, and the response reports that record.
            email = _emailTransaction.AddUpdateEmail(email);
            // A failed send gives 500, but the body still carries the saved record with IsSent
            // false.
            return new HttpResponseMessage(email.IsSent ? HttpStatusCode.OK : HttpStatusCode.InternalServerError) { Content = new ObjectContent(email.GetType(), email, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// Fire emails related to creation of new websites
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("website", Name = "SendMailForWebsiteCreation")]
        public HttpResponseMessage SendMailForWebsiteCreation(MailForWebsiteCreationDto input)
        {
            // These hold only the path segments. GetWebMailUrl receives them by ref and replaces
            // each one with a full URL.
            string webMailUrl = "mail", webAdminUrl = "admin";
            GetWebMailUrl(input.MailServerId, input.WebsiteName, ref webMailUrl, ref webAdminUrl);
            var mailData = new Transactions.Helper.Emails.WebsiteCreationMail
            {
                WebsiteName = input.WebsiteName, IpAddress = input.IpAddress, FtpUserName = input.FtpUserName, FtpUserPassword = input.FtpUserPassword,
                MailDomainName = input.MailDomainName, WebMailUrl = webMailUrl, WebAdminUrl = webAdminUrl
            };
            // The "WebsiteCreation" key, the website owner's id, the filled mail data and the
            // owner id are passed to the helper, which reports success as a bool.
            var sent = _emailHelperTransaction.SendEmail("WebsiteCreation", input.WebsiteOwnerId, mailData, input.OwnerId);
            var status = new Models.Shared.StatusDto { Success = sent, Message = sent ? "Email sent." : "Unable to send the email." };
            // A failed send is reported as 400 with the "Unable to send the email." message, not
            // as a server error.
            return new HttpResponseMessage(sent ? HttpStatusCode.OK : HttpStatusCode.BadRequest) { Content = new ObjectContent(status.GetType(), status, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// Send an Email to Support Team
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [Route("invoice-email")]
        [HttpPost]
        public HttpResponseMessage SendEmail(InvoiceEmailDto dto)
        {
            // The caller's subject, body and recipient are passed straight through. The same
            // success-to-200 and failure-to-400 mapping applies as for the website mail.
            var sent = _emailTransaction.SendGeneralNotifications(dto.EmailSubject, dto.EmailBody, dto.ToEmailAddress);
            var status = new Models.Shared.StatusDto { Success = sent, Message = sent ? "Email sent." : "Unable to send the email." };
            return new HttpResponseMessage(sent ? HttpStatusCode.OK : HttpStatusCode.BadRequest) { Content = new ObjectContent(status.GetType(), status, this.GetJsonFormatter()) };
        }

        /// <summary>
        /// To get the complete webmail url
        /// </summary>
        /// <param name="mailServerId"></param>
        /// <param name="websiteName"></param>
        /// <param name="webMailUrl"></param>
        /// <param name="webAdminUrl"></param>
        public void GetWebMailUrl(int mailServerId, string websiteName, ref string webMailUrl, ref string webAdminUrl)
        {
            // The given paths, on the mail server's public address (its NAT address where it has one), else on the website.
            var server = _serversTransaction.GetServerById(mailServerId);
            // Because ?? binds tighter than ?:, the whole NAT lookup with its fallback forms the
            // non-null branch. server.Ip is therefore read only when a server was found, and a
            // null NAT result falls back to it.
            var address = server == null ? websiteName : _natIpAddressTransaction.GetNatExternalIp(mailServerId, server.Ip) ?? server.Ip;
            webMailUrl = "http://" + address + "/" + webMailUrl;
            webAdminUrl = "http://" + address + "/" + webAdminUrl;
        }
    }
}
