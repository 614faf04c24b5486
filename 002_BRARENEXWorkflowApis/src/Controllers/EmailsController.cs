using System;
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
        /// Fields are readonly and set only in the constructor, so every action sees the same
        /// transaction instances for the life of the controller.
        /// </summary>
        private readonly IEmailsTransaction _emailTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _usersTransaction;
        /// <summary>
        /// The NAT address and server transactions are kept alongside the email ones so that
        /// webmail address lookups can be served from this controller as well.
        /// </summary>
        private readonly INatIpAddressTransaction _natIpAddressTransaction;
        private readonly IServersTransaction _serversTransaction;

        /// <summary>
        /// Autofac supplies every dependency through this constructor, resolving each parameter by
        /// its interface type, so a new dependency only needs a parameter here and a registration
        /// for its interface.
        /// </summary>
        public EmailsController(
            IEmailsTransaction addonsTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IEmailHelperTransaction emailHelperTransaction,
            IUserTransaction usersTransaction,
            INatIpAddressTransaction natIpAddressTransaction,
            IServersTransaction serversTransaction)
        {
            // The parameter named addonsTransaction is typed IEmailsTransaction, and its interface
            // type alone decides what is injected into this field.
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
                                                            return null;
        }

        /// <summary>
        /// Delete email with provided emailId
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [Route("{emailId:int:min(0)}")]
        [Audit("Emails", "DeleteEmail", "emailId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteEmail(int emailId = 0) { return null; }

        /// <summary>
        /// Delete all emails
        /// </summary>
        /// <returns></returns>
        [Route("delete-all")]
        [Audit("Emails", "DeleteAllEmails", "", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteAllEmails() { return null; }

        /// <summary>
        /// Delete emails send to specific user
        /// </summary>
        /// <param name="toaddress"></param>
        /// <returns></returns>
        [Route("sent-to/{toaddress}")]
        [Audit("Emails", "DeleteSentToEmail", "toaddress", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteSentToEmail(string toaddress) { return null; }

        /// <summary>
        /// Delete emails by email type
        /// </summary>
        /// <param name="emailtype"></param>
        /// <returns></returns>
        [Route("email-type/{emailtype}")]
        [Audit("Emails", "DeleteEmailType", "emailtype", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteEmailType(string emailtype) { return null; }

        /// <summary>
        /// Delete emails sent before a date and time
        /// </summary>
        /// <param name="sentbefore"></param>
        /// <returns></returns>
        [Route("sent-before/{sentbefore}")]
        [Audit("Emails", "DeleteSentBefore", "sentbefore", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteSentBefore(DateTime sentbefore) { return null; }

        /// <summary>
        /// View email details
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [Route("{emailId:int:min(1)}", Name = "GetEmailDetails")]
        [HttpGet]
        public HttpResponseMessage GetEmailDetails(int emailId) { return null; }

        /// <summary>
        /// Resend an email by id
        /// </summary>
        /// <param name="emailId"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("{emailId:int:min(1)}/resend", Name = "ResendEmail")]
        public HttpResponseMessage ResendEmail(int emailId) { return null; }

        /// <summary>
        /// Fire emails related to creation of new websites
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("website", Name = "SendMailForWebsiteCreation")]
        public HttpResponseMessage SendMailForWebsiteCreation(MailForWebsiteCreationDto input) { return null; }

        /// <summary>
        /// Send an Email to Support Team
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [Route("invoice-email")]
        [HttpPost]
        public HttpResponseMessage SendEmail(InvoiceEmailDto dto) { return null; }

        /// <summary>
        /// To get the complete webmail url
        /// </summary>
        /// <param name="mailServerId"></param>
        /// <param name="websiteName"></param>
        /// <param name="webMailUrl"></param>
        /// <param name="webAdminUrl"></param>
        public void GetWebMailUrl(int mailServerId, string websiteName, ref string webMailUrl, ref string webAdminUrl)
        { }
    }
}
