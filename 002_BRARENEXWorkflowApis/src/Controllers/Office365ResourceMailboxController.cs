using System.Linq;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
	/// <summary>
	/// The office 365 resource mailbox controller class.
	/// </summary>
	[RoutePrefix("office365/resource-mailboxes")]
	[ValidateRights]
	public class Office365ResourceMailboxController : BaseController
	{
		/// <summary>
		/// These references are assigned only in the constructor and cannot be reassigned
		/// afterwards, so every action on one controller instance uses the same transactions.
		/// </summary>
		private readonly IUserPermissionsTransaction userPermissionsTransaction;
		private readonly IOffice365MailboxTransaction office365MailboxTransaction;
		private readonly IOffice365ResourceMailboxTransaction office365ResourceMailboxTransaction;
		private readonly IOrganizationTransaction organizationTransaction;

		/// <summary>
		///The office 365 resource mailbox controller.
		/// </summary>
		/// <param name="o365MailboxTransaction">
		/// The O 365 Mailbox Transaction.
		/// </param>
		/// <param name="userPermTransaction">
		/// The User Permission Transaction.
		/// </param>
		/// <param name="o365ResourceMailboxTransaction">
		/// The O 365 Resource Mailbox Transaction
		/// </param>
		/// <param name="organizationTransaction">
		/// The Organization Transaction.
		/// </param>
		public Office365ResourceMailboxController(IOffice365MailboxTransaction o365MailboxTransaction, 
		IUserPermissionsTransaction userPermTransaction,
		IOffice365ResourceMailboxTransaction o365ResourceMailboxTransaction,
			IOrganizationTransaction organizationTransaction)
		{
			// The constructor stores the injected transactions as given, with no null checks, so a
			// missing registration shows up only when an action first uses it.
			office365MailboxTransaction = o365MailboxTransaction;
			userPermissionsTransaction = userPermTransaction;
			office365ResourceMailboxTransaction = o365ResourceMailboxTransaction;
			this.organizationTransaction = organizationTransaction;
		}

		/// <summary>
		/// API to add new Exchange resource mailboxes.
		/// </summary>
		/// <param name="input">
		/// The input <see cref="O365ResourceMailboxDto"/>
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[HttpPost]
		[Audit("Office365ResourceMailbox",
			  "AddExchangeResourceMailbox",
			  "",
			  "input.DisplayName")]
		[Route("")]
		[ValidateModel]
		public HttpResponseMessage AddExchangeResourceMailbox(O365ResourceMailboxDto input)
		{
			// ValidateModel runs before this body, so invalid input never reaches it. The Audit
			// entry is keyed by input.DisplayName, since no mailbox id exists before creation.
			CanAccessO365Organization(input.OrganizationId);
			return RespondWithCode(office365ResourceMailboxTransaction.AddO365ResourceMailbox(input));
		}
		/// <summary>
		/// API to fetch Exchange resource mailbox.
		/// </summary>
		/// <param name="exgMailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[HttpGet]
		[Route("{exgMailboxId:int:min(1)}", Name = "GetOffice365ResourceMailboxDetails")]
		public HttpResponseMessage GetOffice365ResourceMailboxDetails(int exgMailboxId)
		{
			// The int:min(1) constraint means an id of 0 or a negative id matches no route here,
			// so this action only ever sees ids of 1 or more. The route name lets other actions
			// build a link to this resource.
			CanAccessO365Mailbox(exgMailboxId);
			return RespondWithCode(office365ResourceMailboxTransaction.GetResourceMailboxDetails(exgMailboxId));
		}

		/// <summary>
		///  API to Get Exchange resource Mailboxes
		/// </summary>
		/// <param name="searchDto">
		/// The Exchange search parameters object.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("")]
		[HttpGet]
		public HttpResponseMessage GetAllExchangeResourceMailboxs([FromUri] O365ResourceMailboxSearchDto searchDto)
		{
		  // The search criteria are bound from the query string because of FromUri, so a GET with
		  // no body still supplies them.
		  searchDto = searchDto ?? new O365ResourceMailboxSearchDto();
		  if (searchDto.OrganizationId > 0)
		  	CanAccessO365Organization(searchDto.OrganizationId);
		  else if (!IsHost)
		  	return ReplyForbidden();
		  return RespondWithCode(office365ResourceMailboxTransaction.GetAllO365ResourceMailboxes(searchDto));
		}

		/// <summary>
		/// API to delete an Exchange resource mailbox.
		/// </summary>
		/// <param name="exgMailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[HttpDelete]
		[Audit("Office365ResourceMailbox",
			   "DeleteExchangeResourceMailbox",
			   "exgMailboxId",
			   "")]
		[Route("{exgMailboxId:int:min(1)}")]
		public HttpResponseMessage DeleteExchangeResourceMailbox(int exgMailboxId)
		{
		   // The audit key is exgMailboxId, the same name as the route parameter, so the audit
		   // record carries the id of the mailbox being deleted.
		   CanAccessO365Mailbox(exgMailboxId);
		   office365ResourceMailboxTransaction.GetResourceMailboxDetails(exgMailboxId);
		   return RespondWithCode(office365MailboxTransaction.DeleteO365Mailbox(exgMailboxId, ApiUserId));
		}

		/// <summary>
		/// API to enable archive in Exchange Resouce mailboxes.
		/// </summary>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Audit("Office365ResourceMailbox",
			 "AddArchiveResourceMailbox",
			 "mailboxId",
			 "")]
		[HttpPost]
		[Route("{mailboxId:int:min(1)}/archive-mailbox")]
		[ValidateModel]
		public HttpResponseMessage AddArchiveResourceMailbox(int mailboxId
			, CreateArchiveMailboxDto arcMbxDet)
		{
		  // This action shares its route with the GET below and is told apart only by the HTTP
		  // verb. The mailbox id comes from the route and the archive details from the body.
		  CanAccessO365Mailbox(mailboxId);
		  arcMbxDet.MailboxId = mailboxId;
		  return RespondWithCode(office365MailboxTransaction.AddArchiveMailbox(arcMbxDet));
		}

		/// <summary>
		/// API to Get Archive mailbox Settings for Exchange Resource mailboxes.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/archive-mailbox")]
		[HttpGet]
		public HttpResponseMessage GetArchiveResourceMailboxSettings(int mailboxId)
		{
		   CanAccessO365Mailbox(mailboxId);
		   return RespondWithCode(office365MailboxTransaction.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = mailboxId }));
		}

		/// <summary>
		/// API to Enable or Disable archive in Exchange Resource mailboxes.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Audit("Office365ResourceMailbox",
			   "UpdateArchiveResourceMailboxStatus",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/archive-mailbox/enable-disable")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage UpdateArchiveResourceMailboxStatus(int mailboxId, UpdateArchiveMailboxStatusDto arcMbxDet)
		{
		  // The enable-disable segment keeps this PUT apart from the archive POST and GET on the
		  // parent route.
		  CanAccessO365Mailbox(mailboxId);
		  arcMbxDet.MailboxId = mailboxId;
		  return RespondWithCode(office365MailboxTransaction.UpdateArchiveMailboxStatus(arcMbxDet));
		}
        
		/// <summary>
		/// API to update Exchange Resource mailbox general properties.
		/// </summary>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Audit("Office365ResourceMailbox",
			   "UpdateExchangeResourceMailboxGeneralProperties",
			   "exgMailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/general-properties")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage UpdateExchangeResourceMailboxGeneralProperties(int mailboxId,
		UpdateUserGeneralPropertiesDto input)
		{
		  // This route's parameter is named mailboxId, but the audit key names exgMailboxId.
		  CanAccessO365Mailbox(mailboxId);
		  input.MailboxId = mailboxId;
		  return RespondWithCode(office365MailboxTransaction.UpdateUserMailboxGeneralProperties(input));
		}

		/// <summary>
		/// API to Get Exchange resource mailbox general properties.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/general-properties", Name = "GetOffice365ResourceMailboxGeneralProperties")]
		[HttpGet]
		public HttpResponseMessage GetOffice365ResourceMailboxGeneralProperties(int mailboxId)
		{
		   CanAccessO365Mailbox(mailboxId);
		   return RespondWithCode(office365MailboxTransaction.GetUserMailboxGeneralProperties(mailboxId));
		}
		/// <summary>
		/// API to Get Advanced properties for Exchange Resource mailboxes.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/advanced-properties", Name = "GetOffice365ResourceMailboxAdvancedProperties")]
		[HttpGet]
		public HttpResponseMessage GetOffice365ResourceMailboxAdvancedProperties(int mailboxId)
		{
		CanAccessO365Mailbox(mailboxId);
		return RespondWithCode(office365MailboxTransaction.GetUserMailboxAdvancedProperties(mailboxId));
		}

		/// <summary>
		/// API to update advanced properties for Exchange Resource mailboxes.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/advanced-properties")]
		[Audit("Office365ResourceMailbox",
			   "UpdateExchangeResourceMailboxAdvancedProperties",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[HttpPut]
		public HttpResponseMessage UpdateExchangeResourceMailboxAdvancedProperties(int mailboxId,
		UserMailboxAdvancedPropertiesDto input)
		{
		   CanAccessO365Mailbox(mailboxId);
		   input.MailboxId = mailboxId;
		   return RespondWithCode(office365ResourceMailboxTransaction.UpdateResourceMailboxAdvancedProperties(input));
		}
		/// <summary>
		/// API to Get Resource mailbox email Addresses.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/email-addresses")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxEmailAddresses(int mailboxId)
		{
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365MailboxTransaction.GetUserEmailAddresses(mailboxId));
		}

		/// <summary>
		/// API to add Resource mailbox email addresses.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxEmailAddresses",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/email-addresses")]
		[HttpPost]
		public HttpResponseMessage AddResourceMailboxEmailAddresses(int mailboxId, AddUserMailboxEmailAddressDto mbxDet)
		{
			// POST, DELETE and PUT on email-addresses share one route and are told apart only by
			// the verb, so changing a verb changes which action a request reaches.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.AddUserEmailAddresses(mbxDet));
		}

		/// <summary>
		/// API to remove Resource mailbox email addresses.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "DeleteResourceMailboxEmailAddresses",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/email-addresses")]
		[HttpDelete]
		public HttpResponseMessage DeleteResourceMailboxEmailAddresses(int mailboxId,
		[FromUri] DeleteUserMailboxEmailAddressDto mbxDet)
		{
			// The addresses to remove are bound from the query string because of FromUri. The
			// other DELETE actions in this controller read their lists from the body.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.DeleteUserEmailAddresses(mbxDet));
		}

		/// <summary>
		/// API to set the primary email address for the Exchange Resource mailbox.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Audit("Office365ResourceMailbox",
			 "SetPrimaryEmailAddresses",
			 "mailboxId",
			 "")]
		[Route("{mailboxId:int:min(1)}/email-addresses")]
		[ValidateModel]
		[HttpPut]
		public HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, SetPrimaryEmailAddressDto mbxDet)
		{
			// PUT on this route sets the primary address, while POST adds addresses.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.SetPrimaryEmailAddress(mbxDet));
		}
		/// <summary>
		/// API to Get Resource mailbox SendOnBehalf users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/send-on-behalf")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxSendOnBehalfUsers(int mailboxId)
		{
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365MailboxTransaction.GetUserSendOnBehalfUsers(mailboxId));
		}

		/// <summary>
		/// API to add Resource mailbox SendOnBehalf users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[HttpPut]
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxSendOnBehalfUsers",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/send-on-behalf")]
		[ValidateModel]
		public HttpResponseMessage AddResourceMailboxSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto mbxDet)
		{
			// Adding senders on behalf uses PUT on the same route that DELETE uses for removal.
			// Both take an ExchangeRecipientListDto.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.AddUserSendOnBehalfUsers(mbxDet));
		}

		/// <summary>
		/// API to remove Resource mailbox SendOnBehalf users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxSendOnBehalfUsers",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/send-on-behalf")]
		[ValidateModel]
		[HttpDelete]
		public HttpResponseMessage RemoveResourceMailboxSendOnBehalfUsers(int mailboxId,
		[FromBody] ExchangeRecipientListDto mbxDet)
		{
			// FromBody makes this DELETE read its recipient list from the request body, so a
			// client must send one for model validation to pass.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.RemoveUserSendOnBehalfUsers(mbxDet));
		}
		/// <summary>
		/// API to get Resource mailbox Accepted senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/accepted-senders")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxAcceptedSenders(int mailboxId)
		{
		   CanAccessO365Mailbox(mailboxId);
		   return RespondWithCode(office365MailboxTransaction.GetUserAcceptedSenders(mailboxId));
		}
		/// <summary>
		/// API to add Resource mailbox Accepted senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxAcceptedSenders",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/accepted-senders")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddResourceMailboxAcceptedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
		{
			// Accepted and rejected senders follow the same verb pattern: PUT adds, DELETE with a
			// body removes, and GET lists.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.AddUserAcceptedSenders(mbxDet));
		}
		/// <summary>
		/// API to remove Resource mailbox Accepted senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxAcceptedSenders",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/accepted-senders")]
		[HttpDelete]
		[ValidateModel]
		public HttpResponseMessage RemoveResourceMailboxAcceptedSenders(int mailboxId,
		[FromBody] ExchangeRecipientListDto mbxDet)
		{
		   CanAccessO365Mailbox(mailboxId);
		   mbxDet.MailboxId = mailboxId;
		   return RespondWithCode(office365MailboxTransaction.RemoveUserAcceptedSenders(mbxDet));
		}
		/// <summary>
		/// API to Get Resource mailbox Rejected senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/rejected-senders")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxRejectedSenders(int mailboxId)
		{
		    CanAccessO365Mailbox(mailboxId);
		    return RespondWithCode(office365MailboxTransaction.GetUserRejectedSenders(mailboxId));
		}

		/// <summary>
		/// API to add Resource mailbox Rejected senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxRejectedSenders",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/rejected-senders")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddResourceMailboxRejectedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
		{
		   CanAccessO365Mailbox(mailboxId);
		   mbxDet.MailboxId = mailboxId;
		   return RespondWithCode(office365MailboxTransaction.AddUserRejectedSenders(mbxDet));
		}
		/// <summary>
		/// API to remove Resource mailbox Rejected senders.
		/// </summary>
		/// <param name="mailboxId">
		/// The Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxRejectedSenders",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/rejected-senders")]
		[HttpDelete]
		[ValidateModel]
		public HttpResponseMessage RemoveResourceMailboxRejectedSenders(int mailboxId,
		[FromBody] ExchangeRecipientListDto mbxDet)
		{
		  CanAccessO365Mailbox(mailboxId);
		  mbxDet.MailboxId = mailboxId;
		  return RespondWithCode(office365MailboxTransaction.RemoveUserRejectedSenders(mbxDet));
		}
		/// <summary>
		/// API to Get Resource mailbox Full access permission users.
		/// </summary>
		/// <param name="mailboxId">
		/// The resource mailbox id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/full-access-permissions")]
		[HttpGet]
		public HttpResponseMessage GetUserFullAccessPermission(int mailboxId)
		{
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365MailboxTransaction.GetUserFullAccessPermission(mailboxId));
		}

		/// <summary>
		/// API to add Resource mailbox Full access permission users.
		/// </summary>
		/// <param name="mailboxId">
		/// The resource mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddUserFullAccessPermission",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/full-access-permissions")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
		{
			// Full access and send-as grants also use PUT to add and DELETE with a body to remove,
			// each keyed by the route mailbox id.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.AddUserFullAccessPermission(mbxDet));
		}
		/// <summary>
		/// API to remove Resource mailbox Full access permission users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource mailbox id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveUserFullAccessPermission",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/full-access-permissions")]
		[HttpDelete]
		[ValidateModel]
		public HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId,
		[FromBody] ExchangeRecipientListDto mbxDet)
		{
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.RemoveUserFullAccessPermission(mbxDet));
		}
		/// <summary>
		/// API to add Resource mailbox SendAs users permissions.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddUserSendAsPermission",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/send-as-permissions")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
		{
		   CanAccessO365Mailbox(mailboxId);
		   mbxDet.MailboxId = mailboxId;
		   return RespondWithCode(office365MailboxTransaction.AddUserSendAsPermission(mbxDet));
		}

		/// <summary>
		/// API to remove Resource mailbox SendAs permissions users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveUserSendAsPermission",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/send-as-permissions")]
		[HttpDelete]
		[ValidateModel]
		public HttpResponseMessage RemoveUserSendAsPermission(int mailboxId,
		[FromBody] ExchangeRecipientListDto mbxDet)
		{
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.RemoveUserSendAsPermission(mbxDet));
		}
		/// <summary>
		/// API to get Resource mailbox Sendas permission users
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/send-as-permissions")]
		[HttpGet]
		public HttpResponseMessage GetUserSendAsPermission(int mailboxId)
		{
		 CanAccessO365Mailbox(mailboxId);
		 return RespondWithCode(office365MailboxTransaction.GetUserSendAsPermission(mailboxId));
		}
        
		/// <summary>
		/// API to Get Resource mailbox forwarding address users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/forwarding-address")]
		[HttpGet]
		public HttpResponseMessage GetUserForwardingAddress(int mailboxId)
		{
		CanAccessO365Mailbox(mailboxId);
		return RespondWithCode(office365MailboxTransaction.GetUserForwardingAddress(mailboxId));
		}
		/// <summary>
		/// API to update Resource mailbox forwarding address.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "UpdateUserForwardingAddress",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/forwarding-address")]
		[HttpPut]
		public HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto mbxDet)
		{
			// Forwarding has no DELETE on this route, so PUT is the only way to change it here.
			CanAccessO365Mailbox(mailboxId);
			mbxDet.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.UpdateUserForwardingAddress(mbxDet));
		}

		/// <summary>
		/// API to Get Resource mailbox statistics.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The  <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/stats")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxStatistics(int mailboxId)
		{
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365MailboxTransaction.GetUserStatistics(mailboxId));
		}

		/// <summary>
		/// API to add Resource mailbox delegates.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddDelegatesForResourceMailbox",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/delegates")]
		[HttpPut]
		public HttpResponseMessage AddDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input)
		{
			// Delegates and the booking policy user lists all take an ExchangeRecipientListDto, so
			// one body shape serves every add and remove call.
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365ResourceMailboxTransaction.AddDelegatesForResourceMailbox(input));
		}
		/// <summary>
		/// API to fetch resource mailbox list of delegates.
		/// </summary>
		/// <param name="mailboxId">
		/// The exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/delegates")]
		[HttpGet]
		public HttpResponseMessage GetDelegatesForResourceMailbox(int mailboxId)
		{
		  CanAccessO365Mailbox(mailboxId);
		  return RespondWithCode(office365ResourceMailboxTransaction.GetDelegatesForResourceMailbox(mailboxId));
		}
    
		/// <summary>
		/// API to Remove Resource mailbox delegates.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveDelegatesForResourceMailbox",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/delegates")]
		[HttpDelete]
		public HttpResponseMessage RemoveDelegatesForResourceMailbox(int mailboxId,
		[FromBody] ExchangeRecipientListDto input)
		{
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365ResourceMailboxTransaction.RemoveDelegatesForResourceMailbox(input));
		}
		/// <summary>
		/// API to add Exchange resource mailboxes bookinpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxBookInPolicyRequest",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/book-in-policy-users")]
		[HttpPut]
		[ValidateModel]

		public HttpResponseMessage AddResourceMailboxBookInPolicyRequest(int mailboxId, ExchangeRecipientListDto input)
		{
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365ResourceMailboxTransaction.AddResourceMailboxBookInPolicyRequest(input));
		}

		/// <summary>
		/// API to fetch Exchange resource mailbox bookinpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/book-in-policy-users")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxBookInPolicyUsers(int mailboxId)
		{
		  CanAccessO365Mailbox(mailboxId);
		  return RespondWithCode(office365ResourceMailboxTransaction.GetResourceMailboxBookInPolicyUsers(mailboxId));
		}
		/// <summary>
		/// API to remove Exchange resource mailbox bookinpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxBookInPolicyUsers",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/book-in-policy-users")]
		[HttpDelete]
		public HttpResponseMessage RemoveResourceMailboxBookInPolicyUsers(int mailboxId,
		[FromBody] ExchangeRecipientListDto input)
		{
		   CanAccessO365Mailbox(mailboxId);
		   input.MailboxId = mailboxId;
		   return RespondWithCode(office365ResourceMailboxTransaction.RemoveResourceMailboxBookInPolicyUsers(input));
		}

		/// <summary>
		/// API to add Exchange resource mailbox requestinpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxRequestInPolicyUsers",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/request-in-policy-users")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input)
		{
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365ResourceMailboxTransaction.AddResourceMailboxRequestInPolicyUsers(input));
		}
		/// <summary>
		/// API to fetch resource mailbox request inpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/request-in-policy-users")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxRequestInPolicyUsers(int mailboxId)
		{
		  CanAccessO365Mailbox(mailboxId);
		  return RespondWithCode(office365ResourceMailboxTransaction.GetResourceMailboxRequestInPolicyUsers(mailboxId));
		}
		/// <summary>
		/// API to remove resource mailbox requestinpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxRequestInPolicyUsers",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/request-in-policy-users")]
		[HttpDelete]
		public HttpResponseMessage RemoveResourceMailboxRequestInPolicyUsers(int mailboxId,
		[FromBody] ExchangeRecipientListDto input)
		{
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365ResourceMailboxTransaction.RemoveResourceMailboxRequestInPolicyUsers(input));
		}
		/// <summary>
		/// API to add resource mailbox requestoutpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Mailbox Id.
		/// </param>

		[Audit("Office365ResourceMailbox",
			   "AddResourceMailboxOutPolicyUsers",
			   "mailboxId",
			   "")]
		[Route("{mailboxId:int:min(1)}/request-out-policy-users")]
		[HttpPut]
		[ValidateModel]
		public HttpResponseMessage AddResourceMailboxOutPolicyUsers(int mailboxId, ExchangeRecipientListDto input)
		{
		    CanAccessO365Mailbox(mailboxId);
		    input.MailboxId = mailboxId;
		    return RespondWithCode(office365ResourceMailboxTransaction.AddResourceMailboxOutPolicyUsers(input));
		}
		/// <summary>
		/// API to fetch resource mailbox request out policy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Resource Mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/request-out-policy-users")]
		[HttpGet]
		public HttpResponseMessage GetResourceMailboxOutPolicyUsers(int mailboxId)
		{
		 CanAccessO365Mailbox(mailboxId);
		 return RespondWithCode(office365ResourceMailboxTransaction.GetResourceMailboxOutPolicyUsers(mailboxId));
		}
		/// <summary>
		/// API to remove resource mailbox requestoutpolicy users.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange Mailbox Id.
		/// </param>
		[Audit("Office365ResourceMailbox",
			   "RemoveResourceMailboxOutPolicyUsers",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/request-out-policy-users")]
		[HttpDelete]
		public HttpResponseMessage RemoveResourceMailboxOutPolicyUsers(int mailboxId,
		[FromBody] ExchangeRecipientListDto input)
		{
		  CanAccessO365Mailbox(mailboxId);
		  input.MailboxId = mailboxId;
		  return RespondWithCode(office365ResourceMailboxTransaction.RemoveResourceMailboxOutPolicyUsers(input));
		}
		/// <summary>
		/// API to Update Exchange resource mailbox polciy settings.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/resource-mailbox-policy-settings")]
		[Audit("Office365ResourceMailbox",
			   "UpdateResourceMaiboxPolicySettings",
			   "exgMailboxId",
			   "")]
		[ValidateModel]
		[HttpPut]
		public HttpResponseMessage UpdateResourceMaiboxPolicySettings(int mailboxId,
		ResourceMailboxPropertiesDto input)
		{
		  // The audit key names exgMailboxId, while this route's parameter is mailboxId.
		  CanAccessO365Mailbox(mailboxId);
		  input.MailboxId = mailboxId;
		  return RespondWithCode(office365ResourceMailboxTransaction.UpdateResourceMaiboxPolicySettings(input));
		}
		/// <summary>
		/// API to fetch resource mailbox policy settings.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/resource-mailbox-policy-settings", Name = "GetOffice365ResourceMaiboxPolicySettings")]
		[HttpGet]
		public HttpResponseMessage GetOffice365ResourceMaiboxPolicySettings(int mailboxId)
		{
			// This route name is used for link generation and must stay unique across the
			// application.
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365ResourceMailboxTransaction.GetResourceMaiboxPolicySettings(mailboxId));
		}

		/// <summary>
		/// API to get list of Exchange resource mailboxes memberships.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		/// <returns>
		/// The <see cref="HttpResponseMessage"/>
		/// </returns>
		[Route("{mailboxId:int:min(1)}/memberships")]
		[HttpGet]
		public HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId)
		{
			CanAccessO365Mailbox(mailboxId);
			return RespondWithCode(office365MailboxTransaction.GetAllListsOfUserMailbox(mailboxId));
		}

		/// <summary>
		/// API to associate one or many Exchange lists with a resource mailbox.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		/// <param name="input">
		/// It contains an array of exchange list identities.
		/// </param>
		[Audit("Office365Mailbox",
			   "AddUserMailboxToList",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/memberships")]
		[HttpPut]
		public HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input)
		{
			// These membership actions are audited under the Office365Mailbox category, not under
			// Office365ResourceMailbox like the rest of this controller.
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.AddUserMailboxToList(input));
		}
		/// <summary>
		/// API to Remove Exchange resource mailbox from one or many lists.
		/// </summary>
		/// <param name="mailboxId">
		/// The Exchange resource mailbox Id.
		/// </param>
		[Audit("Office365Mailbox",
			   "RemoveUserMailboxFromList",
			   "mailboxId",
			   "")]
		[ValidateModel]
		[Route("{mailboxId:int:min(1)}/memberships")]
		[HttpDelete]
		public HttpResponseMessage RemoveUserMailboxFromList(int mailboxId,
		[FromBody] ExchangeRecipientListDto input)
		{
			// The lists to leave are read from the request body, the same as the add call.
			CanAccessO365Mailbox(mailboxId);
			input.MailboxId = mailboxId;
			return RespondWithCode(office365MailboxTransaction.RemoveUserMailboxFromList(input));
		}

	}
}
