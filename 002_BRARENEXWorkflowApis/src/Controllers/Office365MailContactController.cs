using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.DAL;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// This is the controller class for all Office 365 mail contacts related functionalities
    /// </summary>
    [RoutePrefix("office365/mail-contacts")]
    [ValidateRights]
    public class Office365MailContactController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermissionTransaction;
        private readonly IOffice365MailContactTransaction _exchangeMailContactTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;

        /// <summary>
        /// Instantiates office 365 mail contact controller
        /// </summary>
        /// <param name="exchangeMailContactTransaction">Office365 Mail contact transaction</param>
        /// <param name="userPermTransaction">User permissions transaction</param>
        /// <param name="orgTransaction">Organization Transaction</param>
        public Office365MailContactController(
            IOffice365MailContactTransaction exchangeMailContactTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IOrganizationTransaction orgTransaction
        )
        {
            _exchangeMailContactTransaction = exchangeMailContactTransaction;
            _userPermissionTransaction = userPermTransaction;
            _organizationTransaction = orgTransaction;
        }

        #region Contact Management

        /// <summary>
        /// This method helps us to add new external contact in Office 365
        /// </summary>
        /// <param name="input">Office 365 create contact dto</param>
        /// <returns>HTTP response message</returns>
        /// <response code="201">OK. Returns new exchange contact's details</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Audit("Office365MailContact", "AddExchangeMailContact",
            auditLogParameterVarName: "", auditLogParameterObjVarName: "input.DisplayName")]
        [HttpPost]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddExchangeMailContact(O365MailContactDto input)
        {
            // The audit entry is keyed on input.DisplayName, with the id parameter name left
            // empty, because the contact has no id until it is created.
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_exchangeMailContactTransaction.AddO365MailContact(input));
        }

        /// <summary>
        /// This method gets all the exchange mail contacts based on supplied search parameters
        /// </summary>
        /// <param name="searchDto">Search Dto model</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpGet]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage GetAllExchangeMailContacts([FromUri] O365MailContactSearchDto searchDto)
        {
            // [FromUri] builds the search DTO from query string values. ValidateModel then checks
            // the rules on that bound object before the action runs.
            return CreateResponseMessage(_exchangeMailContactTransaction.GetAllO365MailContacts(searchDto ?? new O365MailContactSearchDto()));
        }

        /// <summary>
        /// This method gets all details about a exchange mail contact
        /// </summary>
        /// <param name="mailContactId">Mail Contact Id</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="204">You have provided an invalid request</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpGet]
        [Route("{mailContactId:int:min(1)}", Name = "GetOffice365MailContactDetails")]
        public HttpResponseMessage GetOffice365MailContactDetails(int mailContactId)
        {
            // The int:min(1) constraint means a zero or negative id never matches this route, so
            // this action is not reached for such ids. There is no ValidateModel here because the
            // id is the only input and the route already checks it.
            return CreateResponseMessage(_exchangeMailContactTransaction.GetO365MailContactDetails(mailContactId));
        }
        #endregion

        #region Accepted senders

        /// <summary>
        /// Gets all accepted senders for a mail contact
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetMailContactAcceptedSenders(int mailContactId)
        {
            // The accepted senders GET, PUT and DELETE actions share one route template, so only
            // the HTTP verb decides which action handles a request.
            return CreateResponseMessage(_exchangeMailContactTransaction.GetMailContactAcceptedSenders(mailContactId));
        }     
        
        /// <summary>
        /// This method helps to update contact's accepted sender list
        /// </summary>
        /// <response code="200">OK</response>
        /// <response code="400">Some or all of the recipients are invalid</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpPut]
        [Audit("Office365MailContact", "AddMailContactAcceptedSenders",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        public HttpResponseMessage AddMailContactAcceptedSenders(int mailContactId, ExchangeRecipientListDto contactDet)
        {
            // contactDet has no [FromBody], yet as a complex type Web API reads it from the
            // request body by default. The audit entry records mailContactId rather than the
            // sender list.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.AddContactAcceptedSenders(contactDet));
        }

        /// <summary>
        /// Removes accepted senders from access control list
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <param name="contactDet">Contact's details</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">Some or all of the senders are invalid</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365MailContact", "RemoveMailContactAcceptedSenders",
           auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        public HttpResponseMessage RemoveMailContactAcceptedSenders(int mailContactId, [FromBody] ExchangeRecipientListDto contactDet)
        {
            // A DELETE carrying a JSON body depends on the client and any proxy forwarding that
            // body. [FromBody] makes the source explicit, but it cannot recover a body that was
            // stripped on the way.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.RemoveContactAcceptedSenders(contactDet));
        }
        #endregion

        #region Rejected senders

        /// <summary>
        /// Gets all rejected senders for a mail contact
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">Mail contact is not available</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Audit("Office365MailContact", "GetMailContactRejectedSenders",
           auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [HttpGet]
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        [ValidateModel]
        public HttpResponseMessage GetMailContactRejectedSenders(int mailContactId)
        {
            // This read is audited, unlike the accepted senders read and the other GET endpoints.
            // Removing the Audit attribute changes what appears in the audit trail for rejected
            // sender lookups.
            return CreateResponseMessage(_exchangeMailContactTransaction.GetMailContactRejectedSenders(mailContactId));
        }

        /// <summary>
        /// This method helps to update contact's rejected sender list
        /// </summary>
        /// <response code="200">OK</response>
        /// <response code="400">Some or all of the recipients are invalid</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpPut]
        [ValidateModel]
        [Audit("Office365MailContact", "AddMailContactRejectedSenders",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        public HttpResponseMessage AddMailContactRejectedSenders(int mailContactId, ExchangeRecipientListDto contactDet)
        {
            // This action mirrors the accepted senders PUT, with the same route shape, the same
            // DTO type and an audit keyed on mailContactId. Keep the two in step when either
            // changes.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.AddContactRejectedSenders(contactDet));
        }

        /// <summary>
        /// Removes rejected senders from access control list
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <param name="contactDet">Contact's details</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">Some or all of the senders are invalid</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpDelete]
        [Audit("Office365MailContact", "RemoveMailContactRejectedSenders",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        public HttpResponseMessage RemoveMailContactRejectedSenders(int mailContactId, [FromBody] ExchangeRecipientListDto contactDet)
        {
            // Like the accepted senders removal, this reads the sender list from the DELETE
            // request body.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.RemoveContactRejectedSenders(contactDet));
        }
        #endregion

        #region Email addresses

        /// <summary>
        /// This method gets list of contact's email addresses
        /// </summary>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetMailContactEmailAddresses(int mailContactId)
        {
            return CreateResponseMessage(_exchangeMailContactTransaction.GetContactEmailAddresses(mailContactId));
        }

        /// <summary>
        /// This method adds email address for a given contact
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <param name="contactDet">Contact's details</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">One or all of the email addresses are invalid</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpPost]
        [Audit("Office365MailContact", "AddMailContactEmailAddress",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        public HttpResponseMessage AddMailContactEmailAddress(int mailContactId, AddRecipientEmailAddressDto contactDet)
        {
            // This is a POST, while the primary and external address changes are PUTs on
            // sub-routes. Adding an address therefore stays separate from changing an existing
            // address's role.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.AddContactEmailAddress(contactDet));
        }

        /// <summary>
        /// This method deletes email address from a given contact
        /// </summary>
        /// <param name="mailContactId">Mail contact ID</param>
        /// <param name="contactDet">Contact's details</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="400">A contact must have at least one email address. So you can not delete all of the email addresses</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Audit("Office365MailContact", "DeleteMailContactEmailAddress",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        [ValidateModel]
        [HttpDelete]
        public HttpResponseMessage DeleteMailContactEmailAddress(int mailContactId,[FromUri]DeleteRecipientEmailAddressDto contactDet)
        {
            // Unlike the sender removal endpoints, this DELETE binds its DTO from the query string
            // through [FromUri], so callers must send the addresses as URL parameters rather than
            // in a body.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.RemoveContactEmailAddress(contactDet));
        }

        /// <summary>
        /// This method sets email address to primary
        /// </summary>
        /// <param name="mailContactId">Mail contact ID</param>
        /// <param name="contactDet">Mail contact's details</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">It seems like not all of the email addresses are available to use</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpPut]
        [Audit("Office365MailContact", "SetMailContactPrimaryEmailAddress",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/email-addresses/primary")]
        public HttpResponseMessage SetMailContactPrimaryEmailAddress(int mailContactId, SetRecipientPrimaryEmailAddressDto contactDet)
        {
            // The primary and external endpoints take the same DTO type, so a change to
            // SetRecipientPrimaryEmailAddressDto affects both.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.SetContactPrimaryEmailAddress(contactDet));
        }

        /// <summary>
        /// This method sets email address to external
        /// </summary>
        /// <param name="mailContactId">Mail contact ID</param>
        /// <param name="contactDet">Mail contact's details</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="400">It seems like not all of the email addresses are available to use</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Route("{mailContactId:int:min(1)}/email-addresses/external")]
        [ValidateModel]
        [Audit("Office365MailContact", "SetMailContactExternalEmailAddress",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [HttpPut]
        public HttpResponseMessage SetMailContactExternalEmailAddress(int mailContactId, SetRecipientPrimaryEmailAddressDto contactDet)
        {
            // The route suffix "external", not the DTO, is what separates this action from the
            // primary address action.
            contactDet.RecipientId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.SetContactExternalEmailAddress(contactDet));
        }

        #endregion

        #region General properties

        /// <summary>
        /// Gets general contact setting
        /// </summary>
        /// <param name="mailContactId">Mail Contact's ID</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [Route("{mailContactId:int:min(1)}/general-properties")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetMailContactGeneralSettings(int mailContactId)
        {
            return CreateResponseMessage(_exchangeMailContactTransaction.GetMailContactGeneralSettings(mailContactId));
        }

        /// <summary>
        /// Updates general contact settings
        /// </summary>
        /// <param name="mailContactId">Mail Contact's ID</param>
        /// <param name="contactDet">Mail Contact's details</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [ValidateModel]
        [HttpPut]
        [Route("{mailContactId:int:min(1)}/general-properties")]
        [Audit("Office365MailContact", "UpdateMailContactGeneralSettings",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        public HttpResponseMessage UpdateMailContactGeneralSettings(int mailContactId, ExchangeMailContactGeneralPropertiesDto contactDet)
        {
            // General properties are updated with a PUT to the same route as their GET. Only the
            // update is audited.
            contactDet.MailContactId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.UpdateMailContactGeneralSettings(contactDet));
        }
        #endregion

        #region Advanced properties

        /// <summary>
        /// Gets advanced contact settings
        /// </summary>
        /// <param name="mailContactId">Mail Contact's ID</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpGet]
        [Route("{mailContactId:int:min(1)}/advanced-properties")]
        [ValidateModel]
        public HttpResponseMessage GetMailContactAdvancedSettings(int mailContactId)
        {
            return CreateResponseMessage(_exchangeMailContactTransaction.GetMailContactAdvanceedSettings(mailContactId));
        }

        /// <summary>
        /// Updates advanced contact settings
        /// </summary>
        /// <param name="mailContactId">Mail Contact's ID</param>
        /// <param name="contactDet">Mail Contact's details</param>
        /// <returns>HTTP response</returns>
        /// <response code="200">OK</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [ValidateModel]
        [HttpPut]
        [Audit("Office365MailContact", "UpdateMailContactAdvancedSettings",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [Route("{mailContactId:int:min(1)}/advanced-properties")]
        public HttpResponseMessage UpdateMailContactAdvancedSettings(int mailContactId, ExchangeMailContactAdvancedPropertiesDto contactDet)
        {
            // Advanced properties are updated with a PUT to the same route as their GET. Only the
            // update is audited.
            contactDet.MailContactId = mailContactId;
            return CreateResponseMessage(_exchangeMailContactTransaction.UpdateMailContactAdvancedSettings(contactDet));
        }

        #endregion

        /// <summary>
        /// Deletes a mail contact
        /// </summary>
        /// <param name="mailContactId">Mail contact's ID</param>
        /// <returns>HTTP response message</returns>
        /// <response code="200">OK</response>
        /// <response code="204">Mail contact not found</response>
        /// <response code="403">You don't have permission to access this feature</response>
        [HttpDelete]
        [Audit("Office365MailContact", "DeleteMailContact",
            auditLogParameterVarName: "mailContactId", auditLogParameterObjVarName: "")]
        [Route("{mailContactId:int:min(1)}")]
        [ValidateModel]
        public HttpResponseMessage DeleteMailContact(int mailContactId)
        {
            // This shares its route template with the details GET, so the HTTP verb alone decides
            // between deleting a contact and reading it. The id constraint applies here too, so
            // ids below 1 never reach this action.
            return CreateResponseMessage(_exchangeMailContactTransaction.DeleteMailContact(mailContactId, ApiUserId));
        }

    }
}
