namespace BRARENEX.Workflow.Apis.Controllers
{
	using AutoMapper;
	using Common.Helpers;
	using BRARENEX.Workflow.Apis.Attributes.Filters;
	using BRARENEX.Workflow.Apis.Models.Exchange;
	using BRARENEX.Workflow.Apis.Models.ExchangeServer;
	using BRARENEX.Workflow.Apis.Transactions.Interfaces;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using System.Net.Http;
	using System.Web.Http;

	/// <summary>
	/// Listing all api controllers for ExchangePublicFolder
	/// </summary>
	[ValidateRights]
	[RoutePrefix("exchange/public-folders")]
	public class ExchangePublicFolderController : BaseController
	{
		private readonly IUserPermissionsTransaction _userPermissionsTransaction;
		private readonly IExchangeMailDomainTransaction _mailDomainTransaction;
		private readonly IExchangePublicFolderTransaction _exgPublicFolderTransaction;
		private readonly IQueuedOperationTransaction _queuedOperationTransaction;
		private readonly IOrganizationTransaction _orgTransaction;

		/// <summary>
		/// ExchangePublicFolder controller constructor
		/// </summary>
		/// <param name="organizationTransaction"></param>
		/// <param name="mailDomainTransaction"></param>
		/// <param name="userPermTransaction"></param>
		/// <param name="exgPublicFolderTransaction"></param>
		/// <param name="queuedOperationTransaction"></param>
		public ExchangePublicFolderController(IOrganizationTransaction organizationTransaction,
			IExchangeMailDomainTransaction mailDomainTransaction,
			IUserPermissionsTransaction userPermTransaction,
			IExchangePublicFolderTransaction exgPublicFolderTransaction,
			IQueuedOperationTransaction queuedOperationTransaction)
		{
			this._orgTransaction = organizationTransaction;
			this._mailDomainTransaction = mailDomainTransaction;
			this._userPermissionsTransaction = userPermTransaction;
			this._exgPublicFolderTransaction = exgPublicFolderTransaction;
			this._queuedOperationTransaction = queuedOperationTransaction;
		}

		/// <summary>
		/// Get all exchange public folders
		/// </summary>
		/// <param name="searchDto"></param>
		/// <returns>
		/// StatusCode: 200
		///	Content:
		///		{
		///			Id: int,
		///			OrganizationId: int,
		///			OrganizationName: string,
		///			PFName: string,
		///			MailEntityAddress: string,
		///			IsLitigationHold: bool,
		///			ModifiedBy: int,
		///			LastModified: datetime, yyyy-MM-ddTHH:mm:ssZ
		///		}
		/// </returns>
		[HttpGet]
		[Route("")]
		[ValidateModel]
		public HttpResponseMessage GetAllExchangePublicFolders([FromUri] ExchangePublicFolderSearchDto searchDto)
		{
			var key = string.Format("{0}_{1}_{2}", nameof(GetAllExchangePublicFolders), ApiUserIdentity.UserId, searchDto.ToJson().ToMd5());
			var opResult = CacheHelper.GetFromCache(key, searchDto.CacheTimeout, () =>
			{
				var pfSearchCriteria = searchDto.ToSearchCriteria(ApiUserIdentity);
				var pfDomains = _exgPublicFolderTransaction.GetAllExchangePublicFolders(pfSearchCriteria);

				var pfDomainList = Mapper.Map<List<ExchangePublicFolderDto>>(pfDomains);

				return pfDomainList;
			});

			var result = new ApiPagedResultDto<ExchangePublicFolderDto>(Request, opResult);
			return Request.CreateOkResponse(result);
		}

		/// <summary>
		/// Add exchange public folders
		/// </summary>
		/// <param name="input"></param>
		/// <returns>
		/// StatusCode: 201
		/// StatusCode: 200 - Warning
		///	
		/// </returns>
		[HttpPost]
		[Route("")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "AddExchangePublicFolder", "", "input.PFName")]
		public HttpResponseMessage AddExchangePublicFolder(ExchangePublicFolderDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();
			if (isExternalRequest)
				return Request.CreateWarningResponse("Forbidden to access this resource.");

			// validate org
			var orgInDb = _orgTransaction.GetOrganization(input.OrganizationId);
			if (orgInDb == null)
				return Request.CreateWarningResponse("Invalid organization id!");

			if (string.IsNullOrWhiteSpace(input.PFName))
				return Request.CreateWarningResponse("Invalid Public Folder name!");

			// check if domain is valid and can be added. domain must contain atleast one period
			// valid input domain should be of below format
			// root@contoso.com
			if (input.PFName.IndexOf("@") < 1)
			{
				return Request.CreateWarningResponse("Public Folder name should be specified as alias@domainname.com");
			}

			// check whether exchange license quota is available for the organization
			var hasLicAvail = _orgTransaction.HasServicePlanQuotaAvail(orgInDb.Id, ConstantHelper.PlanService.Exchange);
			if (hasLicAvail == false)
				return Request.CreateWarningResponse("License is not available to add public folders!");

			// create public folder in exchange server
			var xsClient = new ExchangeServerClient(_exgPublicFolderTransaction);
			xsClient.AddPublicFolder(input);

			// save public folder in api database - as of now we are not adding to api db
			// as most of the information will be changed by ws service(exchange-sync)
			// hence we will save the same only when the mbx details are updated
			// if the original data changes on exchange server, the same will not rewflect in 
			// hub unless we manually add a sync operation to update from exchange
			return Request.CreateResponse(HttpStatusCode.Created);
		}

		/// <summary>
		/// Gets the public folder individual details
		/// </summary>
		/// <param name="publicFolderId">Public folder Id</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	{
		///		Id: int,
		///		OrganizationId: int,
		///		PFName: string, max:64
		///		PFAlias: string, max: 64
		///		ForwardingType: int,
		///		ForwardingEmailAddressId: int,
		///		ForwardingEmailAddress: string,
		///		IsExternalForwardingEnabled: bool,
		///		IsHidden: bool,
		///		IsMailEnabled: true,
		///		DeliverToMailboxAndForward: false,
		///		IssueWarningQuota: null,
		///		ProhibitSendQuota: null,
		///		ProhibitSendReceiveQuota: null,
		///		UseDatabaseQuotaDefaults: true,
		///		UseDatabaseRetentionDefaults: true,
		///		RetainDeletedItemsFor: 14,
		///		IAmSysGen: false,
		///		ExchangeDomainId: 3,
		///		MailEntityAddress: string,
		///	},
		/// 404 - if public folder not found
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}", Name = "GetExchangePublicFolderDetails")]
		public HttpResponseMessage GetExchangePublicFolderDetails(int publicFolderId)
		{
			// source object
			// public folder using public folder id
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			// validate public folder id
			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.NotFound,
					"No record found for specified public folder id: " + publicFolderId);

			// mail domain
			var exgDomain = _mailDomainTransaction.GetExchangeDomain(publicFolderInDb.ExchangeDomainId);

			// forwarding email address
			string forwardingEmailAddress = _exgPublicFolderTransaction
				.GetPrimaryExchRecipientEmailAddress(publicFolderInDb.ForwardingEmailAddressId ?? 0);

			// get all recipients for this public folder
			var arrUserEmailAddresses = _exgPublicFolderTransaction
				.GetAllExchRecipientsOfPublicFolder(publicFolderInDb.Id);

			string sPrimaryEmailAddr = arrUserEmailAddresses.FirstOrDefault(r => r.IsPrimary == true)?.EmailAddress.ToString();

			//get mailbox plan details
			var mbxPlanDet = _exgPublicFolderTransaction.GetMailboxPlanDetails(publicFolderInDb.MailboxPlanId);

			// create public folder response object
			var pfDto = Mapper.Map<ExchangePublicFolderDetailsDto>(publicFolderInDb);
			pfDto.ExchangeDomain = Mapper.Map<ExchangeMailDomainDto>(exgDomain);
			pfDto.ForwardingEmailAddress = forwardingEmailAddress;
			pfDto.EmailAddresses = arrUserEmailAddresses
				.Select(Mapper.Map<ExchangeRecipientEmailAddressDto>)
				.ToList();
			pfDto.PrimaryEmailAddress = sPrimaryEmailAddr;
			pfDto.ApplyLitigationHoldSettings = (mbxPlanDet == null) ? false : mbxPlanDet.ApplyLitigationHoldSettings;

			return Request.CreateOkResponse(pfDto);
		}

		/// <summary>
		/// Delete exchange public folder given public folder id
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <returns>
		/// Status Code: 200
		///	Content: true
		/// </returns>
		[HttpDelete]
		[Route("{publicFolderId:int:min(1)}")]
		[Audit("ExchangePublicFolder", "DeleteExchangePublicFolder", "publicFolderId", "")]
		public HttpResponseMessage DeleteExchangePublicFolder(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			if (isExternalRequest && _exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (PublicFolder Id: {publicFolderId}).");

			// delete public folder from exchange server
			// an exception is thrown if the deletion fails on exchange
			var xsClient = new ExchangeServerClient(_exgPublicFolderTransaction);
			xsClient.RemoveExchangePublicFolder(publicFolderId);

			return Request.CreateOkResponse(true);
		}

		/// <summary>
		/// Update exchange public folders advance properties
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="input"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///			Id: int,
		///			OrganizationId: int,
		///			OrganizationName: string,
		///			RecipientName: string,
		///		}
		///	Warning - 200
		///		Public folder id not found
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/advanced-properties")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "UpdateExchangePublicFolderGeneralProperties", "publicFolderId", "")]
		public HttpResponseMessage UpdateExchangePublicFolderAdvancedProperties(int publicFolderId,
			ExchangePublicFolderGeneralPropertiesDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// check public folder id
			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);
			if (pubFolderInDb == null)
				return Request.CreateWarningResponse($"Mailbox id ({publicFolderId}) not found.");

			// set the provided value
			pubFolderInDb.Name = input.PFName;
			pubFolderInDb.Alias = input.PFAlias;

			// save the same in database
			_exgPublicFolderTransaction.SaveExchPublicFolders(pubFolderInDb);

			// return public folder advanced properties
			var pfGenDet = Mapper.Map<ExchangePublicFolderAdvancedPropertiesDto>(pubFolderInDb);

			return Request.CreateOkResponse(pfGenDet);
		}

		/// <summary>
		/// Get exchange public folder advance properties 
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///		}
		///	Warning - 200
		///		Invalid public folder id
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/advanced-properties", Name = "GetExchangePublicFolderAdvancedProperties")]
		public HttpResponseMessage GetExchangePublicFolderAdvancedProperties(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);
			if (pubFolderInDb == null)
				return Request.CreateWarningResponse($"Invlaid pblic folder id ({publicFolderId}) specified.");

			// return public folder details
			var pfDto = Mapper.Map<ExchangePublicFolderAdvancedPropertiesDto>(pubFolderInDb);

			return Request.CreateOkResponse(pfDto);
		}

		/// <summary>
		/// Update exchange public folders general properties
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="input"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///			Id: int,
		///			PFName: string,
		///			PFAlias: string,
		///			IsHidden: bool,
		///			IsMailEnabled: bool,
		///			IsExternalForwardingEnabled: bool,
		///		}
		///	Warning - 200
		///		Public folder id not found
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/general-properties")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "UpdateExchangePublicFolderAdvancedProperties", "publicFolderId", "")]
		public HttpResponseMessage UpdateExchangePublicFolderGeneralProperties(int publicFolderId,
			ExchangePublicFolderAdvancedPropertiesDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// check public folder id
			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);
			if (pubFolderInDb == null)
				return Request.CreateWarningResponse($"Mailbox id ({publicFolderId}) not found.");

			// set the provided value
			pubFolderInDb.Name = input.PFName;
			pubFolderInDb.Alias = input.PFAlias;
			pubFolderInDb.IsHidden = input.IsHidden;
			pubFolderInDb.IsMailEnabled = input.IsMailEnabled;
			pubFolderInDb.IsExternalForwardingEnabled = input.IsExternalForwardingEnabled;

			// save the same in database
			_exgPublicFolderTransaction.SaveExchPublicFolders(pubFolderInDb);

			// return public folder general properties
			var pfGenDet = Mapper.Map<ExchangePublicFolderGeneralPropertiesDto>(pubFolderInDb);

			return Request.CreateOkResponse(pfGenDet);
		}

		/// <summary>
		/// Get exchange public folder general properties
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///		}
		///	Warning - 200
		///		Invalid public folder id
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/general-properties", Name = "GetExchangePublicFolderGeneralProperties")]
		public HttpResponseMessage GetExchangePublicFolderGeneralProperties(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);
			if (pubFolderInDb == null)
				return Request.CreateWarningResponse($"Invlaid pblic folder id ({publicFolderId}) specified.");

			// return public folder details
			ExchangePublicFolderGeneralPropertiesDto pfDto = Mapper.Map<ExchangePublicFolderGeneralPropertiesDto>(pubFolderInDb);

			return Request.CreateOkResponse(pfDto);
		}

		/// <summary>
		/// Get exchange public folder permissions
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///		}
		///	403 (Forbidden) if the public folder is not accessible
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/permissions", Name = "GetExchangePublicFolderPermissions")]
		public HttpResponseMessage GetExchangePublicFolderPermissions(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
				$"Forbidden to access this resource (PublicFolder Id: {publicFolderId}).");

			// get all client spcific permissions for this public folder
			var arrClientPerms = new List<UpdatePFClientPermission>();

			DAL.Models.Exchange.ExchPublicFolderClientPerm[] clientPerms =
				_exgPublicFolderTransaction.GetAllExchPublicFolderClientOrgPerms(publicFolderInDb.PublicFolderId ?? 0);

			clientPerms.ToList().ForEach(clientPerm =>
			{
				// get the client details
				var clientOrg = _orgTransaction.GetOrganization(clientPerm.ClientOrgId ?? 0);

				// create the client display name
				var clientDetails = $"{clientOrg.CompanyName} - {clientOrg.ContactEmail}";

				arrClientPerms.Add(new UpdatePFClientPermission()
				{
					Id = clientPerm.Id,
					OrganizationId = clientPerm.ClientOrgId,
					ClientName = clientDetails,
					FullAccess = clientPerm.MbxFullAccess,
					PublishingEditor = clientPerm.MbxPublishingEditor,
					Owner = clientPerm.MbxOwner,
					PublishingAuthor = clientPerm.MbxPublishingAuthor,
					Editor = clientPerm.MbxEditor,
					Author = clientPerm.MbxAuthor,
					ReadOnly = clientPerm.MbxReadOnly,
					NoPermission = clientPerm.MbxNoPermission
				});
			});

			return Request.CreateOkResponse(new
			{
				PublicFolderId = publicFolderId,
				PFName = publicFolderInDb.Name,
				HasFullAccess = publicFolderInDb.HasFullAccess,
				HasPublishingEditor = publicFolderInDb.HasPublishingEditor,
				HasOwner = publicFolderInDb.HasOwner,
				HasPublishingAuthor = publicFolderInDb.HasPublishingAuthor,
				HasEditor = publicFolderInDb.HasEditor,
				HasAuthor = publicFolderInDb.HasAuthor,
				HasReadOnly = publicFolderInDb.HasReadOnly,
				HasNoPermission = publicFolderInDb.HasNoPermission,
				Clients = arrClientPerms,
				RecipientName = publicFolderInDb.Name,
			});
		}

		/// <summary>
		/// Update exchange public folder permissions
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="input"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///		{
		///		}
		///	403 (Forbidden) if the public folder or client permission is not accessible
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/permissions")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "UpdateExchangePublicFolderPermissions", "publicFolderId", "")]
		public HttpResponseMessage UpdateExchangePublicFolderPermissions(int publicFolderId, UpdatePFClientPermission input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
				$"Forbidden to access this resource (PublicFolder Id: {publicFolderId}).");

			// update the public folder self client permission - client org id = 0
			if (input.OrganizationId == 0)
			{
				// update the self permission
				publicFolderInDb.HasFullAccess = input.FullAccess != null ? input.FullAccess.Value : false;
				publicFolderInDb.HasPublishingEditor = input.PublishingEditor != null ? input.PublishingEditor.Value : false;
				publicFolderInDb.HasOwner = input.Owner != null ? input.Owner.Value : false;
				publicFolderInDb.HasPublishingAuthor = input.PublishingAuthor != null ? input.PublishingAuthor.Value : false;
				publicFolderInDb.HasEditor = input.Editor != null ? input.Editor.Value : false;
				publicFolderInDb.HasAuthor = input.Author != null ? input.Author.Value : false;
				publicFolderInDb.HasReadOnly = input.ReadOnly != null ? input.ReadOnly.Value : false;
				publicFolderInDb.HasNoPermission = input.NoPermission != null ? input.NoPermission.Value : false;

				// save the self permissions
				_exgPublicFolderTransaction.SaveExchPublicFolders(publicFolderInDb);
			}

			// update the public folder client organization permissions
			else
			{
				var clientPermInDb = _exgPublicFolderTransaction.GetExchPublicFolderClientOrgPerm(input.Id);
				if (clientPermInDb == null || !_exgPublicFolderTransaction
					.GetAllExchPublicFolderClientOrgPerms(publicFolderInDb.PublicFolderId ?? 0)
					.Any(p => p.Id == clientPermInDb.Id))
					return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
						$"Forbidden to access this resource (ExgMbxPerm Id: {input.Id}).");

				// check if there are any updates
				if (clientPermInDb.MbxFullAccess != input.FullAccess ||
					clientPermInDb.MbxPublishingEditor != input.PublishingEditor ||
					clientPermInDb.MbxOwner != input.Owner ||
					clientPermInDb.MbxPublishingAuthor != input.PublishingAuthor ||
					clientPermInDb.MbxEditor != input.Editor ||
					clientPermInDb.MbxAuthor != input.Author ||
					clientPermInDb.MbxReadOnly != input.ReadOnly ||
					clientPermInDb.MbxNoPermission != input.NoPermission
					)
				{
					clientPermInDb.MbxFullAccess = input.FullAccess;
					clientPermInDb.MbxPublishingEditor = input.PublishingEditor;
					clientPermInDb.MbxOwner = input.Owner;
					clientPermInDb.MbxPublishingAuthor = input.PublishingAuthor;
					clientPermInDb.MbxEditor = input.Editor;
					clientPermInDb.MbxAuthor = input.Author;
					clientPermInDb.MbxReadOnly = input.ReadOnly;
					clientPermInDb.MbxNoPermission = input.NoPermission;

					// save the same
					_exgPublicFolderTransaction.SaveExchPublicFolderClientOrgPerm(clientPermInDb);
				}
			}

			return Request.CreateOkResponse(new DataTransObject("102"));
		}

		/// <summary>
		/// Get accepted mail senders for give public folder
		/// </summary>
		/// <param name="publicFolderId">Public folder id</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	[
		///		{
		///			"Id": int,
		///			"RecipientType": string,
		///			"RecipientTypeDescription": string,
		///			"Name": string, - display name
		///			"Alias": string,
		///			"FirstName": string,
		///			"LastName": string,
		/// }
		///	]
		///	403 (Forbidden) if the public folder is not accessible
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/accepted-senders")]
		[ValidateModel]
		public HttpResponseMessage GetPublicFolderAcceptedSenders(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// validate security
			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (Exchange Public Folder Id:{publicFolderId}).");

			// retreive the accepted senders for this public folder
			var acceptedSenders = _exgPublicFolderTransaction
				.GetAllExchangePublicFolderAcceptedSenders(publicFolderInDb.PublicFolderId.Value);

			var acceptedSendersList = Mapper.Map<List<ExchangeRecipientDto>>(acceptedSenders);

			return Request.CreateOkResponse(acceptedSendersList);
		}

		/// <summary>
		/// Add accepted senders for given public folder
		/// </summary>
		/// <param name="publicFolderId">Public folder id</param>
		/// <param name="input">recipients to be added</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	'[
		///		{
		///			"Id": int,
		///			"RecipientType": string,
		///			"RecipientTypeDescription": string,
		///			"Name": string, - display name
		///			"Alias": string,
		///			"FirstName": string,
		///			"LastName": string,
		/// }
		///	]'
		///	403 (Forbidden) if the public folder is not accessible
		///	Warning - 200 if no valid recipient is specified
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/accepted-senders")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "AddPublicFolderAcceptedSenders", "publicFolderId", "")]
		public HttpResponseMessage AddPublicFolderAcceptedSenders(int publicFolderId, ExchangeRecipientListDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (pubFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Invalid Exchange Public Folder id ({publicFolderId}) specified or the resource does not belong to you.");

			var queuedOperations = new List<DAL.Models.Exchange.QueuedOperation>();

			// loop through recipients
			input.Recipients.ForEach(pfRec =>
			{
				if (pfRec.Type == "CN" || pfRec.Type == "OU")
				{
					var mbx = _exgPublicFolderTransaction.GetExchPublicFolder(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "UV")
				{
					var mbx = _exgPublicFolderTransaction.GetUnifiedGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "UnifiedGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "DL")
				{
					var mbx = _exgPublicFolderTransaction.GetDistributionGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "ExchDistributionGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
			});

			if (queuedOperations.Count == 0)
				return Request.CreateWarningResponse($"No valid mailbox aliases specified to be added as accepted senders.");

			// save the queued operations in db
			_queuedOperationTransaction.SaveQueuedOperations(queuedOperations);

			// return the updated data
			var items = _exgPublicFolderTransaction.GetAllExchangePublicFolderAcceptedSenders(pubFolderInDb.PublicFolderId.Value);

			var mailboxes = items.Select(Mapper.Map<ExchangeRecipientDto>);

			return Request.CreateOkResponse(mailboxes);
		}

		/// <summary>
		/// Remove accepted senders for given public folder
		/// </summary>
		/// <param name="publicFolderId">Public folder id</param>
		/// <param name="input">recipients to be removed</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	[
		///		{
		///			"Id": int,
		///			"RecipientType": string,
		///			"RecipientTypeDescription": string,
		///			"Name": string, - display name
		///			"Alias": string,
		///			"FirstName": string,
		///			"LastName": string,
		/// }
		///	]
		///	403 (Forbidden) if the public folder is not accessible
		///	Warning - 200 if no valid recipient is specified
		/// </returns>
		[HttpDelete]
		[Route("{publicFolderId:int:min(1)}/accepted-senders")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "RemovePublicFolderAcceptedSenders", "publicFolderId", "")]
		public HttpResponseMessage RemovePublicFolderAcceptedSenders(int publicFolderId, [FromBody] ExchangeRecipientListDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (pubFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Invalid Exchange Public Folder id ({publicFolderId}) specified or the resource does not belong to you.");

			var queuedOperations = new List<DAL.Models.Exchange.QueuedOperation>();

			// loop through recipients
			input.Recipients.ForEach(pfRec =>
			{
				if (pfRec.Type == "CN" || pfRec.Type == "OU")
				{
					var mbx = _exgPublicFolderTransaction.GetExchPublicFolder(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "UV")
				{
					var mbx = _exgPublicFolderTransaction.GetUnifiedGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "UnifiedGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "DL")
				{
					var mbx = _exgPublicFolderTransaction.GetDistributionGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "AcceptedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.AcceptedSenders).ToString(),
							Data5 = "",
							Data6 = "ExchDistributionGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
			});

			if (queuedOperations.Count == 0)
				return Request.CreateWarningResponse($"No valid mailbox aliases specified to be added as accepted senders.");

			// save the queued operations in db
			_queuedOperationTransaction.SaveQueuedOperations(queuedOperations);

			// return the updated data
			var items = _exgPublicFolderTransaction.GetAllExchangePublicFolderAcceptedSenders(pubFolderInDb.PublicFolderId.Value);

			var mailboxes = items.Select(Mapper.Map<ExchangeRecipientDto>);

			return Request.CreateOkResponse(mailboxes);
		}

		/// <summary>
		/// Get rejected mail senders for given public folder
		/// </summary>
		/// <param name="publicFolderId">Public Folder id</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	'[
		///		{
		///			"Id": int,
		///			"RecipientType": string,
		///			"RecipientTypeDescription": string,
		///			"Name": string, - display name
		///			"Alias": string,
		///			"FirstName": string,
		///			"LastName": string,
		/// }
		///	]'
		///	403 (Forbidden) if the public folder is not accessible
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/rejected-senders")]
		public HttpResponseMessage GetPublicFolderRejectedSenders(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// validate security
			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (Exchange Public Folder Id:{publicFolderId}).");

			var rejectedSenders = _exgPublicFolderTransaction
				.GetAllExchangePublicFolderRejectedSenders(publicFolderInDb.PublicFolderId.Value);

			var arrExgRejSenders = Mapper.Map<List<ExchangeRecipientDto>>(rejectedSenders);

			// hide message sizes for external requests
			if (isExternalRequest == true)
				arrExgRejSenders.ForEach(sender => sender.Size = 0);

			return Request.CreateOkResponse(arrExgRejSenders);
		}

		/// <summary>
		/// Add rejected senders for given public folder
		/// </summary>
		/// <param name="publicFolderId">Public folder Id</param>
		/// <param name="input">recipients to be added</param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///	'[
		///		{
		///			"Id": int,
		///			"RecipientType": string,
		///			"RecipientTypeDescription": string,
		///			"Name": string, - display name
		///			"Alias": string,
		///			"FirstName": string,
		///			"LastName": string,
		/// }
		///	]'
		///	403 (Forbidden) if the public folder is not accessible
		///	Warning - 200 if no valid recipient is specified
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/rejected-senders")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "AddPublicFolderRejectedSenders", "publicFolderId", "")]
		public HttpResponseMessage AddPublicFolderRejectedSenders(int publicFolderId, ExchangeRecipientListDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (pubFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Invalid Exchange Public Folder id ({publicFolderId}) specified or the resource does not belong to you.");

			var queuedOperations = new List<DAL.Models.Exchange.QueuedOperation>();

			// loop through recipients
			input.Recipients.ForEach(pfRec =>
			{
				if (pfRec.Type == "CN" || pfRec.Type == "OU")
				{
					var mbx = _exgPublicFolderTransaction.GetExchPublicFolder(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "UV")
				{
					var mbx = _exgPublicFolderTransaction.GetUnifiedGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "UnifiedGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "DL")
				{
					var mbx = _exgPublicFolderTransaction.GetDistributionGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Add).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "ExchDistributionGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
			});

			if (queuedOperations.Count == 0)
				return Request.CreateWarningResponse($"No valid mailbox aliases specified to be added as rejected senders.");

			// save the queued operations in db
			_queuedOperationTransaction.SaveQueuedOperations(queuedOperations);

			// return the updated data
			var items = _exgPublicFolderTransaction.GetAllExchangePublicFolderRejectedSenders(pubFolderInDb.PublicFolderId.Value);

			var mailboxes = items.Select(Mapper.Map<ExchangeRecipientDto>);

			return Request.CreateOkResponse(mailboxes);
		}

		/// <summary>
		/// Remove rejected senders for given public folder
		/// </summary>
		/// <param name="publicFolderId">Public folder id</param>
		/// <param name="mbxDet">recipients to be removed</param>
		/// <returns>
		///	Status Code: 200
		///	Content: updated rejected senders
		///	403 (Forbidden) if the public folder is not accessible
		///	Warning - 200 if no valid recipient is specified
		/// </returns>
		[HttpDelete]
		[Route("{publicFolderId:int:min(1)}/rejected-senders")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "RemovePublicFolderRejectedSenders", "publicFolderId", "")]
		public HttpResponseMessage RemovePublicFolderRejectedSenders(int publicFolderId, [FromBody] ExchangeRecipientListDto mbxDet)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// validate security
			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (pubFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Invalid Exchange Public Folder id ({publicFolderId}) specified or the resource does not belong to you.");

			var queuedOperations = new List<DAL.Models.Exchange.QueuedOperation>();

			// loop through recipients
			mbxDet.Recipients.ForEach(pfRec =>
			{
				if (pfRec.Type == "CN" || pfRec.Type == "OU")
				{
					var mbx = _exgPublicFolderTransaction.GetExchPublicFolder(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "UV")
				{
					var mbx = _exgPublicFolderTransaction.GetUnifiedGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "UnifiedGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
				else if (pfRec.Type == "DL")
				{
					var mbx = _exgPublicFolderTransaction.GetDistributionGroup(pfRec.Id);

					if (mbx == null)
					{
						// invalid recipient
					}
					else
					{
						var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
						{
							ExchangeOpType = "UpdateExchangePublicFolder",
							QoStatus = "QUEUED",
							ModuleName = "ExchangePublicFolder",
							SubModuleName = "RejectedSenders",
							ItemId = pubFolderInDb.Id,
							PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
							OrganizationId = pubFolderInDb.OrganizationId,
							CreatedBy = ApiUserIdentity.UserId,
							ServerName = ConstantHelper.ServerName,
							Data1 = pubFolderInDb.Id.ToString(),
							Data2 = mbx.Id.ToString(),
							Data3 = ((int)DAL.Models.Exchange.common.ModificationType.Remove).ToString(),
							Data4 = ((int)DAL.Models.Exchange.common.ExchangeRecipientType.RejectedSenders).ToString(),
							Data5 = "",
							Data6 = "ExchDistributionGroup",
						};

						// save the queued operation
						queuedOperations.Add(queuedOperation);
					}
				}
			});

			if (queuedOperations.Count == 0)
				return Request.CreateWarningResponse($"No valid mailbox aliases specified to be added as rejected senders.");

			// save the queued operations in db
			_queuedOperationTransaction.SaveQueuedOperations(queuedOperations);

			// return the updated data
			var items = _exgPublicFolderTransaction.GetAllExchangePublicFolderRejectedSenders(pubFolderInDb.PublicFolderId.Value);

			var mailboxes = items.Select(Mapper.Map<ExchangeRecipientDto>);

			return Request.CreateOkResponse(mailboxes);
		}

		/// <summary>
		/// Get email addresses for give public folder database id
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <returns>
		/// Status Code: 200
		/// [
		///	{
		///		Id: int,  //unique constraint
		///		ExchRecipientId: int,
		///		PrefixType: string, max:32
		///		AddressType: string;  /* SMTP, X500,X400,MSMail,CCMail,etc. max:32 
		///		EmailAddress: string, max: 256
		///		EmailDomain: string, max: 64
		///		EmailUser: string, max: 64
		///		IsUsedForReceipent: boolean, default:true
		///		IsReceiveOnly: boolean, default:true
		///		IsPrimary: boolean, default:false
		///		MappedUsingRule: int, default:0, 0: Direct, 1: MapByRule
		///		IsEdited: boolean, default:false
		///}
		///]
		///
		/// Warning - 404
		///	public folder not found
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/email-addresses")]
		public HttpResponseMessage GetPublicFolderEmailAddresses(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.NotFound,
					"Public folder not found with the given public folder_id- " + publicFolderId);

			// get all email addresses for this public folder
			var arrPFEmailAddresses = _exgPublicFolderTransaction
				.GetAllExchRecipientsOfPublicFolder(publicFolderInDb.Id);

			return Request.CreateOkResponse(arrPFEmailAddresses
				.Select(Mapper.Map<ExchangeRecipientEmailAddressDto>)
				.ToList());
		}

		/// <summary>
		/// Adds email address for given public folder
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="input"></param>
		/// <returns>
		///	Status Code: 200
		///	Content:
		///{
		///	Id: int,  //unique constraint
		///	ExchRecipientId: int,
		///	PrefixType: string, max:32
		///	AddressType: string;  /* SMTP, X500,X400,MSMail,CCMail,etc. max:32 
		///	EmailAddress: string, max: 256
		///	EmailDomain: string, max: 64
		///	EmailUser: string, max: 64
		///	IsUsedForReceipent: boolean, default:true
		///	IsReceiveOnly: boolean, default:true
		///	IsPrimary: boolean, default:false
		///	MappedUsingRule: int, default:0, 0: Direct, 1: MapByRule
		///	IsEdited: boolean, default:false
		///}
		/// </returns>
		[HttpPost]
		[Route("{publicFolderId:int:min(1)}/email-addresses")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "AddPublicFolderEmailAddresses", "publicFolderId", "input.EmailAddress")]
		public HttpResponseMessage AddPublicFolderEmailAddresses(int publicFolderId, AddRecipientEmailAddressDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.NotFound,
					"Public folder not found with the given public folder_id- " + publicFolderId);

			// queued operation
			var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
			{
				ExchangeOpType = "UpdateExchangePublicFolder",
				QoStatus = "QUEUED",
				ModuleName = "ExchangePublicFolder",
				SubModuleName = "EmailAddress",
				ItemId = publicFolderInDb.Id,
				PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
				OrganizationId = publicFolderInDb.OrganizationId,
				CreatedBy = ApiUserIdentity.UserId,
				ServerName = ConstantHelper.ServerName,
				Data1 = publicFolderInDb.Id.ToString(),
				Data2 = publicFolderInDb.PublicFolderId.ToString(),
				Data3 = "0",
				Data4 = input.EmailAddress,
				Data5 = ((int)DAL.Models.Exchange.common.ExchRecipientAddressType.Email).ToString(),
				Data6 = "",
				Data7 = input.DefaultDomainInput.ToString(),
				Data8 = input.IsPrimary.ToString()
			};

			// save the queued operation
			_queuedOperationTransaction.SaveQueuedOperations(new List<DAL.Models.Exchange.QueuedOperation>() { queuedOperation });

			// return the updated data - as of now it will be same as existing record... since above operation is maintaned as queued
			// to be executed when exchange web services are online
			var arrPFEmailAddresses = _exgPublicFolderTransaction
				.GetAllExchRecipientsOfPublicFolder(publicFolderInDb.Id);

			return Request.CreateOkResponse(arrPFEmailAddresses
				.Select(Mapper.Map<ExchangeRecipientEmailAddressDto>).ToList());
		}

		/// <summary>
		/// Deletes email address for given public folder
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="mbxDet"></param>
		/// <returns></returns>
		[HttpDelete]
		[Route("{publicFolderId:int:min(1)}/email-addresses")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "DeletePublicFolderEmailAddresses", "publicFolderId", "mbxDet.EmailAddress")]
		public HttpResponseMessage DeletePublicFolderEmailAddresses(int publicFolderId,
			[FromUri] DeleteRecipientEmailAddressDto mbxDet)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.NotFound,
					"Public folder not found with the given public folder_id- " + publicFolderId);

			// queued operation
			var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
			{
				ExchangeOpType = "UpdateExchangePublicFolder",
				QoStatus = "QUEUED",
				ModuleName = "ExchangePublicFolder",
				SubModuleName = "EmailAddress",
				ItemId = publicFolderInDb.Id,
				PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
				OrganizationId = publicFolderInDb.OrganizationId,
				CreatedBy = ApiUserIdentity.UserId,
				ServerName = ConstantHelper.ServerName,
				Data1 = publicFolderInDb.Id.ToString(),
				Data2 = publicFolderInDb.PublicFolderId.ToString(),
				Data3 = "1",
				Data4 = mbxDet.EmailAddress,
				Data5 = ((int)DAL.Models.Exchange.common.ExchRecipientAddressType.Email).ToString(),
				Data6 = "",
				Data7 = mbxDet.DefaultDomainInput.ToString(),
				Data8 = "false"
			};

			// save the queued operation
			_queuedOperationTransaction.SaveQueuedOperations(new List<DAL.Models.Exchange.QueuedOperation>() { queuedOperation });

			// return the updated data - as of now it will be same as existing record... since above operation is maintaned as queued
			// to be executed when exchange web services are online
			var arrPFEmailAddresses = _exgPublicFolderTransaction
				.GetAllExchRecipientsOfPublicFolder(publicFolderInDb.Id);

			return Request.CreateOkResponse(arrPFEmailAddresses
				.Select(Mapper.Map<ExchangeRecipientEmailAddressDto>).ToList());
		}

		/// <summary>
		/// Gets the public folder forwarding address
		/// </summary>
		/// <param name="publicFolderId">Public folder Id</param>
		/// <returns>
		/// Status Code: 200
		/// Content:
		///		{
		///			"PublicFolderId": int,
		///			"PFName": string,
		///			"IsExternalForwardingEnabled": bool,
		///			"ModifiedBy": int,
		///			"ForwardAddress": null,
		///			"DeliverToMailboxAndForward": false,
		///			"ForwardingType": int,
		///			"ForwardingEmailAddressId": int,
		///			"ForwardingEmailAddress": string
		///		}
		/// OR
		/// 403 (Forbiden) If exchange user does not have access to this public folder
		/// </returns>
		[HttpGet]
		[Route("{publicFolderId:int:min(1)}/forwarding-address")]
		[ValidateModel]
		public HttpResponseMessage GetPublicFolderForwardingAddress(int publicFolderId)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// validate security
			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (Exchange Public Folder Id:{publicFolderId}).");

			// get forwarding address
			string forwardingAddress = _exgPublicFolderTransaction
				.GetPrimaryExchRecipientEmailAddress(publicFolderInDb.ForwardingEmailAddressId ?? 0);

			var response = new
			{
				PublicFolderId = publicFolderInDb.PublicFolderId,
				PFName = publicFolderInDb.Name,
				IsExternalForwardingEnabled = publicFolderInDb.IsExternalForwardingEnabled,
				ModifiedBy = publicFolderInDb.ModifiedBy,
				ForwardAddress = publicFolderInDb.ForwardingEmailAddress,
				DeliverToMailboxAndForward = publicFolderInDb.DeliverToMailboxAndForward,
				ForwardingType = publicFolderInDb.ForwardingType,
				ForwardingEmailAddressId = publicFolderInDb.ForwardingEmailAddressId,
				ForwardingEmailAddress = forwardingAddress,
			};

			return Request.CreateOkResponse(response);
		}

		/// <summary>
		/// Updates the forwarding address for give public folder id
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="input"></param>
		/// <returns>
		/// Status Code: 200
		/// Content:
		///		{
		///			"IsExternalForwardingEnabled": bool,
		///			"ModifiedBy": int,
		///			"ForwardAddress": null,
		///			"DeliverToMailboxAndForward": false,
		///			"ForwardingType": int,
		///			"ForwardingEmailAddressId": int,
		///			"ForwardingEmailAddress": string
		///		}
		/// OR
		/// 403 (Forbiden) If exchange user does not have access to this public folder
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/forwarding-address")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "UpdatePublicFolderForwardingAddress", "publicFolderId", "input.MailboxForwardAddress")]
		public HttpResponseMessage UpdatePublicFolderForwardingAddress(int publicFolderId,
			ExchangePublicFolderForwardingInputDto input)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// validate security
			var publicFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (publicFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (PublicFolder Id:{publicFolderId}).");

			if (string.Equals(input.ForwardingType, "SMTP", StringComparison.InvariantCultureIgnoreCase) && string.IsNullOrWhiteSpace(input.ForwardingEmailAddress))
			{
				return Request.CreateErrorResponse(HttpStatusCode.BadRequest, $"ForwardingEmailAddress cannot be empty!");
			}
			else
			{
				string[] adminUserIds = ConstantHelper.AllowedAdminIdsToUpdateMxFWAddress.Split(',');
				string[] emailParts = (input.ForwardingEmailAddress ?? string.Empty).Split('@');

				if (publicFolderId == Convert.ToInt32(ConstantHelper.DomainPublicFolder))
				{
					// restricted to the listed admin users
					if (adminUserIds.Any(id => id.Trim() == ApiUserIdentity.UserId.ToString()))
					{
						bool hasPermissionToChangeMbxFW = ConstantHelper.AllowUpdateMxForwardingForAdminUser?.Trim().ToLower() == "true";

						if (hasPermissionToChangeMbxFW == false)
							return Request.CreateWarningResponse($"You don't have permission to change the forwarding address for this public folder.");
					}
					else
						return Request.CreateWarningResponse($"You don't have permission to change the forwarding address for this public folder.");
				}

				if (emailParts.Length != 2 || string.IsNullOrEmpty(emailParts[0]) || string.IsNullOrEmpty(emailParts[1]))
				{
					return Request.CreateErrorResponse(HttpStatusCode.BadRequest, $"ForwardingEmailAddress: Invalid email-address !");
				}
			}

			// queued operation
			var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
			{
				ExchangeOpType = "SetMxForwarding",
				QoStatus = "QUEUED",
				ModuleName = "ExchangePublicFolder",
				SubModuleName = "ForwardingEmail",
				ItemId = publicFolderInDb.Id,
				PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
				OrganizationId = publicFolderInDb.OrganizationId,
				CreatedBy = ApiUserIdentity.UserId,
				ServerName = ConstantHelper.ServerName,
				Data1 = publicFolderInDb.Id.ToString(),
				Data2 = publicFolderInDb.PublicFolderId?.ToString(),
				Data3 = input.IsExternalForwardingEnabled ? "1" : "2",
				Data4 = input.ForwardingEmailAddress,
				Data5 = input.ForwardingType,
				Data6 = input.IsExternalForwardingEnabled ? "1" : "-1",
				Data7 = input.DeliverToMailboxAndForward ? "True" : "False"
			};

			// save the queued operation
			_queuedOperationTransaction.SaveQueuedOperations(new List<DAL.Models.Exchange.QueuedOperation>() { queuedOperation });

			// return the updated response
			var response = new
			{
				IsExternalForwardingEnabled = input.IsExternalForwardingEnabled,
				ModifiedBy = publicFolderInDb.ModifiedBy,
				ForwardAddress = publicFolderInDb.ForwardingEmailAddress,
				DeliverToMailboxAndForward = publicFolderInDb.DeliverToMailboxAndForward,
				ForwardingType = publicFolderInDb.ForwardingType,
				ForwardingEmailAddressId = publicFolderInDb.ForwardingEmailAddressId,
				ForwardingEmailAddress = input.ForwardingEmailAddress,
			};

			return Request.CreateOkResponse(response);
		}

		/// <summary>
		/// Enable or disable the given public folder
		/// </summary>
		/// <param name="publicFolderId"></param>
		/// <param name="pfDet"></param>
		/// <returns>
		///	Status Code: 200
		///	Content: public folder enable/disable details with message
		///	403 (Forbidden) if the public folder is not found
		/// </returns>
		[HttpPut]
		[Route("{publicFolderId:int:min(1)}/enable-disable")]
		[ValidateModel]
		[Audit("ExchangePublicFolder", "EnableDisablePublicFolder", "publicFolderId", "")]
		public HttpResponseMessage EnableDisablePublicFolder(int publicFolderId,
			ExchangePublicFolderEnableDisableDto pfDet)
		{
			var isExternalRequest = !Request.IsInternalRequest();

			// check public folder id
			var pubFolderInDb = isExternalRequest ?
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId, ApiUserIdentity) :
				_exgPublicFolderTransaction.GetExchPublicFolders(publicFolderId);

			if (pubFolderInDb == null)
				return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
					$"Forbidden to access this resource (PublicFolder Id: {publicFolderId}).");

			string errorMsg = "";
			int opsVerb = pfDet.OperationVerb;

			// set the provided value
			if (pfDet.OperationVerb == 1)
			{
				if (pubFolderInDb.OutlookVersion == 2013)
					errorMsg = "Public folder is already disabled!";

				pfDet.OperationVerb = 0;
			}
			else if (pfDet.OperationVerb == 2)
			{
				if (pubFolderInDb.OutlookVersion == 2016)
					errorMsg = "Public folder is already enabled!";

				pfDet.OperationVerb = 1;
			}

			// save the same in database
			if (errorMsg == "")
			{
				// queued operation
				var queuedOperation = new DAL.Models.Exchange.QueuedOperation()
				{
					ExchangeOpType = "EnablePublicFolder",
					QoStatus = "QUEUED",
					ModuleName = "ExchangePublicFolder",
					SubModuleName = "EnablePublicFolder",
					ItemId = pubFolderInDb.Id,
					PriorityId = (int)DAL.Models.Exchange.common.AutoOperationPriority.Immediate,
					OrganizationId = pubFolderInDb.OrganizationId,
					CreatedBy = ApiUserIdentity.UserId,
					ServerName = ConstantHelper.ServerName,
					Data1 = pubFolderInDb.Id.ToString(),
					Data2 = pubFolderInDb.PublicFolderId?.ToString(),
					Data3 = (pubFolderInDb.IsMailEnabled == false) ? "1" : "2"
				};

				// save the queued operation
				_queuedOperationTransaction.SaveQueuedOperations(new List<DAL.Models.Exchange.QueuedOperation>() { queuedOperation });

				if (pfDet.OperationVerb == 1)
				{
					pubFolderInDb.IsMailEnabled = true;
					pubFolderInDb.OutlookVersion = 2016;
					pubFolderInDb.HasFullAccess = true;
					pubFolderInDb.HasAuthor = true;
					pubFolderInDb.HasEditor = true;
				}
				else if (pfDet.OperationVerb == 2)
				{
					pubFolderInDb.IsMailEnabled = false;
					pubFolderInDb.OutlookVersion = 2013;
					pubFolderInDb.HasFullAccess = false;
					pubFolderInDb.HasAuthor = false;
					pubFolderInDb.HasEditor = false;
				}

				// save the same in database
				_exgPublicFolderTransaction.SaveExchPublicFolders(pubFolderInDb);
			}

			// return public folder enable/disable details
			var pfGenDet = Mapper.Map<ExchangePublicFolderEnableDisableDto>(pubFolderInDb);

			pfGenDet.Message = (pfDet.OperationVerb == 0) ?
				(pfGenDet.IsMailEnabled == true ? "Public folder already enabled!" : "Public folder disabled sucessfully."):
				(pfGenDet.IsMailEnabled == false ? "Public folder already disabled!" : "Public folder enabled sucessfully.");

			pfGenDet.OperationVerb = opsVerb;
			return Request.CreateOkResponse(pfGenDet);
		}
	}
}
