using AutoMapper;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Runtime.CompilerServices;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// This filter is declared on the base class, so it also applies to every controller that
    /// derives from it.
    /// </summary>
    [UnhandledException]
    public class BaseController : ApiController
    {
        // Transactions
        private ICResourceTransaction _cresTransaction;
        private IProviderTransaction _provTransaction;
        private IHcConfigurationsTransaction _hcConfigurationsTransaction;
        public ICResourceTransaction CresTransaction { get; set; }
        public IProviderTransaction ProviderTransaction { get; set; }
        public IHcConfigurationsTransaction HcConfigurations { get; set; }       
        public IMapper Mapper { get; set; }

        public BaseController() { }

        public BaseController(IUserTransaction userTransaction)
        {
            UserTransaction = userTransaction;
        }

        protected IUserTransaction UserTransaction { get; }

        /// <summary>
        /// Because of params, callers may pass any number of names, including none, which arrives
        /// as an empty array.
        /// </summary>
        protected void SetEntityNameForAudit(params string[] name)
        {
            Request.Properties["audit_entity_name"] = string.Join(", ", name);
        }

        #region Common Properties

        /// <summary>
        /// The signed-in user of the request (as ApisContext gives it under ASP.NET, read from the
        /// request's properties so that any host serves it); a controller may set the two ids to
        /// act for another user during the request.
        /// </summary>
        protected int ApiUserId { get { return _apiUserId ?? Request.GetApiUser()?.UserId ?? -1; } set { _apiUserId = value; } }
        protected int ConditionalApiUserId { get { return _conditionalApiUserId ?? ApiUserId; } set { _conditionalApiUserId = value; } }
        protected string ApiUserName { get { return Request.GetApiUser()?.UserName ?? ""; } }
        protected int ApiUserOwnerId { get { return Request.GetApiUser()?.OwnerId ?? ConditionalApiUserId; } }
        protected bool IsHost { get { return Request.GetApiUser()?.IsHost == true; } }
        protected bool IsOrgSubadmin { get { return Request.GetApiUser()?.OwnerUser != null; } }
        protected string AuthToken { get { return Request.GetAuthToken(); } }

        private int? _apiUserId;
        private int? _conditionalApiUserId;

        // The same ids under the names other controllers use
        protected int CurrentUserId { get { return ApiUserId; } }
        protected int CurrentApiUserId { get { return ApiUserId; } }
        protected int UserId { get { return ApiUserId; } }
        protected int PanelUserId { get { return ConditionalApiUserId; } }
        protected int OwnerId { get { return ApiUserOwnerId; } }
        protected int GetConditionalApiUserId() { return ConditionalApiUserId; }
        protected Models.User.UserDto UserDto { get { return Request.GetApiUser(); } }
        /// <summary>
        /// The user the caller acts for: 0 when none is named (null), the named one when it is the
        /// caller or the caller is the host, else the caller.
        /// </summary>
        protected int GetConditionalApiUserId(int? userId) { return userId == null ? 0 : userId > 0 && (IsHost || userId == ApiUserId) ? userId.Value : ConditionalApiUserId; }

        /// <summary>The user's contact details: its e-mail and its full name split into first name and surname.</summary>
        protected Models.User.UserDto GetUserDetails(int userId)
        {
            var user = new UnitOfWork().Repository<User>().FirstOrDefault(u => u.Id == userId);
            var names = (user?.FullName ?? user?.UserName ?? string.Empty).Split(new[] { ' ' }, 2);
            return new Models.User.UserDto { UserId = userId, UserName = user?.UserName, EmailAddress = user?.Email, FirstName = names[0], Surname = names.Length > 1 ? names[1] : string.Empty };
        }
        protected int GetPanelUserId() { return ConditionalApiUserId; }
        protected int AuthorizedUserId() { return ApiUserId; }
        /// <summary>The signed-in user as the Office 365 list routes name it (apiUserManager.ApiUserObject.Id).</summary>
        protected ApiUserManager apiUserManager { get { return new ApiUserManager { ApiUserObject = new ApiUserObject { Id = ApiUserId } }; } }
        public class ApiUserManager { public ApiUserObject ApiUserObject { get; set; } }
        public class ApiUserObject { public int Id { get; set; } }
        protected int GetApiUserId(HttpRequestMessage request) { return ApiUserId; }

        private ApiUserContext _apiUserContext;

        /// <summary>The signed-in user with its organizations, read once per request.</summary>
        protected ApiUserContext ApiUserInfo
        {
            get
            {
                if (_apiUserContext == null)
                {
                    var user = Request.GetApiUser();
                    _apiUserContext = new ApiUserContext { UserId = -1, OwnerId = -1 };
                    if (user != null)
                    {
                        _apiUserContext = new ApiUserContext
                        {
                            UserId = user.UserId,
                            UserName = user.UserName,
                            OwnerId = user.OwnerId,
                            ConditionalApiUserId = ConditionalApiUserId,
                            CurrentUserRoleTypeId = user.RoleId,
                            IsHost = user.IsHost == true,
                            IsAdmin = user.IsHost == true || user.RoleId == (int)Common.Helpers.Enums.UserRoles.Admin,
                            CacheToken = AuthToken
                        };
                        using (new UnitOfWorkScope())
                        {
                            var uow = new UnitOfWork();
                            _apiUserContext.Email = uow.Repository<User>().Where(u => u.Id == user.UserId).Select(u => u.Email).FirstOrDefault();
                            _apiUserContext.OrganizationIdsList = uow.Repository<UserOrganizations>().Where(o => o.UserId == user.UserId).Select(o => o.OrganizationId).ToList();
                        }
                        _apiUserContext.OrganizationId = _apiUserContext.OrganizationIdsList.Count > 0 ? _apiUserContext.OrganizationIdsList[0] : (int?)null;
                    }
                }
                return _apiUserContext;
            }
        }

        // The same user under the names other controllers use
        protected ApiUserContext ApiContext { get { return ApiUserInfo; } }
        protected ApiUserContext CurrentUser { get { return ApiUserInfo; } }
        protected ApiUserContext CurentUser { get { return ApiUserInfo; } }
        protected ApiUserContext ApiUser { get { return ApiUserInfo; } }
        protected ApiUserContext CurrentApiUser { get { return ApiUserInfo; } }
        protected ApiUserContext CurrentPrincipal { get { return ApiUserInfo; } }
        protected ApiUserContext ConditionalApiUser { get { return ApiUserInfo; } }
        protected ApiUserContext ApiUserIdentity { get { return ApiUserInfo; } }
        protected ApiUserContext ApiUserInformation { get { return ApiUserInfo; } }
        protected ApiUserContext currentUser { get { return ApiUserInfo; } }
        protected ApiUserContext Identity { get { return ApiUserInfo; } }
        protected ApiUserContext HCUser { get { return ApiUserInfo; } }
        protected ApiUserContext ClientInfo { get { return ApiUserInfo; } }
        protected ApiUserContext RtUser { get { return ApiUserInfo; } }
        protected ApiUserContext UserPermissions { get { return ApiUserInfo; } }
        protected ApiUserContext UserSubscription { get { return ApiUserInfo; } }
        protected ApiUserContext SessionHandler { get { return ApiUserInfo; } }
        protected ApiUserContext GetCurrentApiUser() { return ApiUserInfo; }
        protected ApiUserContext GetAuthenticatedUser() { return ApiUserInfo; }

        /// <summary>The failure of a transaction's outcome: 404 for a record not found, else 400, with the user's message.</summary>
        protected HttpResponseMessage CreateErrorResponse(ViewModels.Apis.OperationResult operationResult)
        {
            var status = operationResult.Number == (int)ViewModels.Apis.TransactionErrorTypes.RecordNotFound ? HttpStatusCode.NotFound : HttpStatusCode.BadRequest;
            return Request.CreateResponse(status, new BRARENEX.DAL.CommonModel.ErrorModel(status, operationResult.UserMessage ?? operationResult.Message, null));
        }
        protected ApiUserContext UserContext { get { return ApiUserInfo; } }

        protected static readonly NLog.Logger Logger = NLog.LogManager.GetLogger("BRARENEX.Workflow.Apis");

        /// <summary>The audit entry of the request: the Audit filter writes it once the action has answered, so it has no id yet.</summary>
        protected AuditLogReference AuditLogObject { get; } = new AuditLogReference();
        public class AuditLogReference { public int ID { get; set; } }

        /// <summary>The host reaches every organization; other users those they belong to.</summary>
        protected bool CheckUserOrganizationAccessWithOrgId(int organizationId)
        {
            return IsHost || ApiUserInfo.OrganizationIdsList.Contains(organizationId);
        }

        /// <summary>The host reaches every user; another user itself and the users it owns.</summary>
        protected bool Authorise(int userId, Common.Constants.SecurityActions action)
        {
            if (IsHost || userId == ApiUserId)
                return true;
            using (var scope = new UnitOfWorkScope())
            {
                var owned = new UnitOfWork().Repository<User>().Any(u => u.Id == userId && u.OwnerId == ApiUserId);
                scope.Complete();
                return owned;
            }
        }

        protected void ThrowEntityNotFoundException(string message = null)
        {
            throw new HttpResponseException(CreateStatusResponse(HttpStatusCode.NotFound, message));
        }

        #region Office 365 (O365OrganizationsController)

        /// <summary>Host and administrators act as themselves, an organization's sub-administrator as a user, any other as a standard user.</summary>
        protected Common.Constants.AccessMode AccessMode =>
            IsHost ? Common.Constants.AccessMode.Administrator : IsOrgSubadmin ? Common.Constants.AccessMode.User : Common.Constants.AccessMode.StandardUser;

        /// <summary>The user whose organizations a search lists: none (all of them) for the host.</summary>
        protected int? GetApiUserIdForSearchCriteria(object search) => IsHost ? (int?)null : ConditionalApiUserId;

        /// <summary>The Office 365 organization when the caller sees it; else 404 is the request's answer.</summary>
        protected void CanAccessO365Organization(int organizationId)
        {
            if (!Transactions.Office365Tenant.Visible(Transactions.OrganizationDirectory.Find(organizationId), IsHost ? 0 : ApiUserId))
                ThrowEntityNotFoundException(Transactions.Office365Tenant.NotOffice365);
        }

        /// <summary>Skype Online is the tenant's own: whoever reaches the organization reaches it.</summary>
        protected void CanAccessO365Skype(int organizationId) => CanAccessO365Organization(organizationId);

        protected void CanAccessO365UserWithRoleConstrainsOnly(int o365UserId)
        {
            var user = new UnitOfWork().Repository<O365User>().FirstOrDefault(x => x.Id == o365UserId);
            if (user == null)
                ThrowEntityNotFoundException(Transactions.O365UserTransaction.UserNotFound);
            CanAccessO365Organization(user.OrganizationId);
        }

        protected void CanAccessO365Mailbox(int mailboxId)
        {
            var mailbox = new UnitOfWork().Repository<O365Mailbox>().FirstOrDefault(x => x.Id == mailboxId);
            if (mailbox == null)
                ThrowEntityNotFoundException(Transactions.Office365MailboxTransaction.MailboxNotFound);
            CanAccessO365Organization(mailbox.OrganizationId);
        }

        /// <summary>The organization of the subscription; 404 when there is none.</summary>
        protected int ValidateAndGetOrganizationBySubscription(int subscriptionId)
        {
            var subscription = new UnitOfWork().Repository<O365Subscription>().FirstOrDefault(x => x.Id == subscriptionId);
            if (subscription == null)
                ThrowEntityNotFoundException(Transactions.Office365BaseTransaction.SubscriptionNotFound);
            return subscription.OrganizationId;
        }

        protected void ThrowEntityNotFoundException(Type entity, object key)
        {
            ThrowEntityNotFoundException(entity.Name + " not found: " + Newtonsoft.Json.JsonConvert.SerializeObject(key));
        }

        /// <summary>The tenant's id on the Office 365 service for the integration (its MSOL id, else its name there).</summary>
        protected Models.Office365.O365IntegrationDetailsDto GetIntegrationDetailsForOrgId(int organizationId, Common.Constants.IntegrationIdentifier integration)
        {
            var org = Transactions.OrganizationDirectory.Find(organizationId);
            return new Models.Office365.O365IntegrationDetailsDto { OrganizationId = organizationId, ExternalOrganizationId = string.IsNullOrEmpty(org?.OrganizationMSOLId) ? org?.SystemName : org.OrganizationMSOLId };
        }

        public IEmailHelperTransaction EmailHelperTransaction { get; set; }

        /// <summary>Mails the organization's owner the subscription as it was changed (template O365SubscriptionUpdated).</summary>
        protected void AddUpdateSpecialO365Email(Models.Organization.SubscriptionDto subscription)
        {
            var org = Transactions.OrganizationDirectory.Find(subscription.OrganizationId);
            if (org != null)
                EmailHelperTransaction?.SendEmail("O365SubscriptionUpdated", org.OwnerId, subscription, org.OwnerId);
        }

        #endregion

        #endregion Common Properties

        #region Common Methods

        protected string GetHostUrl() { return Request.RequestUri.GetLeftPart(UriPartial.Authority); }

        /// <summary>The caller's address (ASP.NET's view of the request; null under other hosts).</summary>
        protected string GetClientIpAddress()
        {
            object context;
            return Request.Properties.TryGetValue("MS_HttpContext", out context) ? (context as System.Web.HttpContextBase)?.Request.UserHostAddress : null;
        }

        /// <summary>
        /// The owner, resource and role are all passed together, so any caller must have them
        /// before checking a provider.
        /// </summary>
        protected string GetAndCheckProvider(int ownerId, int cResourceId, string inputProvider, string roleName)
        {
            // The resource's provider; a provider the caller names must be that one, else null.
            string provider;
            using (new UnitOfWorkScope())
            {
                provider = new UnitOfWork().Repository<CResource>().Where(c => c.Id == cResourceId).Select(c => c.Provider).FirstOrDefault();
            }
            if (!string.IsNullOrEmpty(inputProvider) && !string.Equals(inputProvider, provider, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return provider;
        }

        #endregion

        #region Validations

        /// <summary>
        /// Format string path and check format
        /// </summary>
        protected string FormateBasePath(string rootPath, string basePath, bool checkempty = true)
        {
            // null when the path is empty (and must not be) or holds characters a path cannot
            if (string.IsNullOrWhiteSpace(basePath))
            {
                return checkempty ? null : ConvertPathToWindowsFormat(rootPath);
            }
            if (CheckInvalidCharacters(basePath))
            {
                return null;
            }
            var path = ConvertPathToWindowsFormat(basePath).Trim('\\');
            return string.IsNullOrEmpty(rootPath) ? path : ConvertPathToWindowsFormat(rootPath).TrimEnd('\\') + "\\" + path;
        }

        /// <summary>True when the text holds a character a path cannot hold, or a ".." step.</summary>
        protected bool CheckInvalidCharacters(string stringToCheck)
        {
            return stringToCheck != null && (stringToCheck.IndexOfAny(Path.GetInvalidPathChars()) >= 0
                || stringToCheck.IndexOfAny(new[] { '*', '?', '"', '<', '>', '|' }) >= 0 || stringToCheck.Contains(".."));
        }

        /// <summary>
        /// Converts a path that uses forward slashes into a path that uses backward slashes.
        /// </summary>
        /// <param name="path">The input path that uses forward slashes.</param>
        /// <returns>The converted path that uses backward slashes.</returns>
        protected static string ConvertPathToWindowsFormat(string path) { return path?.Replace('/', '\\'); }

        protected static bool IsUncPath(string path) { return path != null && ConvertPathToWindowsFormat(path).StartsWith("\\\\", StringComparison.Ordinal); }

        #endregion

        /// <summary>
        /// Recipients is optional and defaults to null, so two-argument calls stay valid.
        /// </summary>
        protected void SetNameForAudit(string displayName, string emailAddress, string recipients = null)
        {
            Request.Properties["audit_name"] = displayName;
            Request.Properties["audit_email"] = emailAddress;
            Request.Properties["audit_recipients"] = recipients;
        }

        #region Responses

        /// <summary>The one response builder; the others are its names in the controllers' dialects.</summary>
        protected HttpResponseMessage CreateHttpResponse(HttpStatusCode code = HttpStatusCode.OK, object response = null)
        {
            if (response is HttpResponseMessage message)
            {
                return message;
            }
            return response == null ? Request.CreateResponse(code) : Request.CreateResponse(code, response);
        }

        /// <summary>A StatusDto with the code and message, answered with that HTTP status.</summary>
        protected HttpResponseMessage CreateStatusResponse(HttpStatusCode code, string message = null, List<string> errors = null)
        {
            return CreateHttpResponse(code, new StatusDto
            {
                Code = ((int)code).ToString(),
                Success = (int)code < 400,
                Message = message,
                Errors = errors
            });
        }

        protected HttpResponseMessage ReturnResponse(HttpStatusCode code, object response = null) { return CreateHttpResponse(code, response); }
        /// <summary>The model check of the actions that build a ValidationContext; ValidateRights checks the rights.</summary>
        protected bool IsValidated(Tool.Apis.ValidationContext context, System.Web.Http.Controllers.HttpActionContext actionContext, out HttpResponseMessage response)
        {
            response = context.IsModelStateValid ? null : CreateStatusResponse(HttpStatusCode.BadRequest, "The input is not valid");
            return response == null;
        }
        protected HttpResponseMessage ActionResultStatusCode(object response, HttpStatusCode code) { return CreateHttpResponse(code, response); }
        protected HttpResponseMessage ActionOk(object response = null) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage SendOkResponse(object response) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage CreateResponse(object response) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage SuccessResponse(object response) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage GetSuccessResponse(object response = null) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage GetSuccessResponseDto(object response) { return CreateHttpResponse(HttpStatusCode.OK, response); }

        /// <summary>The files or folders sorted by name in place (the list itself is answered).</summary>
        protected IEnumerable<BRARENEX.Workflow.Services.Common.Dto.Common.FileInformation> orderSortByName(List<BRARENEX.Workflow.Services.Common.Dto.Common.FileInformation> items)
        {
            items.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.OrdinalIgnoreCase));
            return items;
        }
        protected HttpResponseMessage ReplySuccess(object response = null) { return CreateHttpResponse(HttpStatusCode.OK, response); }
        protected HttpResponseMessage GetHttpResponseMessageFromResult(object result) { return HandleResponse(result); }
        /// <summary>201 with the response; a message alone (a string) answers the created object's id instead.</summary>
        protected HttpResponseMessage SendCreatedResponse(object id, object response) { return CreateHttpResponse(HttpStatusCode.Created, response == null || response is string ? id : response); }
        protected HttpResponseMessage SendBadRequestResponse(string message) { return CreateStatusResponse(HttpStatusCode.BadRequest, message); }
        /// <summary>400 with the message and, as its errors, each of the items' texts.</summary>
        protected HttpResponseMessage SendBadRequestResponse<T>(string message, IEnumerable<T> errors) { return CreateStatusResponse(HttpStatusCode.BadRequest, message, errors.Select(e => Newtonsoft.Json.JsonConvert.SerializeObject(e)).ToList()); }
        protected HttpResponseMessage SendNotFoundResponse(string message = null) { return CreateStatusResponse(HttpStatusCode.NotFound, message); }
        protected HttpResponseMessage SendNoContentResponse(string message = null) { return CreateHttpResponse(HttpStatusCode.NoContent); }
        /// <summary>The response a transaction built, answered as it is.</summary>
        protected new HttpResponseMessage ResponseMessage(HttpResponseMessage response) { return response; }
        protected HttpResponseMessage SendUnAuthorizedResponse() { return CreateStatusResponse(HttpStatusCode.Unauthorized, "permission denied"); }
        protected HttpResponseMessage ReplyForbidden() { return CreateStatusResponse(HttpStatusCode.Forbidden, "permission denied"); }
        protected HttpResponseMessage ReturnForbidenRequest() { return ReplyForbidden(); }

        /// <summary>The currency of the caller's owner's billing settings (null when none is set).</summary>
        protected string GetAccountCurrency()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var ownerId = ApiUserOwnerId;
                var currency = new UnitOfWork().Repository<BillingConfig>().Where(x => x.OwnerId == ownerId).Select(x => x.CurrencyCode).FirstOrDefault();
                scope.Complete();
                return currency;
            }
        }

        /// <summary>The transaction's answer with the HTTP status its Code names (200 when it names none).</summary>
        protected HttpResponseMessage RespondWithCode<T>(T result) where T : StatusDto
        {
            return Request.CreateResponse(int.TryParse(result.Code, out var code) ? (HttpStatusCode)code : HttpStatusCode.OK, result);
        }

        // The refusals of the sold-plan routes
        protected const string SOLD_PLAN_NOT_FOUND = "SOLD_PLAN_NOT_FOUND";
        protected const string SOLD_PLAN_EXCEEDS_RESOURCES = "SOLD_PLAN_EXCEEDS_RESOURCES";
        protected const string SOLD_PLAN_INPUT_OWNER_NOT_FOUND = "SOLD_PLAN_INPUT_OWNER_NOT_FOUND";
        protected const string RESOURCE_NOT_EXIST = "RESOURCE_NOT_EXIST";
        protected HttpResponseMessage InvalidPrivilegesResponse { get { return ReplyForbidden(); } }
        protected HttpResponseMessage GetNameAlreadyExistErrorResponse() { return CreateStatusResponse(HttpStatusCode.Conflict, "The name already exists"); }
        protected HttpResponseMessage GetNameAlreadyExistErrorResponse(string name) { return CreateStatusResponse(HttpStatusCode.Conflict, name + " already exists"); }

        /// <summary>
        /// 0 when the line URI has the form Skype for Business takes ("tel:+" and digits, then
        /// optionally ";ext=" and digits), else -3009.
        /// </summary>
        protected int ValidateLineUriAsPerCustomerPlan(Models.Skype.LineUriDto lineUri) =>
            lineUri?.LineURI != null && System.Text.RegularExpressions.Regex.IsMatch(lineUri.LineURI, @"^tel:\+\d+(;ext=\d+)?$") ? 0 : -3009;

        /// <summary>400 with the model-state errors.</summary>
        protected HttpResponseMessage ReplyBadModel()
        {
            return CreateStatusResponse(HttpStatusCode.BadRequest, "The request is invalid.",
                ModelState.Values.SelectMany(v => v.Errors).Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage).ToList());
        }

        protected HttpResponseMessage ApiValidationResponse() { return ReplyBadModel(); }
        protected HttpResponseMessage ApiValidationResponse(string message) { return CreateStatusResponse(HttpStatusCode.BadRequest, message); }

        #region Exchange hybrid migration (ExchangeHybridMigrationController)

        /// <summary>The request carries a signed-in API user.</summary>
        protected bool ValidateAPI() => Request.GetApiUser() != null;

        /// <summary>The host (global administrator), or an administrator who reaches the organization.</summary>
        protected bool ValidateCompanyAdminOrGlobalAdmin(int? organizationId) =>
            IsHost || (ApiUserInfo.IsAdmin && organizationId != null && CheckUserOrganizationAccessWithOrgId(organizationId.Value));

        /// <summary>The organization is recorded on a server role.</summary>
        protected bool ValidateOFS(int? organizationId) => organizationId != null && Transactions.OrganizationDirectory.Find(organizationId.Value) != null;

        /// <summary>The request acts for a user other than the signed-in one.</summary>
        protected bool ValidateAPIConditionalUser(int? userId) => userId != null && userId.Value != ApiUserId;

        /// <summary>The user belongs to the organization, and the caller is that user or the host.</summary>
        protected bool ValidateSelfServiceOrganizationApi(int? organizationId, int? userId) =>
            organizationId != null && userId != null && (IsHost || userId.Value == ApiUserId)
            && new UnitOfWork().Repository<UserOrganizations>().Any(o => o.UserId == userId.Value && o.OrganizationId == organizationId.Value);

        #endregion

        /// <summary>200 with the result, 404 when there is none.</summary>
        protected HttpResponseMessage HandleResponse(object result)
        {
            return result == null ? SendNotFoundResponse() : CreateHttpResponse(HttpStatusCode.OK, result);
        }

        /// <summary>The result with the HTTP status its Code names (200 when it names none), 404 when there is none.</summary>
        protected HttpResponseMessage BuildResponse(object result)
        {
            return result is StatusDto status && int.TryParse(status.Code, out var code) ? Request.CreateResponse((HttpStatusCode)code, result) : HandleResponse(result);
        }

        protected HttpResponseMessage BuildResponse(object result, bool separateOrganizationAdministrator) { return BuildResponse(result); }

        #region Exchange mailboxes added in bulk

        /// <summary>Adds the linked mailboxes of a bulk upload.</summary>
        protected System.Threading.Tasks.Task<StatusDto> AddLinkedMailbox(Models.Exchange.ExchangeAddBulkMailboxDto input, Commands.ServerResources.ExgMailboxBulkOp bulkOp, int serverRoleId, string location, Commands.ServerResources.ExchangeRoleEntitlementOp entitlements, int apiUserId) => bulkOp.AddMailboxes(input);

        /// <summary>Adds the room or equipment mailboxes of a bulk upload.</summary>
        protected System.Threading.Tasks.Task<StatusDto> AddRoomAndEquipmentMailboxes(Models.Exchange.ExchangeAddBulkMailboxDto input, Commands.ServerResources.ExgMailboxBulkOp bulkOp, int serverRoleId, string location, Commands.ServerResources.ExchangeRoleEntitlementOp entitlements, int apiUserId) => bulkOp.AddMailboxes(input);

        /// <summary>Adds the shared (or user) mailboxes of a bulk upload.</summary>
        protected System.Threading.Tasks.Task<StatusDto> AddSharedMailbox(Models.Exchange.ExchangeAddBulkMailboxDto input, Commands.ServerResources.ExgMailboxBulkOp bulkOp, int serverRoleId, string location, Commands.ServerResources.ExchangeRoleEntitlementOp entitlements, bool isLinked) => bulkOp.AddMailboxes(input);

        /// <summary>Runs the workflow steps of previewed bulk mailboxes; they are logged, no workflow steps are kept here.</summary>
        protected void ExecuteExchangeMailboxWfStepOperations(System.Threading.Tasks.Task<Models.Resources.ServerResourcesUsedReportDto> resources, Models.Exchange.ExgBulkMailboxPreviewDto preview) => BroadcastHook(new { Step = "ExchangeMailbox", preview?.UploadedBulkMailboxPreviews });

        protected void ExecuteExchangePublicMailboxWfStepOperations(System.Threading.Tasks.Task<Models.Resources.ServerResourcesUsedReportDto> resources, Models.Exchange.ExgBulkMailboxPreviewDto preview) => BroadcastHook(new { Step = "ExchangePublicMailbox", preview?.UploadedBulkMailboxPreviews });

        /// <summary>A token of the file-transfer service for the request: a new random one each time.</summary>
        protected Models.Exchange.FileTransferTokenDto GenerateFileTransferToken(Models.Exchange.FileTransferTokenDto request)
        {
            request.AccessToken = Guid.NewGuid().ToString("N");
            return request;
        }

        #endregion

        /// <summary>A new password of 16 letters, digits and signs, with one of each kind.</summary>
        protected static string GetRandomPassword()
        {
            const string upper = "ABCDEFGHJKLMNPQRSTUVWXYZ", lower = "abcdefghijkmnopqrstuvwxyz", digits = "23456789", signs = "!@#$%*-_";
            var bytes = new byte[16];
            using (var random = System.Security.Cryptography.RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            var sets = new[] { upper, lower, digits, signs };
            return new string(bytes.Select((b, i) => { var set = sets[i < 4 ? i : b % 4]; return set[b % set.Length]; }).ToArray());
        }

        /// <summary>Answers with the HTTP status the StatusDto's code names (200 or 400 by its Success when it names none).</summary>
        protected HttpResponseMessage CreateResponseMessage(StatusDto status)
        {
            HttpStatusCode code;
            if (status == null || !Enum.TryParse(status.Code, true, out code) || !Enum.IsDefined(typeof(HttpStatusCode), code))
            {
                code = status != null && status.Success ? HttpStatusCode.OK : HttpStatusCode.BadRequest;
            }
            return CreateHttpResponse(code, status);
        }

        protected HttpResponseMessage GetErrorResponse(HttpStatusCode code, int errorCode)
        {
            return CreateHttpResponse(code, new StatusDto { Code = errorCode.ToString(), Success = false });
        }

        protected HttpResponseMessage HandleException(Exception exception)
        {
            return CreateStatusResponse(HttpStatusCode.InternalServerError, exception.Message);
        }

        /// <summary>Runs the action; an exception becomes a 500 answer.</summary>
        protected HttpResponseMessage ExecuteRequest(Func<HttpResponseMessage> action)
        {
            try
            {
                return action();
            }
            catch (HttpResponseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                return HandleException(exception);
            }
        }

        /// <summary>
        /// Runs the action: an action result is executed, a status answers with its code, anything
        /// else with 200; an exception becomes a 500 answer.
        /// </summary>
        protected HttpResponseMessage ProcessResponse(Func<object> action, string operation, string message)
        {
            return ExecuteRequest(() =>
            {
                var result = action();
                if (result is IHttpActionResult actionResult)
                {
                    return actionResult.ExecuteAsync(System.Threading.CancellationToken.None).Result;
                }
                return result is StatusDto status ? CreateResponseMessage(status) : CreateHttpResponse(HttpStatusCode.OK, result);
            });
        }

        /// <summary>Runs the action; an exception becomes an answer with the given code and its message.</summary>
        protected HttpResponseMessage Execute(object input, HttpStatusCode failureCode, HttpRequestMessage request, Func<HttpResponseMessage> action)
        {
            try
            {
                return action();
            }
            catch (HttpResponseException)
            {
                throw;
            }
            catch (Exception exception)
            {
                return CreateStatusResponse(failureCode, exception.Message);
            }
        }

        protected HttpResponseMessage CreateHttpResponse<T>(HttpStatusCode code, T response) { return CreateHttpResponse(code, (object)response); }
        protected HttpResponseMessage StatusCode(HttpStatusCode code, object response) { return CreateHttpResponse(code, response); }

        /// <summary>Announces the outcome of background work (no hook subscribers are kept here: it is logged).</summary>
        protected void BroadcastHook(object hook)
        {
            BRARENEX.Common.Logging.LogHelper.LogActionResult(BRARENEX.Common.Logging.LogLevel.Info, "Hook", GetType().Name,
                Newtonsoft.Json.JsonConvert.SerializeObject(hook), ApiUserId, Request?.RequestUri?.AbsoluteUri);
        }

        // Runs an action that builds its own response (handed null to start from)
        protected HttpResponseMessage HandleRequest(Func<HttpResponseMessage, HttpResponseMessage> action) { return ExecuteRequest(() => action(null)); }
        protected HttpResponseMessage HandleGetRequest(Func<HttpResponseMessage, HttpResponseMessage> action) { return HandleRequest(action); }
        protected HttpResponseMessage HandlePutRequest(Func<HttpResponseMessage, HttpResponseMessage> action) { return HandleRequest(action); }
        protected HttpResponseMessage HandleTransactionsWithTransactionAuditsLog(Func<HttpResponseMessage, HttpResponseMessage> action) { return HandleRequest(action); }
        // Runs an action that returns a result or its own response; the result is answered with 200
        protected HttpResponseMessage CreateResponse<T>(Func<T> action) { return ExecuteRequest(() => { var result = action(); return result as HttpResponseMessage ?? CreateHttpResponse(HttpStatusCode.OK, (object)result); }); }
        protected HttpResponseMessage CreateResponse(HttpStatusCode code, object response) { return CreateHttpResponse(code, response); }

        protected MediaTypeFormatter GetJsonFormatter() { return Configuration.Formatters.JsonFormatter; }

        /// <summary>The kind of user of the request, as ValidateUserType() found it.</summary>
        protected Services.ValidateUserTypeResult ValidateUserPermissionResult { get; private set; }

        /// <summary>
        /// Finds whether the caller administers the panel or is a client, and keeps that with the
        /// caller's id and permission categories in SessionHelper for the rest of the request.
        /// </summary>
        protected void ValidateUserType()
        {
            ValidateUserPermissionResult = Services.SessionHelper.Load(ApiUserInfo);
        }

        #endregion

        #region Active Directory

        public IUserPermissionsTransaction UserPermissionsTransaction { get; set; }

        /// <summary>Settings of the Active Directory jobs (appSetting RemoteQueuePowershellPort, else the remote shell's default port 5985).</summary>
        protected ComposerConfig composerConfig { get; } = new ComposerConfig();

        public class ComposerConfig
        {
            public int? RemoteQueuePowershellPort =>
                int.TryParse(System.Configuration.ConfigurationManager.AppSettings["RemoteQueuePowershellPort"], out var port) ? port : 5985;
        }

        protected bool HasUserPermission(string applicationObject, Common.Constants.AuthorizationTypes authorizationType) =>
            UserPermissionsTransaction.ValidateUserPermission(applicationObject, authorizationType, ApiUserInfo);

        /// <summary>The host holds every right; another user the read right of the permission category.</summary>
        protected bool CheckPermission(string applicationObject) => IsHost || HasUserPermission(applicationObject, Common.Constants.AuthorizationTypes.View);

        /// <summary>Writes the error to the error log under the caller's id.</summary>
        protected void HandleError(Common.Constants.ExceptionTypes exceptionType, string message)
        {
            new Transactions.ErrorLogTransaction(GetType().Name).LogException(new ErrorLogDto
            {
                Source = Request.Method + " " + Request.RequestUri.AbsolutePath,
                Message = exceptionType + ": " + message,
                UserId = ApiUserId
            });
        }

        /// <summary>The server of the request: the one its "serverId" query names, else the first holding the Active Directory role.</summary>
        protected Models.Servers.ServerDto GetReferrerServerInfo()
        {
            var uow = new UnitOfWork();
            int.TryParse(Request.GetQueryNameValuePairs().FirstOrDefault(x => x.Key == "serverId").Value, out var serverId);
            if (serverId == 0)
            {
                var roles = uow.Repository<ServerRole>().Where(x => x.Name == Common.Constants.ServerRoleNames.ActiveDirectory).Select(x => x.Id).ToList();
                serverId = uow.Repository<ServerRoleSetting>().Where(x => roles.Contains(x.ServerRoleId)).Select(x => x.ServerId).FirstOrDefault();
            }
            return ServerInfo(uow.Repository<Server>().GetWithInclude(x => x.ServerCredential).FirstOrDefault(x => x.Id == serverId));
        }

        /// <summary>The server holding the role of the organization (the route's organizationId when none is given).</summary>
        protected Models.Servers.ServerDto GetOrgServerInfo(int organizationId = 0)
        {
            if (organizationId == 0)
            {
                int.TryParse(Request.GetRouteData()?.Values["organizationId"]?.ToString(), out organizationId);
            }
            var uow = new UnitOfWork();
            var roleId = uow.Repository<Organization>().Where(x => x.Id == organizationId).Select(x => x.ServerRoleId).FirstOrDefault();
            var serverId = uow.Repository<ServerRoleSetting>().Where(x => x.ServerRoleId == roleId).Select(x => x.ServerId).FirstOrDefault();
            return ServerInfo(uow.Repository<Server>().GetWithInclude(x => x.ServerCredential).FirstOrDefault(x => x.Id == serverId));
        }

        /// <summary>True when the user owns the site: the host, the site's owner or the user who created it.</summary>
        protected bool TryValidateOwner(Models.SharePoint.SharePointSiteDto site, int apiUserId)
        {
            if (site == null)
            {
                return false;
            }
            var userId = apiUserId > 0 ? apiUserId : ApiUserId;
            return IsHost || site.OwnerId == userId || new UnitOfWork().Repository<User>().Any(x => x.Id == site.OwnerId && x.CreatedBy == userId);
        }

        /// <summary>The members as the site keeps them: each login name once, trimmed.</summary>
        protected Models.SharePoint.SharePointGroupMemberListDto PopulateOwnerDetails(bool isDefaultSite, int organizationId, Models.SharePoint.SharePointGroupMemberListDto userList) =>
            new Models.SharePoint.SharePointGroupMemberListDto
            {
                Users = (userList?.Users ?? new List<string>()).Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList()
            };

        /// <summary>Notes, for each member, that the panel acted for it on the site now.</summary>
        protected void UpdateServiceLoginTime(int siteId, Models.SharePoint.SharePointGroupMemberListDto userList)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<SharePointUser>();
                foreach (var login in userList?.Users ?? new List<string>())
                {
                    var user = users.FirstOrDefault(x => x.SiteId == siteId && x.LoginName == login) ?? new SharePointUser { SiteId = siteId, LoginName = login };
                    user.LastServiceLogin = DateTime.UtcNow;
                    if (user.Id == 0) users.Add(user); else users.Update(user);
                }
                scope.Complete();
            }
        }

        /// <summary>An empty server (no address) when there is none.</summary>
        private Models.Servers.ServerDto ServerInfo(Server server) =>
            server == null ? new Models.Servers.ServerDto() : Mapper.Map<Models.Servers.ServerDto>(server);

        #endregion
        #region Scheduled services

        /// <summary>The data context the scheduled services name.</summary>
        protected readonly Data.PanelEntities _entity = new Data.PanelEntities();

        public IEmailsTransaction EmailsTransaction { get; set; }
        public IEmailServicesTransaction EmailServicesTransaction { get; set; }

        /// <summary>Logs the job's run under its category, then answers with what the job returns (a status with its own code).</summary>
        protected HttpResponseMessage LogAndExecuteOperation<T>(EventCategoryTypes category, Func<int, T> operation, string description)
        {
            var result = operation(ViewModelHelper.LogEvent(_entity, category, UserId, description));
            return result is StatusDto status ? BuildResponse(status) : CreateHttpResponse(HttpStatusCode.OK, result);
        }

        protected HttpResponseMessage LogAndExecuteOperationForOffice365<T>(EventCategoryTypes category, Func<int, T> operation) => LogAndExecuteOperation(category, operation, null);

        protected HttpResponseMessage OperationResponse(ControllerActionKeys action) =>
            CreateHttpResponse(HttpStatusCode.OK, new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true, Message = action.ToString() });

        /// <summary>Queues the mails (to ToAddress, else to each of Recipients), then sends every queued mail through the mail settings' delivery.</summary>
        protected StatusDto SendEmails(List<EmailDto> emails, bool isSystemEmail = false)
        {
            foreach (var email in emails ?? new List<EmailDto>())
            {
                var addresses = string.IsNullOrWhiteSpace(email.ToAddress) ? (email.Recipients ?? "").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries) : new[] { email.ToAddress };
                foreach (var address in addresses.Select(a => a.Trim()).Where(a => a.Length > 0))
                {
                    EmailsTransaction.AddUpdateEmail(new EmailDto { ToAddress = address, Subject = email.Subject, Body = email.Body, EmailType = email.EmailType ?? (isSystemEmail ? "System" : null), UserId = email.UserId });
                }
            }
            return EmailServicesTransaction.SendEmails();
        }

        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, DateTime> ServerNotified = new System.Collections.Concurrent.ConcurrentDictionary<int, DateTime>();

        /// <summary>True when the pool server's last success mail is older than VmCreateNotifyMinutes (60 when unset); the time is then noted.</summary>
        protected bool ServerNotifyCountLogic(int provisioningServerId)
        {
            var minutes = int.TryParse(ConfigurationManager.GetWebConfigValue("VmCreateNotifyMinutes"), out var value) ? value : 60;
            var now = DateTime.UtcNow;
            if (ServerNotified.TryGetValue(provisioningServerId, out var last) && now - last < TimeSpan.FromMinutes(minutes))
            {
                return false;
            }
            ServerNotified[provisioningServerId] = now;
            return true;
        }

        #endregion
    }
}
