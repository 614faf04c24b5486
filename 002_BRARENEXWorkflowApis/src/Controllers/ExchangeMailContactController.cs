/*
 * Serves HTTP endpoints under exchange/mail-contacts to create, list, read, edit, enable, disable
 * and delete mail contacts, along with their accepted and rejected sender lists and their email
 * addresses. Most actions forward to IExchangeMailContactTransaction. Actions that change a stored
 * contact follow one order: read the contact's Organization_Id, pass it to CheckConditionalRights
 * for a module and permission, hand that result to CheckMailContactOwnership, and answer 403
 * unless ownership holds, before any write. Read actions choose their returned fields by passing
 * SQL column lists as strings. Business failures become status codes by matching text in exception
 * messages, and the bulk add encodes a contact id and a cleanup flag in such messages so its loop
 * can undo a partial add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Global;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action's route is relative to this prefix, so a contact action resolves to
    /// exchange/mail-contacts/{id}/..., and the int:min(1) constraints on those routes turn away
    /// zero and negative ids before any action runs. ValidateRights is applied to every action, on
    /// top of each action's own attributes.
    /// </summary>
    [RoutePrefix("exchange/mail-contacts")]
    [ValidateRights]
    public class ExchangeMailContactController : BaseController
    {
        #region Data Members

        /// <summary>
        /// Answers CheckConditionalRights, the module and permission check; each action that
        /// changes an existing contact passes its result on to the ownership check.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTxn;
        /// <summary>
        /// Main data service: it reads contact rows by column list, checks ownership, and performs
        /// every create, update, delete and enable change made in this controller.
        /// </summary>
        private readonly IExchangeMailContactTransaction _exchangeMailContactTxn;
        /// <summary>
        /// Used for the email-domain check on sender lists, and for the organization lookup that
        /// names a failed bulk contact in the activity log.
        /// </summary>
        private readonly IOrganizationTransaction _orgTxn;
        /// <summary>
        /// Supplies organization-level Exchange state: server credentials, password expiry,
        /// on-premises and onboarding status, plan availability, and the onboarding-client enable
        /// and disable calls used by the enable-disable action.
        /// </summary>
        private readonly IExgConfTransaction _exchangeTxn;

        #endregion


        #region Constructor

        /// <summary>
        /// Takes the four services and stores them unchanged; nothing here validates them, so each
        /// must be non-null for the actions that use it.
        /// </summary>
        public ExchangeMailContactController(IExchangeMailContactTransaction exchangeMailContactTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction, IExgConfTransaction exchangeTransaction)
        {
            _exchangeMailContactTxn = exchangeMailContactTransaction;
            _userPermTxn = userPermTransaction;
            _orgTxn = orgTransaction;
            _exchangeTxn = exchangeTransaction;
        }
        #endregion

       
        /// <summary>
        /// Create a exchange Mail Contact.
        /// </summary>
        /// <remarks> Create a new exchange mail contact from parameters.
        ///     Request url 
        ///      
        ///     'exchange/mail-contacts'
        ///    
        ///     
        /// </remarks>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the Exchange MailContact Id.</response>
        /// <response code="400">Bad Request.</response>      
        /// <response code="500">Internal Error.</response>
        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("ExchangeMailContact", "AddExchangeMailContact", "", "input.ContactName")]
        public HttpResponseMessage AddExchangeMailContact(ExchangeMailContactDto input)
        {
            // Only BusinessServiceException is mapped to a status here; any other exception leaves
            // the action unhandled.
            try
            {
                var jPartnerId = ApiContext.PartnerId;
                // A new contact has no row yet, so the organization to check comes from the
                // request body instead of a stored contact. The call needs Create on the Exchange
                // module, and the final string names the privilege column the check reads.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(input.OrganizationId, jPartnerId, ApiContext.ApiUserId,
                    Modules.Exchange, Permissions.Create, "chexuser.ExchPrv_Create_MailContact chkusrprm");

                // Refusing here means nothing is written when rights are missing; no ownership
                // check follows, since there is no contact to own yet.
                if (!conditionalApiUserId)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // The transaction creates the contact on behalf of the calling API user and
                // returns its recipient id; FailedServers and ConfirmationUid are passed through
                // exactly as sent.
                var recipientId = _exchangeMailContactTxn.AddExchangeMailContact(input.OrganizationId, ApiContext.ApiUser,
                    input.ContactName, input.DisplayName, input.FailedServers,
                    input.ConfirmationUid, ApiContext.ApiUserId);

                int? retVal;

                retVal = recipientId;

                // The response body is only the id, and is null if the transaction returned no
                // value.
                return ReturnResponse(HttpStatusCode.OK, retVal);
            }
            catch (BusinessServiceException ex)
            {
                // Both conditions must hold for 408: an inner exception must exist and the outer
                // message must contain the confirmation-uid text. The same message without an
                // inner exception, or any other business failure, becomes 500 with the message as
                // body.
                if (ex.InnerException != null && ex.Message.Contains("User entered confirmation uid"))
                    return ReturnResponse(HttpStatusCode.RequestTimeout, ex.Message);
                return ReturnResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
        }

        /// <summary>
        ///  Get all mail contacts in given organization.
        /// </summary>
        /// <remarks>Gets the details of all mail contacts available in requested organiaztion.
        /// 
        /// Request parameters 
        /// 
        ///      All fields are optional. 
        ///      1) Requests all mail contacts list by default. 
        ///      2) Sorted mailcontact list by using contactNamePattern param
        ///      3) Sorted for records in requested datarange by using ContactCreatedDate, ContactUpdatedDate params and 
        /// 
        ///    'exchange/mail-contacts'
        /// 
        /// Response Parameters
        /// 
        ///      HCD_MailContacts_Id, HCO_Organization_Id, HCD_MailContactAlias, HCD_MailContactDisplayName, 
        ///      HCD_MailContactDisFailedServers, HCD_MailContactConfirmationUid, HCD_MailContactCreatedDate, 
        ///      HCD_MailContactCreatedBy, HCD_MailContactCapacity, HCD_SyncServer, HCD_MailContactPriStatus, 
        ///      HCD_MailContactSecStatus.
        /// </remarks>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of MailContactInfoDto object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>    
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeMailContacts([FromUri] ExchangeMailContactSearchDto searchDto)
        {
            // Null or empty name filters become empty strings, so the report never receives null
            // for them; a null searchDto skips both checks and is passed on as null.
            if (searchDto != null && (string.IsNullOrEmpty(searchDto.DisplayName)))
                searchDto.DisplayName = "";

            if (searchDto != null && (string.IsNullOrEmpty(searchDto.ContactName)))
                searchDto.ContactName = "";

            // There is no catch here, so exceptions from the report reach the framework, while the
            // finally block still writes its trace line.
            try
            {
                // Trace lines are written only when AppConfig.IsTrace is on; the same pattern
                // opens and closes every action that has a finally block.
                Trace.WriteIf(AppConfig.IsTrace, "Get All Mail ExchangeMailContacts entered.");


                // The search object carries every filter, and whatever list the transaction
                // returns, including an empty one, is sent back as is with 200.
                var mailContactDets = _exchangeMailContactTxn.GetMailContactsReport(searchDto);

                return ReturnResponse(HttpStatusCode.OK, mailContactDets);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace, "Get All Mail ExchangeMailContacts entered.");
            }
        }

        /// <summary>
        /// Get the detailed information about the specific mail contact.
        /// </summary>
        /// <remarks> Gets the Details of mail contact by given mailContactId. 
        /// 
        ///  Request Url: 
        /// 
        ///      'exchange/mail-contacts/{mailContactId}'
        /// 
        /// Response Paramerts 
        /// 
        ///      HCD_MailContacts_Id, HCD_MailContactAlias, HCD_MailContactDisplayName, HCD_MailContactDisFailedServers, HCD_MailContactCreatedDate, 
        ///      HCD_MailContactCreatedBy, HCD_MailContactCapacity, HCD_SyncServer, HCD_MailContactPriEmailId, HCD_MailContactSecEmailId, HCD_MailContactPriStatus, 
        ///      HCD_MailContactSecStatus, HC_Exg_MailContactExist.
        /// 
        /// </remarks>
        /// <param name="mailContactId">MailContact Id</param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of MailContact object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>     
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}", Name = "GetExchangeMailContactDetails")]
        [HttpGet]
        public HttpResponseMessage GetExchangeMailContactDetails(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace, $"Get GetMailContactDetails entered for id {mailContactId}");

                // The verbatim string is the select list for the detail read, using the chexml
                // alias; it spans several lines, and its line breaks and spaces are part of the
                // string handed to the transaction.
                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    @"chexml.Exchange_Mail_Contact_Id,chexml.Mail_Contact_Alias,chexml.Display_Name,chexml.Failed_Servers,
                        chexml.Created_Date,chexml.Created_By,chexml.Capacity,chexml.Synchronization_Server,chexml.Mail_Contact_Pri_Prefix_Id,
                        chexml.Mail_Contact_Sec_Prefix_Id,chexml.Mail_Contact_Pri_Status,chexml.Mail_Contact_Sec_Status,chexml.Is_Contact_Exists");
                // The detail object goes back whole with 200.
                return ReturnResponse(HttpStatusCode.OK, mailContactDet);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace, $"Get GetMailContactDetails exists for id {mailContactId}");
            }
        }

        /// <summary>
        /// Gets accepted senders list of given mail contact.
        /// </summary>
        /// <remarks>Gets accepted senders list of requested mailcontact.
        /// 
        /// Response Parameters 
        /// 
        ///     HCUP_Id, HCUP_CreatedDate, HCO_Organization_Id, HCD_Id (Defender Id (exchange_mail_contacts)), HCU_Id_Created, HCUP_Updated, HCU_Id_Updated, HCUP_DeleteFlag, HCUP_DefaultPolicy
        ///     HCA_DisplayName, HC_Exg_RecipientName, HCA_Flag, HCD_MailContactAlias, HCA_Recipients_Id (AcceptedId), HC_Exg_AcceptedContactOrgName,
        ///     HC_Exg_AcceptedContactAlogName
        /// 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of MailContactAcceptedSenders object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetMailContactAcceptedSenders(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get User Policy AccSender Details entered for mailContactId {mailContactId} are....");

                // Besides the policy and sender columns, the select list adds two correlated
                // subqueries per row. One finds the organization name whose GUID matches the
                // sender's organization GUID. The other joins resource, resource type, mailbox,
                // recipient type and local database tables to find the database name of the
                // mailbox whose recipient name matches the sender. COLLATE Latin1_General_BIN
                // makes both comparisons binary, so "ABC" and "abc" do not match.
                var mailContactAcceptedSenderDets =
                    _exchangeMailContactTxn.GetMailContactsAcceptedSendersList(mailContactId,
                        @"hc_Exg_UserPolicy.HCUP_Id,hc_Exg_UserPolicy.HCUP_CreatedDate,hc_Exg_UserPolicy.HCO_Organization_Id,hc_Exg_UserPolicy.HCD_Id,
                        hc_Exg_UserPolicy.HCU_Id_Created,hc_Exg_UserPolicy.HCUP_Updated,hc_Exg_UserPolicy.HCU_Id_Updated,hc_Exg_UserPolicy.HCUP_DeleteFlag,
                        hc_Exg_UserPolicy.HCUP_Default_Policy,hc_Exg_Accepted_Senders.HCA_DisplayName,hc_Exg_Accepted_Senders.HC_Exg_RecipientName,hc_Exg_Accepted_Senders.HCA_Flag,
                        mc.HCD_MailContactAlias,hc_Exg_Accepted_Senders.HCA_Recipients_Id,
                        (select hc_Exg_Organization.HC_Exg_OrganizationName
                        from HC_SA_Core_Temp1.dbo.hc_Exg_Organization hc_Exg_Organization 
                        where hc_Exg_Organization.HC_Exg_OrganizationGUID = hc_Exg_Accepted_Senders.HC_Exg_OrganizationGUID COLLATE Latin1_General_BIN
                                and
                                (hc_Exg_Organization.HC_Exg_OrganizationGUID = hc_Exg_Accepted_Senders.HC_Exg_OrganizationGUID collate database_default)) HC_Exg_AcceptedContactOrgName , 
                        (SELECT HC_SYNC_LOCALDATABASE.HC_Exg_DatabaseName
                        FROM HC_SA_Core_Temp1.dbo.HC_Exg_Resource INNER JOIN
                        HC_SA_Core_Temp1.dbo.HCSVR_Resource_Type HCSVR_Resource_Type ON HC_Exg_Resource.HC_Exg_ResourceGUID = HCSVR_Resource_Type.HC_Exg_ResourceGUID INNER JOIN
                        HC_SA_Core_Temp1.dbo.HC_Exg_Mailbox ON HCSVR_Resource_Type.HC_Exg_ResourceID = HC_Exg_Mailbox.HC_Exg_ResourceID INNER JOIN
                        HC_SA_Core_Temp1.dbo.HC_Exg_ReceipientType ON HC_Exg_Mailbox.HC_Exg_RecipientTypeID = HC_Exg_ReceipientType.HC_Exg_RecipientTypeID INNER JOIN
                        HC_SA_Core_Temp1.dbo.HC_SYNC_LOCALDATABASE ON HC_Exg_Resource.HC_Exg_Database_ID = HC_SYNC_LOCALDATABASE.HC_Exg_Database_ID
                        WHERE (HC_Exg_Mailbox.HC_Exg_RecipientName = hc_Exg_Accepted_Senders.HC_Exg_RecipientName COLLATE Latin1_General_BIN)) HC_Exg_AcceptedContactAlogName");
                
                // The list is returned unchanged with 200; an empty list still yields 200.
                return ReturnResponse(HttpStatusCode.OK, mailContactAcceptedSenderDets);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get User Policy AccSender Details for mailContactId {mailContactId} exits...");
            }
        }

        /// <summary>
        /// Adds users to the given mail contact's accepted senders list
        /// </summary>
        /// <remarks> Adds recipient to the accepted senders list of requested mailcontact.
        ///     Request params
        ///         1) JSON body input.
        /// 
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/accepted-senders'
        /// 
        ///     Returns HTTP status OK
        ///     Returns HTTP status Conflict if domain does not exist in org
        /// 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot update the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailContact", "AddMailContactAcceptedSenders", "mailContactId", "")]
        public HttpResponseMessage AddMailContactAcceptedSenders(int mailContactId, ExchangeRecipientListDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add SMTP Policy Recipient Details entered for mailContactId {mailContactId}");

                // A missing body is refused with 400 before any database read, so none of the
                // checks below run for it.
                if (contactDet == null)
                {
                    return ReturnResponse(HttpStatusCode.BadRequest);
                }

                var jPartnerId = ApiContext.PartnerId;
                // Only Organization_Id is read, because the rights check below must run against
                // the organization that owns the contact, not the caller's.
                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Edit permission on the Exchange module is checked in the contact's organization;
                // the boolean answer is not acted on here but handed to the ownership check.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");
                // Ownership takes the contact id, the rights result and the partner, and its
                // answer alone decides whether the request goes on.
                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                // Returns 403 with the shared insufficient-permissions message; nothing has been
                // written yet.
                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // All recipient principal names are joined into one comma-separated string (for
                // example, names u1 and u2 give "u1,u2"). The string is checked against the
                // caller's organization from ApiContext, not the contact's organization read
                // above.
                var isEmailContactDomCon = _orgTxn.CheckEmailContactDomain(ApiContext.OrganizationId,
                    string.Join(",", contactDet.RecipientList.Select(k => k.UserPrincipalName)));
                // A failed domain check ends the request with 409 and no body, before any sender
                // is added.
                if (!isEmailContactDomCon)
                {
                    return ReturnResponse(HttpStatusCode.Conflict);
                }

                // The trailing argument is left at its default here, while the rejected-senders
                // add passes false; the two add actions differ only in that argument.
                _exchangeMailContactTxn.AddMailContactSenderRecipients(contactDet.RecipientList, mailContactId, contactDet.ConnectorId, contactDet.ConnectorName, ApiContext.ApiUserId, contactDet.BlvId);

                // Returns 200 with no body once the transaction call has returned.
                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add SMTP Policy Recipient Process exited for Id {mailContactId}");
            }
        }

        /// <summary>
        /// Removes users from the given mail contact's accepted senders list.
        /// </summary>
        /// <remarks>Removes recipient from the accepted senders list of requested mailcontact
        ///     Request params
        ///     1) 'mailContactId' as a part of url
        ///     2) recipient object as a 'json' body.
        /// 
        ///     Request Url :
        /// 
        ///         'exchange/mail-contacts/{mailContactId}/accepted-senders'
        /// 
        ///     Json Body:
        /// 
        ///         { "RecipientList": [ {"UserPrincipalName": "&lt;user principal name&gt;"},  { "UserPrincipalName": "&lt;user principal name&gt;" } ], "ConnectorId": 20, 
        ///         "ConnectorName": "testConn", "ApiUserId": 5344}
        /// </remarks>
        /// <param name="mailContactId">mailContact Id</param>
        /// <param name="contactDet">object that contains mailContact id to delete</param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot remove the Details for Requested Criteria.</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeMailContact", "RemoveMailContactAcceptedSenders", "mailContactId", "")]
        public HttpResponseMessage RemoveMailContactAcceptedSenders(int mailContactId,
            [FromBody] ExchangeRecipientListDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Remove SMTP Policy Recipient Process entered for id {mailContactId}");

                // Same null-body guard as the add: 400 before any lookup.
                if (contactDet == null)
                {
                    return ReturnResponse(HttpStatusCode.BadRequest);
                }

                var jPartnerId = ApiContext.PartnerId;

                // Removing needs the same Edit rights and ownership as adding, checked in the same
                // order.
                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // No domain check comes before removal, unlike the add. The recipients, connector
                // and BlvId go to the transaction as received, and the trailing argument is left
                // at its default, as in the accepted-senders add.
                _exchangeMailContactTxn.RemoveMailContactSenderRecipients(mailContactId, contactDet.RecipientList,
                    contactDet.ConnectorId, contactDet.ConnectorName, ApiContext.ApiUserId, contactDet.BlvId);

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Remove SMTP Policy Recipient Process exited for id {mailContactId}");
            }
        }

        /// <summary>
        /// Gets rejected senders list of given mail contact.
        /// </summary>
        /// <remarks>Gets rejected senders list of requested mailcontact.
        /// 
        /// Response Parameters 
        /// 
        ///      hc_Exg_RejectPolicy.HCRJ_Id, hc_Exg_RejectPolicy.HCRJ_CreatedDate, hc_Exg_RejectPolicy.HCO_Organization_Id, hc_Exg_RejectPolicy.HCD_Id, 
        ///      hc_Exg_RejectPolicy.HCU_Id_Created, hc_Exg_RejectPolicy.HCRJ_Updated, hc_Exg_RejectPolicy.HCU_Id_Updated, hc_Exg_RejectPolicy.HCRJ_DeleteFlag, 
        ///      hc_Exg_RejectPolicy.HCRJ_Default_Policy, hc_Exg_Reject_Senders.HCR_DisplayName, hc_Exg_Reject_Senders.HC_Exg_RecipientName, hc_Exg_Reject_Senders.HCR_Flag, 
        ///      mc.HCD_MailContactAlias, hc_Exg_Reject_Senders.HCR_Recipients_Id, 
        ///      ( select hc_Exg_Organization.HC_Exg_OrganizationName from HC_SA_Core_Db.dbo.hc_Exg_Organization hc_Exg_Organization 
        ///                  where hc_Exg_Organization.HC_Exg_OrganizationGUID = hc_Exg_Reject_Senders.HC_Exg_OrganizationGUID and
        ///                  (hc_Exg_Organization.HC_Exg_OrganizationGUID = hc_Exg_Reject_Senders.HC_Exg_OrganizationGUID collate database_default)) as HC_Exg_RejectContactOrgName , 
        /// 
        ///      (SELECT  HC_SYNC_LOCALDATABASE.HC_Exg_DatabaseName FROM  hc_Exg_ResourceMaster INNER JOIN HCSVR_Resource_Type  ON 
        ///          HCSVR_Resource_Type.HC_Exg_ResourceGUID = hc_Exg_ResourceMaster.HC_Exg_ResourceGUID INNER JOIN
        ///          hc_Exg_MailBoxMaster ON HCSVR_Resource_Type.HC_Exg_ResourceID = hc_Exg_MailBoxMaster.HC_Exg_ResourceID INNER JOIN
        ///          hc_Exg_ReceipientType ON hc_Exg_MailBoxMaster.HC_Exg_RecipientTypeID = hc_Exg_ReceipientType.HC_Exg_RecipientTypeID INNER JOIN
        ///          HC_SYNC_LOCALDATABASE ON hc_Exg_ResourceMaster.HC_Exg_Database_ID = HC_SYNC_LOCALDATABASE.HC_Exg_Database_ID  WHERE 
        ///                 hc_Exg_MailBoxMaster.HC_Exg_RecipientName = hc_Exg_Reject_Senders.HC_Exg_RecipientName) as HC_Exg_RejectContactAlogName
        ///                  
        /// 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of MailContactRejectedSenders object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpGet]
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        [ValidateModel]
        [Audit("ExchangeMailContact", "GetMailContactRejectedSenders", "mailContactId", "")]
        public HttpResponseMessage GetMailContactRejectedSenders(int mailContactId)
        {
            try
            {
                // This read also carries an Audit attribute keyed on mailContactId, which the
                // accepted-senders read does not.
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get User Policy AccSender Details entered for mailContactId {mailContactId} are....");

                // Mirrors the accepted-senders select list over the reject policy and reject
                // senders tables. Its two subqueries produce HC_Exg_RejectContactOrgName and
                // HC_Exg_RejectContactAlogName, and the database-name subquery reads the
                // mailbox-master and resource-master tables instead of the mailbox and resource
                // tables.
                var mailContactRejectedSenderDets =
                    _exchangeMailContactTxn.GetMailContactRejectedSendersList(mailContactId,
                        @"hc_Exg_RejectPolicy.HCRJ_Id,hc_Exg_RejectPolicy.HCRJ_CreatedDate,hc_Exg_RejectPolicy.HCO_Organization_Id,hc_Exg_RejectPolicy.HCD_Id,
                        hc_Exg_RejectPolicy.HCU_Id_Created,hc_Exg_RejectPolicy.HCRJ_Updated,hc_Exg_RejectPolicy.HCU_Id_Updated,hc_Exg_RejectPolicy.HCRJ_DeleteFlag,
                        hc_Exg_RejectPolicy.HCRJ_Default_Policy,hc_Exg_Reject_Senders.HCR_DisplayName,hc_Exg_Reject_Senders.HC_Exg_RecipientName,hc_Exg_Reject_Senders.HCR_Flag,
                        mc.HCD_MailContactAlias,hc_Exg_Reject_Senders.HCR_Recipients_Id,
                        ( select hc_Exg_Organization.HC_Exg_OrganizationName
                        from  HC_SA_Core_Temp1.dbo.hc_Exg_Organization hc_Exg_Organization 
                        where hc_Exg_Organization.HC_Exg_OrganizationGUID = hc_Exg_Reject_Senders.HC_Exg_OrganizationGUID COLLATE Latin1_General_BIN and
                                (hc_Exg_Organization.HC_Exg_OrganizationGUID =  hc_Exg_Reject_Senders.HC_Exg_OrganizationGUID collate database_default)) HC_Exg_RejectContactOrgName , 
                                 (SELECT HC_SYNC_LOCALDATABASE.HC_Exg_DatabaseName 
                            FROM  HC_SA_Core_Temp1.dbo.hc_Exg_ResourceMaster INNER JOIN 
                                HC_SA_Core_Temp1.dbo.HCSVR_Resource_Type HCSVR_Resource_Type ON HCSVR_Resource_Type.HC_Exg_ResourceGUID = hc_Exg_ResourceMaster.HC_Exg_ResourceGUID INNER JOIN 
                                HC_SA_Core_Temp1.dbo.hc_Exg_MailBoxMaster ON HCSVR_Resource_Type.HC_Exg_ResourceID = hc_Exg_MailBoxMaster.HC_Exg_ResourceID INNER JOIN 
                                HC_SA_Core_Temp1.dbo.hc_Exg_ReceipientType ON hc_Exg_MailBoxMaster.HC_Exg_RecipientTypeID = hc_Exg_ReceipientType.HC_Exg_RecipientTypeID INNER JOIN 
                                HC_SA_Core_Temp1.dbo.HC_SYNC_LOCALDATABASE ON hc_Exg_ResourceMaster.HC_Exg_Database_ID = HC_SYNC_LOCALDATABASE.HC_Exg_Database_ID 
                            WHERE (hc_Exg_MailBoxMaster.HC_Exg_RecipientName = hc_Exg_Reject_Senders.HC_Exg_RecipientName COLLATE Latin1_General_BIN)) HC_Exg_RejectContactAlogName");
                
                // The rejected-senders list goes back with 200, empty or not.
                return ReturnResponse(HttpStatusCode.OK, mailContactRejectedSenderDets);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get User Policy AccSender Details for mailContactId {mailContactId} exits...");
            }
        }

        /// <summary>
        /// Adds users to the given mail contact's rejected senders list
        /// </summary>
        /// <remarks> Adds recipient to the rejected senders list of requested mailcontact.
        ///     Request params
        ///         1) JSON body input.
        /// 
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/rejected-senders'
        /// 
        ///     Returns HTTP status OK
        ///     Returns HTTP status Conflict if domain does not exist in org
        /// 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot update the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>
        [HttpPut]
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        [ValidateModel]
        [Audit("ExchangeMailContact", "AddMailContactRejectedSenders", "mailContactId", "")]
        public HttpResponseMessage AddMailContactRejectedSenders(int mailContactId, ExchangeRecipientListDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add SMTP Policy Recipient Details entered for mailContactId {mailContactId}");

                // Same null-body guard as the other sender-list actions: 400 before any lookup or
                // rights check.
                if (contactDet == null)
                {
                    return ReturnResponse(HttpStatusCode.BadRequest);
                }

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Adding to the rejected list needs the same Edit permission as the accepted list.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Applies the same domain check as the accepted-senders add, against the caller's
                // organization and the comma-joined principal names.
                var isEmailContactDomCon = _orgTxn.CheckEmailContactDomain(ApiContext.OrganizationId,
                    string.Join(",", contactDet.RecipientList.Select(k => k.UserPrincipalName)));

                if (!isEmailContactDomCon)
                {
                    return ReturnResponse(HttpStatusCode.Conflict);
                }

                // Passing false as the last argument is the only difference from the
                // accepted-senders add call.
                _exchangeMailContactTxn.AddMailContactSenderRecipients(contactDet.RecipientList, mailContactId, contactDet.ConnectorId, contactDet.ConnectorName, ApiContext.ApiUserId, contactDet.BlvId, false);

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add User Policy Recipient Process exited for Id {mailContactId}");
            }
        }

        /// <summary>
        /// Removes users from the given mail contact's rejected senders list.
        /// </summary>
        /// <remarks>Removes recipient from the rejected senders list of requested mailcontact
        ///     Request params
        ///     1) 'mailContactId' as a part of url
        ///     2) recipient object as a 'json' body.
        /// 
        ///     Request Url :
        /// 
        ///         'exchange/mail-contacts/{mailContactId}/rejected-senders'
        /// 
        /// Request Body
        /// 
        /// { "RecipientList": [ {"UserPrincipalName": "&lt;user principal name&gt;"},  { "UserPrincipalName": "&lt;user principal name&gt;" } ], "ConnectorId": 20, "ConnectorName": "testConn",
        /// "ApiUserId": 5344}
        /// 
        /// </remarks>
        /// <param name="mailContactId">MailContact Id</param>
        /// <param name="contactDet">object that contains contact id to delete</param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot remove the Details for Requested Criteria.</response>      
        /// <response code="500">Internal Error.</response>
        [Route("{mailContactId:int:min(1)}/rejected-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeMailContact", "RemoveMailContactRejectedSenders", "mailContactId", "")]
        public HttpResponseMessage RemoveMailContactRejectedSenders(int mailContactId,
            [FromBody] ExchangeRecipientListDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Remove SMTP Policy Recipient Process entered for id {mailContactId}");

                if (contactDet == null)
                {
                    return ReturnResponse(HttpStatusCode.BadRequest);
                }

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Passes false as the final argument, the same value the rejected add uses, in
                // contrast with the accepted-senders removal, which leaves it at its default.
                _exchangeMailContactTxn.RemoveMailContactSenderRecipients(mailContactId, contactDet.RecipientList,
                    contactDet.ConnectorId, contactDet.ConnectorName, ApiContext.ApiUserId, contactDet.BlvId, false);

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Remove SMTP Policy Recipient Process exited for id {mailContactId}");
            }
        }

        /// <summary>
        /// Gets the Details of all email addresses available in the given mail contact.
        /// </summary>
        /// <remarks> Gets all the details of email addresses available in requested mailcontact.
        /// 
        ///  Request parameters
        /// 
        ///      All fields are mandatory.
        /// 
        ///             Request url:
        /// 
        ///                 'exchange/mail-contacts/{mailContactId}/email-addresses'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of ExchangeMailBoxAddresses</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpGet]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        public HttpResponseMessage GetMailContactEmailAddresses(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"get exchange contact emailaddresses Got entered for contact id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Viewing needs the View permission, and the privilege argument lists both the
                // view and edit columns, separated by a comma.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.View,
                    "chexuser.ExchPrv_View_MailContact,chexuser.ExchPrv_Edit_MailContact chkusrprm");

                // Even this read action requires ownership of the contact before anything is
                // returned.
                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Reads alias name, alias GUID, final GUID, email type id and email type name for
                // each address; the list goes back with 200.
                var emailAddresses =
                    _exchangeMailContactTxn.GetMailContactEmailAddressesList(mailContactId,
                        @"Hc_Exg_RecipMail.HC_Exg_AliasName,Hc_Exg_RecipMail.HC_Exg_AliasGUID,Hc_Exg_RecipMail.HC_Exg_RecipMailDetailsFinalGUID,
                        Hc_Exg_RecipMail.Hc_Exg_EmailTypeId,Hc_Exg_EmailType.Hc_Exg_EmailTypeName");
                return ReturnResponse(HttpStatusCode.OK, emailAddresses);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"get exchange contact email addresses Got entered for user id {mailContactId}");
            }
        }

        /// <summary>
        /// Add a email to the mail contact's email address list 
        /// </summary>
        /// <remarks> 
        /// 
        ///         Add a email to the mail contact's email address list 
        ///     
        ///             Request parameters
        /// 
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/email-addresses'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot remove the Details for Requested Criteria.</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExchangeMailContact", "AddMailContactEmailAddress", "mailContactId", "contactDet.EmailAddress")]
        public HttpResponseMessage AddMailContactEmailAddress(int mailContactId, AddRecipientEmailAddressDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add Email AddressGot entered for contact id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Adding an address is checked against the Create permission, not Edit.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Create,
                    "chexuser.ExchPrv_Create_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // The address is added on behalf of the acting user; a refusal from the
                // transaction arrives as BusinessServiceException.
                _exchangeMailContactTxn.AddRecipientEmailAddress(mailContactId, contactDet.EmailAddress, ApiContext.ApiUserId);

                return ReturnResponse(HttpStatusCode.OK);
            }
            catch (BusinessServiceException ex)
            {
                // Here the text is looked for in the inner exception's message, not the outer one.
                // An already-used address gives 404 with no body; any other business failure gives
                // 500 with no body.
                if (ex.InnerException != null && ex.InnerException.Message.Contains("Already used/mapped"))
                    return ReturnResponse(HttpStatusCode.NotFound);
                return ReturnResponse(HttpStatusCode.InternalServerError);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add Email Address Process exited for contact id {mailContactId}");
            }
        }

        /// <summary>
        /// Deletes the given email address from the email addresses list of the given mail contact
        /// </summary>
        /// <remarks> 
        /// 
        ///         Delete a email to the mail contact's email address list 
        ///     
        ///             Request parameters
        /// 
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/email-addresses'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot delete the Details for Requested Criteria.</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/email-addresses")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeMailContact", "DeleteMailContactEmailAddress", "mailContactId", "contactDet.EmailAddress")]
        public HttpResponseMessage DeleteMailContactEmailAddress(int mailContactId, [FromUri] DeleteRecipientEmailAddressDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Delete Email Address Received for contact id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Deleting an address needs the Delete permission.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Delete,
                    "chexuser.ExchPrv_Delete_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                _exchangeMailContactTxn.DeleteRecipientEmailAddress(mailContactId, contactDet.EmailAddress, ApiContext.ApiUserId);

                return ReturnResponse(HttpStatusCode.OK);
            }

            catch (BusinessServiceException ex)
            {
                // An inner message refusing deletion of the primary address maps to 404, and
                // anything else to 500; both carry the outer message as body.
                if (ex.InnerException != null && ex.InnerException.Message.Contains("Primary email can not delete"))
                    return ReturnResponse(HttpStatusCode.NotFound, ex.Message);
                return ReturnResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Delete Email Address Process exited for contact id {mailContactId}");
            }
        }

        /// <summary>
        /// Sets given email address as primary of a mail contact
        /// </summary>
        /// <remarks> 
        /// 
        ///         Set a email of the mail contact's email address list as primary
        ///     
        ///             Request parameters
        /// 
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/email-addresses/primary'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot update the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailContact", "SetMailContactPrimaryEmailAddress", "mailContactId", "contactDet.EmailAddress")]
        [Route("{mailContactId:int:min(1)}/email-addresses/primary")]
        public HttpResponseMessage SetMailContactPrimaryEmailAddress(int mailContactId, SetRecipientPrimaryEmailAddressDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add Primary Email Address received for contact id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Changing the primary address needs the Edit permission.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // This action passes 0 as the final argument; the external-address action and the
                // bulk add pass 60 to the same method.
                _exchangeMailContactTxn.SetRecipientPrimaryEmailAddress(mailContactId, contactDet.EmailAddress, ApiContext.ApiUserId, 0);

                // After the address change the contact record is updated too. The alias becomes
                // the part before '@' (for example, "abc@d" gives "abc"), and an address with no
                // '@' is used whole. The organization comes from ApiContext, not from the contact
                // row.
                var updMailContactDeatils = new ExchangeMailContactDto
                {
                    ContactName = contactDet.EmailAddress.Split('@')[0],
                    OrganizationId = ApiContext.OrganizationId,
                    ModifiedBy = ApiContext.ApiUserId,
                    PrimaryAddress = contactDet.EmailAddress,
                    Id = mailContactId,
                    MailContactSecurityGroupId = 0
                };

                // The contact record is updated with the object built above before 200 is
                // returned.
                var updateMailContactTask = _exchangeMailContactTxn.UpdateMailContactDetails(updMailContactDeatils);
                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Add Primary Email Address exited for contact id {mailContactId}");
            }
        }

        /// <summary>
        /// Sets given email address as external of a mail contact
        /// </summary>
        /// <remarks> 
        /// 
        ///         Set the external email address of the mail contact
        ///     
        ///             Request parameters
        /// 
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}/email-addresses/external'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot update the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailContact", "SetMailContactExternalEmailAddress", "mailContactId", "")]
        [Route("{mailContactId:int:min(1)}/email-addresses/external")]
        public HttpResponseMessage SetMailContactExternalEmailAddress(int mailContactId, SetRecipientPrimaryEmailAddressDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Set External Email captured for contact id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Same call as setting the primary address but with 60 as the last argument, and
                // no update of the contact record follows.
                _exchangeMailContactTxn.SetRecipientPrimaryEmailAddress(mailContactId, contactDet.EmailAddress, ApiContext.ApiUserId, 60);

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Set External Email address completed for id {mailContactId}");
            }
        }


        /// <summary>
        /// Retrieves the general settings of given mail contact.
        /// </summary>
        /// <remarks>Retrieves the general settings properties of requested mailcontact.
        /// 
        ///  Request parameters
        /// 
        ///      All fields are optional.
        ///      
        /// 
        ///     Request url:
        ///                 
        ///                 'exchange/mail-contacts/{mailContactId}/general-properties'
        /// 
        /// 
        /// Response Parameters 
        /// 
        ///      HCD_MailContacts_Id, HCD_MailContactAlias, HCD_MailContactFirstName, HCD_MailContactLastName, HCD_MailContactInitials, HCD_MailContactDisplayName, 
        ///      HCD_MailContactOffice, HCD_MailContactTelephone, HCD_MailContactEmail, HCD_MailContactWebPage, HCD_MailContactDescription, HCD_MailContactNotes, 
        ///      HCD_MailContactHideFromAddressBook.
        /// 
        /// </remarks>
        /// <param name="mailContactId">MailContact Id</param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of ExchangeMailContactGeneralPropertiesDto object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpGet]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/general-properties")]
        public HttpResponseMessage GetMailContactGeneralSettings(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get ExchangeMailContactGeneralProperties entered for id {mailContactId}");

                // Select list for the general-settings view; the column names, including
                // Is_Hiderom_Address_Book as spelled, are handed to the transaction as written.
                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    @"chexml.Exchange_Mail_Contact_Id,chexml.Mail_Contact_Alias,chexml.First_Name,chexml.Last_Name,chexml.Initials,
                    chexml.Display_Name,chexml.Office,chexml.Telephone,chexml.Email_Id,chexml.Web_Page,chexml.Description,chexml.Notes,
                    chexml.Is_Hiderom_Address_Book");
                // Returns the general-settings record whole with 200; no rights or ownership step
                // runs before it.
                return ReturnResponse(HttpStatusCode.OK, mailContactDet);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"Get ExchangeMailContactGeneralProperties for id {mailContactId}");
            }
        }

        /// <summary>
        /// Updates the general settings of a given mail contact
        /// </summary>
        /// <remarks> Updates the general settings properties of a given mail contact
        ///  Request parameters
        ///     All fields are mandatory.'exchange/mail-contacts/{mailContactId}/general-properties'
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request."exchange.error.validation"</response>        
        /// <response code="404">Cannot update the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpPut]
        [ValidateModel]
        [Route("{mailContactId:int:min(1)}/general-properties")]
        [Audit("ExchangeMailContact", "UpdateMailContactGeneralSettings", "mailContactId", "")]
        public HttpResponseMessage UpdateMailContactGeneralSettings(int mailContactId,
            ExchangeMailContactGeneralPropertiesDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"update exchange mail contact general settings process entered with id {mailContactId}");

                // Collects only the fields assigned below; GetCollectionValue turns them into the
                // value the update call takes.
                SingleValueDictionary collectionDetails = new SingleValueDictionary();

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // General settings need the Edit permission in the contact's organization.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Names, initials, office, telephone, web page, description and notes are always
                // assigned, even when null.
                collectionDetails.HCD_MailContactFirstName = contactDet.FirstName;
                collectionDetails.HCD_MailContactLastName = contactDet.LastName;
                collectionDetails.HCD_MailContactInitials = contactDet.Initials;
                collectionDetails.HCD_MailContactOffice = contactDet.Office;
                collectionDetails.HCD_MailContactTelephone = contactDet.Telephone;
                // Email is assigned only when non-empty, so an empty EmailId leaves it out of the
                // collection.
                if (!string.IsNullOrEmpty(contactDet.EmailId))
                    collectionDetails.HCD_MailContactEmail = contactDet.EmailId;
                collectionDetails.HCD_MailContactWebPage = contactDet.WebPage;
                collectionDetails.HCD_MailContactDescription = contactDet.Description;
                collectionDetails.HCD_MailContactNotes = contactDet.Notes;
                // The hide flag is converted to text first. If it is a nullable with no value, its
                // ToString gives an empty string and the field is left out; any set value is
                // assigned.
                if (!String.IsNullOrEmpty(contactDet.IsHideFromAddressBook.ToString()))
                    collectionDetails.HCD_MailContactHideFromAddressBook = contactDet.IsHideFromAddressBook;

                // General settings and the advanced update both go through this same update call,
                // each with its own set of collected fields.
                _exchangeMailContactTxn.UpdateMailContactGeneralPropDetails(mailContactId, ApiContext.ApiUserId,
                    collectionDetails.GetCollectionValue());

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"update exchange mail contact organization portal admins process finished for admin with id {mailContactId}");
            }
        }

        /// <summary>
        /// Retrieves the advanced settings of given mail contact.
        /// </summary>
        /// <remarks>Retrieves advanced settings information of requested mailcontact.
        /// 
        /// Request parameters
        /// 
        ///      All fields are optional.
        ///      
        /// 
        ///     Request url:
        ///                 
        ///                 'exchange/mail-contacts/{mailContactId}/advanced-properties'
        /// 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <returns></returns>
        /// <response code="200">Success. Returns the List of ExchangeMailContactAdvancedPropertiesDto object.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/advanced-properties")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetMailContactAdvancedSettings(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"get exchange contac tadvanced process entered for with id {mailContactId}");

                // Besides plain columns, the select list computes values. When
                // is_MailContact_Confidentiality_Enable is 1, is_DonotForward and
                // Hc_Exg_AlreadyTaggedPlanCheck come back as stored; when it is 0, is_DonotForward
                // is 2 and the tagged-plan check is NULL. NonMIMEChars, UseTnef and
                // IsPurportedSendersDomain come back as 1, 2 and 3 minus the stored value, so a
                // stored NonMIMEChars of 0 reads as 1.
                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id,chexml.Mail_Contact_Security_Group_Id,chexml.Is_ExtEmail_Req,chexml.Is_External_Senders,chexml.Mail_Contact_Tagged_Plan_Id,chexml.Retention_Policy_Id,chexml.Archive, (CASE is_MailContact_Confidentiality_Enable WHEN 1 THEN is_DonotForward WHEN 0 THEN 2 END as is_DonotForward), (CASE is_MailContact_Confidentiality_Enable WHEN 1 THEN Hc_Exg_AlreadyTaggedPlanCheck ELSE NULL END as Hc_Exg_AlreadyTaggedPlanCheck),1-  chexml.NonMIMEChars NonMIMEChars, 2- chexml.UseTnef UseTnef, 3-  chexml.IsPurportedSendersDomain IsPurportedSendersDomain");

                // Organization configuration is read for the caller's organization; whether it is
                // present decides the response shape below.
                var orgConf = _exchangeMailContactTxn.GetUserOrgConf(ApiContext.OrganizationId);
                
                // Nulls in these fields become 0, so the DTO built below receives numbers. For
                // example, a contact with no retention policy reports RetentionPolicyId 0, and any
                // null is_DonotForward from the CASE above reports 0.
                if (mailContactDet.RetentionPolicyId == null) mailContactDet.RetentionPolicyId = 0;
                if (mailContactDet.IsExtEmailReq == null) mailContactDet.IsExtEmailReq = 0;
                if (mailContactDet.IsExternalSenders == null) mailContactDet.IsExternalSenders = 0;
                if (mailContactDet.IsDonotForward == null) mailContactDet.IsDonotForward = 0;
                if (mailContactDet.Is_MailContact_Confidentiality_Enable == null) mailContactDet.Is_MailContact_Confidentiality_Enable = 0;
                // Any value other than 0 is folded to 1; if the property is nullable, a null also
                // compares unequal to 0 and so becomes 1.
                if (mailContactDet.Hc_Exg_AlreadyTaggedPlanCheck != 0) mailContactDet.Hc_Exg_AlreadyTaggedPlanCheck = 1;

                // Maps the row to the advanced-properties DTO, renaming along the way:
                // IsExtEmailReq to ExternalEmailAddressToUse, IsExternalSenders to
                // ExternalEmailCaption, the confidentiality flag to IsTaggedPlanId, and UseTnef to
                // TnefRESendersTimeZone.
                ExchangeMailContactAdvancedPropertiesDto userMailBoxProp = new ExchangeMailContactAdvancedPropertiesDto
                {
                    Archive = mailContactDet.Archive,
                    MailContactSecurityGroupId = mailContactDet.MailContactSecurityGroupId,
                    ExternalEmailAddressToUse = mailContactDet.IsExtEmailReq,
                    ExternalEmailCaption = mailContactDet.IsExternalSenders,
                    RetentionPolicyId = mailContactDet.RetentionPolicyId,
                    IsTaggedPlanId = mailContactDet.Is_MailContact_Confidentiality_Enable,
                    NonMimeCharacters = mailContactDet.NonMimeChars,
                    TnefRESendersTimeZone = mailContactDet.UseTnef,
                    IsPurportedSendersDomain = mailContactDet.IsPurportedSendersDomain,
                    Hc_Exg_AlreadyTaggedPlanCheck = mailContactDet.Hc_Exg_AlreadyTaggedPlanCheck
                };
                
                // With organization configuration present, the body holds the configuration, the
                // raw contact row and the DTO; without it, the body is the DTO alone, so callers
                // must accept both shapes.
                if (orgConf != null)
                {
                    var resultData = new { OrgDet = orgConf, MailContactDet = mailContactDet, UserGenProp = userMailBoxProp };
                    return ReturnResponse(HttpStatusCode.OK, resultData);
                }


                return ReturnResponse(HttpStatusCode.OK, userMailBoxProp);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"get exchange contact  advanced process finished with id {mailContactId}");
            }
        }

        /// <summary>
        /// Updates the advanced settings of a given mail contact
        /// </summary>
        /// <remarks> Updates the advanced properties of a given mail contact.
        /// 
        ///  Request parameters
        /// 
        ///      All fields are mandatory.
        ///             
        ///             Request url:
        ///                 'exchange/mail-contacts/{mailContactId}/advanced-properties'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="contactDet"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/advanced-properties")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailContact", "UpdateMailContactAdvancedSettings", "mailContactId", "")]
        public HttpResponseMessage UpdateMailContactAdvancedSettings(int mailContactId,
            ExchangeMailContactAdvancedPropertiesDto contactDet)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"update mail contact advanced process entered with id {mailContactId}");

                SingleValueDictionary collectionDetails = new SingleValueDictionary();

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Advanced settings need the same Edit permission and ownership as general
                // settings.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                    "chexuser.ExchPrv_Edit_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Every advanced field below is assigned from the body, without the null-to-zero
                // defaults the read applies.
                collectionDetails.HC_Exg_MessageRetention = contactDet.RetentionPolicyId;
                collectionDetails.HCD_MailContactArchive = contactDet.Archive;
                collectionDetails.HCD_MailContactSecurityGroupId = contactDet.MailContactSecurityGroupId;
                collectionDetails.HCD_MailContactExternalEmailAddressToUse = contactDet.ExternalEmailAddressToUse;
                collectionDetails.HCD_MailContactExternalEmailsCaption = contactDet.ExternalEmailCaption;

                // When Is_MailContact_Confidentiality_Enable is 0, DonotForward is stored as 1
                // whatever was sent; otherwise the sent value is kept. For example, a flag of 1
                // with IsDonotForward 0 stores 0, and a flag of 0 with IsDonotForward 0 stores 1.
                collectionDetails.HCD_MailContactDonotForward = (contactDet.Is_MailContact_Confidentiality_Enable == 0 ? 1 : contactDet.IsDonotForward);
                collectionDetails.HCD_MailContactIs_MailContact_Confidentiality_Enable = contactDet.Is_MailContact_Confidentiality_Enable;

                collectionDetails.HCD_MailContactNonMimeChars = contactDet.NonMimeCharacters;
                collectionDetails.HCD_MailContactUseTnef = contactDet.TnefRESendersTimeZone;
                collectionDetails.HCD_MailContactIsPurportedSendersDomain = contactDet.IsPurportedSendersDomain;

                // The tagged-plan check is sent only when non-zero, so 0 leaves it out of the
                // update.
                if(contactDet.Hc_Exg_AlreadyTaggedPlanCheck != 0)
                    collectionDetails.Hc_Exg_AlreadyTaggedPlanCheck = contactDet.Hc_Exg_AlreadyTaggedPlanCheck;

                // Uses the same update method as the general settings; the collected field names
                // decide what is written.
                _exchangeMailContactTxn.UpdateMailContactGeneralPropDetails(mailContactId, ApiContext.ApiUserId,
                    collectionDetails.GetCollectionValue());

                return ReturnResponse(HttpStatusCode.OK);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"update mail contact advanced process finished with id {mailContactId}");
            }
        }

        /// <summary>
        /// Removes the given mail contact
        /// </summary>
        /// <remarks> Removes the given mail contact and parameters related to that
        /// 
        ///  Request parameters
        ///     
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{mailContactId}'
        ///                 
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Find the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}")]
        [HttpDelete]
        [ValidateModel]
        [Audit("ExchangeMailContact", "DeleteMailContact", "mailContactId", "")]
        public HttpResponseMessage DeleteMailContact(int mailContactId)
        {
            try
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"delete exchange mail conatct process entered with id {mailContactId}");

                var jPartnerId = ApiContext.PartnerId;

                var mailContactDet = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                    "chexml.Organization_Id");

                // Deleting the contact needs the Delete permission.
                var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDet.OrganizationId,
                    jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Delete,
                    "chexuser.ExchPrv_Delete_MailContact chkusrprm");

                var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                    ApiContext.PartnerId);

                if (!isOwner)
                {
                    return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
                }

                // Deletion happens only when this check, called with the contact, the caller's
                // organization and 11, returns true; when it returns false nothing is deleted and
                // 200 is still returned.
                bool isdeleteenableonhold = _exchangeMailContactTxn.GetDeleteEnableOnHoldPolicy(mailContactId, ApiContext.OrganizationId, 11);
                
                if(isdeleteenableonhold)
                _exchangeMailContactTxn.DeleteMailContactWithParameters(mailContactId, ApiContext.ApiUserId, false);

                return ReturnResponse(HttpStatusCode.OK);
            }
            catch (BusinessServiceException ex)
            {
                // Any business failure from the checks or the delete is returned as 500 with its
                // message.
                return ReturnResponse(HttpStatusCode.InternalServerError, ex.Message);
            }
            finally
            {
                Trace.WriteIf(AppConfig.IsTrace,
                    $"delete exchange mail contact process finished with id {mailContactId}");
            }
        }

        /// <summary>
        /// Enables or Disables the given Mail Contact
        /// </summary>
        /// <remarks> Enables or Disables the given Mail Contact
        /// 
        ///  Request parameters
        /// 
        ///      All fields are mandatory.
        ///             
        ///             Request url:
        ///                 'exchange/mail-contacts/{mailContactId}/enable-disable'
        ///     
        /// </remarks>
        /// <param name="mailContactId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot remove the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [Route("{mailContactId:int:min(1)}/enable-disable")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExchangeMailContact", "UpdateMailContact", "mailContactId", "")]
        public HttpResponseMessage UpdateMailContact(int mailContactId, ExchangeMailContactEnDisableDto input)
        {
            // The flag is lower-cased in place, so "Enable" and "DISABLE" are accepted; any other
            // non-empty text gets 409 with a message key. A null or empty flag passes this check.
            if (!string.IsNullOrEmpty(input.EnableDisbaleFlag))
            {
                input.EnableDisbaleFlag = input.EnableDisbaleFlag.ToLower();

                if (input.EnableDisbaleFlag != "enable" && input.EnableDisbaleFlag != "disable")
                    return ReturnResponse(HttpStatusCode.Conflict, "exchange.mailcontact.enable.disable");
            }

            // Disabling is refused with 417 when the count query, called with 0 and 1, returns 0.
            if(!string.IsNullOrEmpty(input.EnableDisbaleFlag) && input.EnableDisbaleFlag == "disable")
            {
                int count = _exchangeMailContactTxn.GetEnableMailContactsCount(input.OrganizationID, ApiContext.ApiUserId, 0, 1);

                if (count == 0) return ReturnResponse(HttpStatusCode.ExpectationFailed, "exchange.mailcontact.atleast.one.disable");
            }
            
            var jPartnerId = ApiContext.PartnerId;

            // One read fetches the columns the branches below rely on, so each branch works from
            // the same snapshot of the contact row.
            var mailContactDets = _exchangeMailContactTxn.GetMailContactDetails(mailContactId,
                "chexml.Organization_Id,chexml.Display_Name,chexml.Mail_Contact_Is_Deleted,chexml.Mail_Contact_Alias,chexml.HCO_Temp_Mig_Org_Id,chexml.HCD_MC_User_Sync_Secondary_Email,chexml.Tier_Type_Id");
            
            // Counts resources for the contact in the body's organization; together with the
            // deleted flag, this count decides the two early refusals.
            int resourceEnableCount = _exchangeMailContactTxn.GetResourceExchangeMailboxCounts(input.OrganizationID, mailContactId);

            // A contact whose deleted flag is 1 and that still has resources gets 409, but only in
            // an on-premises organization; with no resources it gets 405 in any organization. Both
            // refusals come before the rights and ownership checks.
            if (mailContactDets.IsMailContactDelete == 1 && resourceEnableCount > 0 && _exchangeTxn.IsOrgOnPremises(ApiContext.OrganizationId))
                return ReturnResponse(HttpStatusCode.Conflict, "exchange.mailcontact.remove.m365mailbox");

            if (resourceEnableCount == 0 && mailContactDets.IsMailContactDelete == 1)
                return ReturnResponse(HttpStatusCode.MethodNotAllowed, "exchange.mailcontact.mailbox.notavailble");

            // The enable-disable change needs the Edit permission, then ownership, as with the
            // other edits.
            var conditionalApiUserId = _userPermTxn.CheckConditionalRights(mailContactDets.OrganizationId,
                jPartnerId, ApiContext.ApiUserId, Modules.Exchange, Permissions.Edit,
                "chexuser.ExchPrv_Edit_MailContact chkusrprm");

            var isOwner = _exchangeMailContactTxn.CheckMailContactOwnership(mailContactId, conditionalApiUserId,
                ApiContext.PartnerId);

            if (!isOwner)
            {
                return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
            }

            // Reads a message value from the organization's Exchange server credentials; an empty
            // or null result ends the request with 409 before any change.
            var fsvrConnDet = _exchangeTxn.GetExchangeServerCredDetails(
                ApiContext.OrganizationId,
                "chexsvr.message");

            if (string.IsNullOrEmpty(fsvrConnDet))
            {
                return ReturnResponse(HttpStatusCode.Conflict, "exchange.xonboard.access.tokens.missing");
            }

            // When the password-expiry check fails, only on-premises organizations are refused
            // with 409; others continue.
            bool maxExpireCheck = _exchangeTxn.CheckMaxPasswordExpireTime(ApiContext.OrganizationId);

            if (!maxExpireCheck && _exchangeTxn.IsOrgOnPremises(ApiContext.OrganizationId))
            {
                return ReturnResponse(HttpStatusCode.Conflict, "exchange.xonboard.access.tokenexpiry");
            }

            // Only an exact lower-cased "enable" takes this branch; "disable", and also a null or
            // empty flag, take the disable branch.
            if (input.EnableDisbaleFlag != null && input.EnableDisbaleFlag == "enable")
            {
                CheckMailboxPlan checkMbplan;
                var xOnBoardCheck = _exchangeTxn.CheckXOnboardBasedOnOrg(ApiContext.OrganizationId);
                int xOnboardStatus;

                // Chooses which plan check runs: tier 1 with an onboarding check of 0 gives 1,
                // tier 2 gives 5, and anything else gives 9. For example, tier 1 with a check
                // value of 3 falls through to 9.
                if(mailContactDets.TierTypeId == 1 && xOnBoardCheck == 0)
                    xOnboardStatus = 1;
                else if(mailContactDets.TierTypeId == 2)
                    xOnboardStatus = 5;
                else
                    xOnboardStatus = 9;

                // A value of 1 uses the shared-plan check, and any greater value uses the
                // dedicated-plan check.
                if (xOnboardStatus > 1)
                    checkMbplan = _exchangeTxn.CheckProvisionedM365Dedicateplan(ApiContext.OrganizationId);
                else if (xOnboardStatus == 1)
                    checkMbplan = _exchangeTxn.CheckProvisionedM365SharedPlan(ApiContext.OrganizationId);
                else
                    checkMbplan = new CheckMailboxPlan();

                // A plan availability of 0 stops the enable with 503 only for on-premises
                // organizations; others continue regardless.
                if (checkMbplan.PlanAvailable == 0 && _exchangeTxn.IsOrgOnPremises(ApiContext.OrganizationId))
                    return ReturnResponse(System.Net.HttpStatusCode.ServiceUnavailable, "com.hybridsmtp.mbx.creation");


                // The enabled status (1) is written before the onboarding-client call below, so a
                // later 409 from that call leaves the status already written.
                _exchangeMailContactTxn.UpdateMailContactDisabledStatus(input.OrganizationID, mailContactId, ApiContext.ApiUserId, 1);

                // When TeamsEnableFlag is 1, the contact's last-updated column is also touched.
                if(input.TeamsEnableFlag == 1)
                    _exchangeMailContactTxn.UpdateMailContactLastUpdatedCol(mailContactId, ApiContext.ApiUserId);

                // On-premises organizations skip the onboarding-client call, and so does tier 1 as
                // read from the enable details below.
                bool skipAzureCall = _exchangeTxn.IsOrgOnPremises(ApiContext.OrganizationId);

                // The enable details carry the tier, principal name and recipient type used by the
                // remaining steps.
                var mbDeatils = _exchangeMailContactTxn.GetEnableUserMailContactDtls(mailContactId, input.TeamsEnableFlag);

                //Azure enable user

                if (mbDeatils.TierTypeId == 1)
                    skipAzureCall = true;

                if (!skipAzureCall)
                {
                    // A false result from enabling the principal name returns 409 with a message
                    // key.
                    var azureResult = _exchangeTxn.EnableUserOnBoardClient(ApiContext.OrganizationId, mbDeatils.UserPrincipalName);

                    if (!azureResult) return ReturnResponse(HttpStatusCode.Conflict, "exchange.remove.onboard.user.mb1.msg.cloud.enable");
                }

                // The queue-block enable runs for every tier except 1.
                if (mbDeatils.TierTypeId != 1)
                    _exchangeMailContactTxn.EnableMailContactQueueBlock(mailContactId, ApiContext.OrganizationId, mbDeatils.HC_Exg_ReceipientType_Id);
            }
            else
            {
                // Removes the "{organizationId}-" prefix from the secondary address (for example,
                // organization 42 and "42-abc" give "abc") for comparison with the configured
                // MigPrefix below.
                var ordEmail = mailContactDets.OrganizationId + "-";
                var orgNameRemove = mailContactDets.SecPrimaryAddress;
                var secemail = orgNameRemove.Replace(ordEmail, "");

                // When TeamsDisableFlag is 1, the last-updated column is touched before any other
                // disable step.
                if (input.TeamsDisableFlag == 1)
                    _exchangeMailContactTxn.UpdateMailContactLastUpdatedCol(mailContactId, ApiContext.ApiUserId);

                // Starts from the on-premises flag; the conditions below can also set it, which
                // skips the onboarding-client disable.
                bool checkmigcnf = _exchangeTxn.IsOrgOnPremises(ApiContext.OrganizationId);

                var mbDeatils = _exchangeMailContactTxn.GetDisableUserMailContactDtls(mailContactId, input.TeamsDisableFlag);

                //Azure disable users

                if (mbDeatils.TierTypeId == 1 || mailContactDets.HCO_Temp_Mig_Org_Id > 1234
                    || (mailContactDets.SmtpDomain == mailContactDets.Domain && secemail == AppContext.Config.MigPrefix))
                {
                    // The onboarding-client disable is also skipped for tier 1, for a temporary
                    // migration organization id above 1234, or when the SMTP domain equals the
                    // domain and the stripped secondary address equals MigPrefix.
                    checkmigcnf = true;
                }
                if (!checkmigcnf)
                {
                    // A false result returns 409 before the status is changed, the opposite order
                    // from the enable branch.
                    var azureResult = _exchangeTxn.DisableUserOnBoardClient(ApiContext.OrganizationId, mbDeatils.UserPrincipalName);

                    if (!azureResult) return ReturnResponse(HttpStatusCode.Conflict, "exchange.remove.onboard.user.mb1.msg.cloud.disable");
                }

                // Writes the disabled status (0) only after the onboarding step has succeeded or
                // been skipped.
                _exchangeMailContactTxn.UpdateMailContactDisabledStatus(input.OrganizationID, mailContactId, ApiContext.ApiUserId, 0);

                // The queue-block disable runs for every tier except 1, matching the enable
                // branch.
                if (mbDeatils.TierTypeId != 1)
                    _exchangeMailContactTxn.DisableMailContactQueueBlock(mailContactId, ApiContext.OrganizationId, mbDeatils.HC_Exg_ReceipientType_Id);
            }

            // There is no try block in this action, so a BusinessServiceException from any step is
            // not turned into a status here.
            return ReturnResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Checks the given mail contacts for bullk feasiblility
        /// </summary>
        /// <remarks> Checks the given mail contacts for bullk feasiblility.
        /// 
        ///  Request parameters
        /// 
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 'exchange/mail-contacts/{organizationId}/bulk-feasibility'
        ///                 
        /// </remarks>
        /// <param name="organizationId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Add the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpPut]
        [Route("{organizationId:int:min(1)}/bulk-feasibility")]
        public HttpResponseMessage CheckBulkMailboxFeasibility(int organizationId, ExchangeBulkMailContactListDto inputDto)
        {
            // Groups items by organization and keeps one per group; more than one group means the
            // list mixes organizations and gets 400. For example, organizations 5, 5, 7 give two
            // groups and are refused, while an empty list gives none and passes.
            var checkmultipleid = inputDto.itemList.GroupBy(j => j.OrganizationId).Select(j => j.First()).ToList();
            if (checkmultipleid.Count > 1)
                return ReturnResponse(HttpStatusCode.BadRequest, "Bad Request");

            // The whole list goes to the feasibility check, and its result is returned with 200
            // whatever it says.
            var feasibilityCheck = _exchangeMailContactTxn.CheckMailContactBulkFeasibility(inputDto.itemList);
            return ReturnResponse(HttpStatusCode.OK, feasibilityCheck);
        }

        /// <summary>
        /// Add bulk mail contacts.
        /// </summary>
        /// <remarks> Adds bulk mail contacts.
        /// 
        ///  Request parameters
        ///     
        ///     All fields are mandatory.
        ///     
        ///     request url:
        ///                 
        ///                 'exchange/mail-contacts/bulk'
        ///                 
        /// </remarks>
        /// <param name="input"></param>
        /// <returns></returns>
        /// <response code="200">Success.</response>
        /// <response code="400">Bad Request. "exchange.error.validation"</response>        
        /// <response code="404">Cannot Add the Details for Requested Criteria</response>      
        /// <response code="500">Internal Error.</response>  
        [HttpPost]
        [Route("bulk")]
        [ValidateModel]
        [Audit("ExchangeMailContact", "AddBulkMailContacts", "input.OrganizationId", "")]
        public HttpResponseMessage AddBulkMailContacts(ExchangeBulkMailContactListDto input)
        {
            // Applies the same single-organization rule as the feasibility action: items from two
            // or more organizations get 400.
            var checkmultipleid = input.itemList.GroupBy(j => j.OrganizationId).Select(j => j.First()).ToList();
            if (checkmultipleid.Count > 1)
                return ReturnResponse(HttpStatusCode.BadRequest, "Bad Request");

            // The same feasibility check gates the add: AllowSubmit false gives 409 before any
            // rights check.
            var feasbilitycheck = _exchangeMailContactTxn.CheckMailContactBulkFeasibility(input.itemList);

            if (!feasbilitycheck.AllowSubmit)
                return ReturnResponse(HttpStatusCode.Conflict, "exchange.mailbox.bulk.reject");

            // All items share one organization after the check above, so the first item's id
            // stands for the whole list.
            int orgid = input.itemList[0].OrganizationId;

            // Create rights are checked once for the whole batch; there is no ownership step,
            // since the contacts are new.
            var conditionalApiUserId = _userPermTxn.CheckConditionalRights(orgid, ApiContext.PartnerId, ApiContext.ApiUserId,
                Modules.Exchange, Permissions.Create, "chexuser.ExchPrv_Create_MailContact chkusrprm");

            if (!conditionalApiUserId)
            {
                return ReturnResponse(HttpStatusCode.Forbidden, HcApiUserConstants.InsufficientPermissions);
            }
            
            // A positive InvalidMbxCount from the body is reported to the dashboard notifier, with
            // the organization, the user and 4, before any contact is added.
            if (input.InvalidMbxCount > 0)
                _exchangeMailContactTxn.SetDashboardNotifer(input.InvalidMbxCount, orgid, ApiContext.ApiUserId, 4);
            
            // Items are added one at a time, and a failed item is cleaned up before the loop moves
            // on. A failed default-contact check or a failed cleanup ends the whole request,
            // leaving earlier items in place.
            foreach (var mailbox in input.itemList)
            {
                // Checked again for every item; false returns 409 at once.
                var dDomain = _exchangeMailContactTxn.CheckforDefaultMC(orgid);

                if(!dDomain)
                return ReturnResponse(HttpStatusCode.Conflict, "exchange.mailcontact.hybridsmtp.domain.notavailable");

                try
                {
                    // The add runs on a task, but the next line blocks until it finishes, so items
                    // are still added strictly in order; the task's return value is dropped.
                    Task CommonTask = Task.Factory.StartNew(() =>
                    {
                        var response = AddBulkMailContactTask(mailbox, orgid, input.itemList.Count);
                    });

                    // GetAwaiter().GetResult() rethrows the task's original exception instead of
                    // an AggregateException, which is why the BusinessServiceException thrown by
                    // AddBulkMailContactTask reaches the catch below.
                    CommonTask.GetAwaiter().GetResult();
                }
                catch (BusinessServiceException ex)
                {
                    // Parses the "message:id:flag" form built by AddBulkMailContactTask. For
                    // example, "Mail contact not completed:37:1" gives id 37 and flag "1", and
                    // "Mail contact not added:0:0" gives id 0 and flag "0".
                    string[] subs = ex.Message.Split(':');
                    int getagain = Convert.ToInt32(subs[1]);

                    // The failure is logged to the dashboard before cleanup, with the caller's
                    // organization, the failed id, and that organization's system name as target
                    // value.
                    SignalrActivityDto actitemDto = new SignalrActivityDto
                    {
                        PortalName = AppContext.Config.PortalName,
                        ActivityCode = ActivityCode.UserAddiFail,
                        OrganizationId = ApiContext.OrganizationId, 
                        ItemId = getagain,
                        TargetItemValue = GetBulkMailcontactUPN(ApiContext.OrganizationId)
                    };
                    _exchangeMailContactTxn.SendDashBoardNotifierActivityLogsBulk(actitemDto);

                    try
                    {
                        // Flag "1", set when the contact was created but its external address
                        // failed, removes the contact with RemoveExchangeMailContact; any other
                        // flag uses the bulk delete with parameters.
                        if (subs[2] == "1")
                            _exchangeMailContactTxn.RemoveExchangeMailContact(getagain, false);
                        else
                            _exchangeMailContactTxn.DeleteBulkMailContactWithParameters(getagain, false);

                        // After a successful cleanup, the next item is tried.
                        continue;
                    }
                    catch (BusinessServiceException bex)
                    {
                        // A cleanup failure ends the batch: 408 when an inner exception exists and
                        // the outer message contains the confirmation-uid text, otherwise 500,
                        // both with the message.
                        if (bex.InnerException != null && bex.InnerException.Message.Contains("User entered confirmation uid"))
                            return ReturnResponse(HttpStatusCode.RequestTimeout, bex.Message);
                        return ReturnResponse(HttpStatusCode.InternalServerError, bex.Message);
                    }
                }
            }

            // Returns 200 with "Success" once every item has been tried, even if some were undone
            // after failing.
            return ReturnResponse(HttpStatusCode.OK,"Success");
        }

        /// <summary>
        /// Adds one contact of a bulk list with its external address. A failure is thrown as
        /// "message:contact id:1 when the contact was made on its Exchange server", for the caller to undo.
        /// </summary>
        private int? AddBulkMailContactTask(ExchangeBulkMailContactDto mailContact, int organizationId, int count)
        {
            int? mailContactId;
            // Only a BusinessServiceException from the create is wrapped; it carries id 0 and flag
            // 0, since no contact id is known yet.
            try
            {
                mailContactId = _exchangeMailContactTxn.AddExchangeMailContact(organizationId, ApiContext.ApiUser, mailContact.Name,
                    mailContact.DisplayName, null, null, ApiContext.ApiUserId);
            }
            catch (BusinessServiceException ex)
            {
                throw new BusinessServiceException("Mail contact not added:0:0", ex);
            }
            try
            {
                // Sets the external address with 60, the same value the external-address action
                // passes.
                _exchangeMailContactTxn.SetRecipientPrimaryEmailAddress(mailContactId.Value, mailContact.ExternalEmailAddress, ApiContext.ApiUserId, 60);
            }
            catch (Exception ex)
            {
                // Any failure here is wrapped with the new id and flag 1, so the caller knows a
                // created contact must be removed.
                throw new BusinessServiceException("Mail contact not completed:" + mailContactId + ":1", ex);
            }
            // Returns the new id on success; the bulk loop does not read it.
            return mailContactId;
        }

        /// <summary>The organization a failed bulk contact was of, by name, for the activity log.</summary>
        private string GetBulkMailcontactUPN(int? organizationId) =>
            organizationId == null ? "" : _orgTxn.GetOrganizationById(organizationId.Value)?.SystemName;
    }
}
