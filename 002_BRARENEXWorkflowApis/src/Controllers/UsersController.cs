/*
 * Exposes the web API endpoints under the "panel-users" route prefix for managing panel users:
 * creating, updating, enabling, disabling, deleting, ownership and password changes, plus
 * profiles, billing config, billing profiles, stats, password recovery and device sign-in. Each
 * action passes a lambda to ExecuteRequest and returns the HttpResponseMessage it yields. Reads
 * and simple edits call the injected transactions directly. Account state changes (create,
 * disable, enable, change password, delete) are first checked against the stored user, then handed
 * to _queuedOperationTransaction as operations built by the Build...Operation helpers. The acting
 * user always comes from CurrentUser, which is also stamped as creator or modifier.
 */
using AutoMapper;
using BRARENEX.Common.Constants.App;
using BRARENEX.Common.Constants.Middleware;
using BRARENEX.Common.ErrorMessages.Workflow;
using BRARENEX.Common.Hooks.UserTypes.Workflow;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("panel-users")]
    [ValidateRights]
    public partial class UsersController : BaseController
    {
        /// <summary>
        /// The injected transaction services are readonly and assigned only in the constructor, so
        /// every action shares the same instances and identifies the acting user through
        /// CurrentUser rather than through any field.
        /// </summary>
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        private readonly ITokenTransaction _tokenTransaction;
        private readonly IBillingConfigTransaction _billingConfigTransaction;
        private readonly IQuotaReportTransaction _quotaReportTransaction;
        private readonly IUserRoleTransaction _userRoleTransaction;
        private readonly IBillingServicesTransaction _billingServicesTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IDatabasesTransaction _databaseTransaction;

        /// <summary>
        /// User Controller Constructor
        /// </summary>
        /// <param name="userTransaction">Instance of a userTransaction</param>
        public UsersController(
            IUserTransaction userTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IEmailHelperTransaction emailHelperTransaction,
            IQueuedOperationTransaction queuedOperationTransaction,
            ITokenTransaction tokenTransaction,
            IBillingConfigTransaction billingConfigTransaction,
            IQuotaReportTransaction quotaReportTransaction,
            IUserRoleTransaction userRoleTransaction,
            IBillingServicesTransaction billingServicesTransaction,
            IOrganizationTransaction organizationTransaction,
            IServersTransaction serversTransaction,
            IDatabasesTransaction databaseTransaction)
        {
            // Each parameter has its own interface type, so a mismatched assignment would not
            // compile even though the parameter order differs from the field order; no argument is
            // checked for null here.
            _emailHelperTransaction = emailHelperTransaction;
            _userPermTransaction = userPermTransaction;
            _userTransaction = userTransaction;
            _queuedOperationTransaction = queuedOperationTransaction;
            _tokenTransaction = tokenTransaction;
            _billingConfigTransaction = billingConfigTransaction;
            _quotaReportTransaction = quotaReportTransaction;
            _billingServicesTransaction = billingServicesTransaction;
            _userRoleTransaction = userRoleTransaction;
            _organizationTransaction = organizationTransaction;
            _serversTransaction = serversTransaction;
            _databaseTransaction = databaseTransaction;
        }

        /// <summary>
        /// Used to Add a users
        /// Apply validation to AddUserDto model
        /// Checks currently logged in user rights
        /// If user is not admin, then webpanel must be sent in the request and pools, servers, site, databases are mapped, otherwise mapped as null
        /// Add user to the usertable and run the process of provisioning.
        /// </summary>
        /// <param name="input">Instance of User (AddUserDto) with {UserName,Password,FullName, OrganizationId, TimeZone} properties</param>
        /// <returns>Success(201-Creted), or 401(Unauthorized), 424 (Error while admin configuration), 409 - Conflict (Duplicate name),  OR 400 - Bad Reuqest (if user name is not unique)</returns>        
        [ValidateModel]
        [Audit("Users", "AddUser", "", "input.UserName")]
        [HttpPost]
        [Route("")]
        public HttpResponseMessage AddUser(AddUserDto input)
        {
            // The whole body runs inside the lambda handed to ExecuteRequest, and its result is
            // returned unchanged; the UnauthorizedAccessException below is thrown out of this
            // lambda rather than turned into a response inside it.
            var response = ExecuteRequest(() =>
            {
                // Non-admin callers must send WebPanelSpecifications with at least one id in each
                // of PoolIds, ServerIds, SiteIds and DbServerRoleIds; a null specification, a null
                // list or an empty list in any of the four throws before anything is stored.
                // Admins skip the whole check, so their specifications may be null or partial.
                // Example: a non-admin sending PoolIds [3], ServerIds [], SiteIds [7],
                // DbServerRoleIds [2] fails on the empty ServerIds.
                if (CurrentUser.IsAdmin == false &&
                    (input.WebPanelSpecifications == null ||
                    input.WebPanelSpecifications.PoolIds == null || !input.WebPanelSpecifications.PoolIds.Any() ||
                    input.WebPanelSpecifications.ServerIds == null || !input.WebPanelSpecifications.ServerIds.Any() ||
                    input.WebPanelSpecifications.SiteIds == null || !input.WebPanelSpecifications.SiteIds.Any() ||
                    input.WebPanelSpecifications.DbServerRoleIds == null || !input.WebPanelSpecifications.DbServerRoleIds.Any()))
                    throw new UnauthorizedAccessException(WorkflowErrorMessages.AccessOrganizationResources);

                // The creator is stamped on the DTO before mapping so that the mapped User carries
                // it into AddUser.
                input.CreatedBy = CurrentUser.UserId;
                // The user row is written first and its generated UserId is copied back onto
                // input, because the queued operation below needs that id; if AddUser throws,
                // nothing is queued.
                input.UserId = _userTransaction.AddUser(Mapper.Map<AddUserDto, User>(input)).UserId;
                // The 201 response is built before queuing because its Content is handed to
                // BuildAddUserOperation; that same response object is then returned, so the client
                // gets the creation-queued status while the rest of the work happens through the
                // queued operation.
                var createdResponse = Request.CreateResponse(HttpStatusCode.Created, new JobStatus(MiddlewareRegistry.UserCreationQueued));
                _queuedOperationTransaction.AddQueuedOperation(BuildAddUserOperation(createdResponse.Content, input.UserId));
                return createdResponse;
            });
            return response;
        }

        /// <summary>
        /// Checks whether the password of a user may be changed by the given user.
        /// </summary>
        /// <param name="userId">User to update</param>
        /// <param name="currentUserId">User performing the update</param>
        private bool IsPasswordChangeAllowed(int userId, int currentUserId)
        {
            // The target is loaded with the second argument true, as in the other state-changing
            // actions. The result is true only when the user exists, is not Deleted, and has
            // currentUserId as PrimaryOwnerId; e.g. user 42 owned by 7 passes only for
            // currentUserId 7.
            var existingUser = _userTransaction.GetUserById(userId, true);
            return existingUser != null
                && existingUser.Status != (int)UserStatus.Deleted
                && existingUser.PrimaryOwnerId == currentUserId;
        }

        /// <summary>
        /// Use to update a user's role and resources limits and status
        /// Updates both userstable and webpanelusertable
        /// </summary>
        /// <param name="userId">Valid integer, primary key of users table</param>
        /// <param name="user">UserUpdateDto</param>
        [Route("{userId:int:min(0)}")]
        [ValidateModel]
        [HttpPut]
        [Audit("Users", "UpdateUser", "userId", "")]
        public HttpResponseMessage UpdateUser(int userId, UserUpdateDto user)
        {
            var response = ExecuteRequest(() =>
            {
                // The gate is the ownership rule from IsPasswordChangeAllowed, so only the primary
                // owner of a non-deleted user gets past it; a caller editing their own record
                // fails unless they are their own primary owner. Everyone else gets 400 with
                // PasswordChangeNotAllowed and nothing is written.
                if (!IsPasswordChangeAllowed(userId, CurrentUser.UserId)) return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.PasswordChangeNotAllowed));

                // LastModifiedBy is set on the DTO before mapping so that the mapped User carries
                // the acting user.
                user.LastModifiedBy = CurrentUser.UserId;

                var mappedUser = Mapper.Map<UserUpdateDto, User>(user);
                // The route id overwrites whatever the mapping produced, so the body cannot
                // redirect the update to a different user.
                mappedUser.UserId = userId;

                // Whatever UpdateUser returns is sent back with 200 without inspection, unlike the
                // profile endpoints, which treat a non-null result as a conflict.
                var result = _userTransaction.UpdateUser(mappedUser);

                return Request.CreateResponse(HttpStatusCode.OK, result);
            });
            return response;
        }

        /// <summary>
        /// Use to disable a User
        /// </summary>
        /// <param name="userId">userId of a user to disable</param>
        /// <param name="disableOptionDto">disableOptionDto contains options to disable user.</param>
        [Route("{userId:int:min(1)}/disable")]
        [HttpPut]
        [Audit("Users", "DisableUser", "userId", "")]
        public HttpResponseMessage DisableUser(int userId, UserDisableOptionDto disableOptionDto)
        {
            var response = ExecuteRequest(() =>
            {
                // Disabling one's own account is refused first, before any lookup, so a
                // self-disable gets 400 even for a valid, active account.
                if (!CanChangeUserState(userId))
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.ActionRestricted));

                var existingUser = _userTransaction.GetUserById(userId, true);

                // A missing or Deleted user gets the same 400 ActionRestricted as a self-disable,
                // so the response does not tell these cases apart.
                if (existingUser == null || existingUser.Status == (int)UserStatus.Deleted)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.ActionRestricted));

                // Disabling an already disabled user is idempotent: 200 with UserAlreadyDisabled
                // and no queued operation.
                if (existingUser.Status == (int)UserStatus.Disabled)
                    return Request.CreateResponse(HttpStatusCode.OK, new JobStatus(WorkflowErrorMessages.UserAlreadyDisabled));

                // The disable options are forwarded to BuildDisableUserOperation as received,
                // together with the target and the acting user.
                _queuedOperationTransaction.AddQueuedOperation(BuildDisableUserOperation(userId, CurrentUser.UserId, disableOptionDto));
                // A 200 with an empty JobStatus means only that the disable was queued; the stored
                // status changes when the queued operation runs.
                return Request.CreateResponse(HttpStatusCode.OK, new JobStatus());
            });
            return response;
        }

        /// <summary>
        /// Used to enable a user
        /// </summary>
        /// <param name="userId">Id of the user</param>
        [Route("{userId:int:min(1)}/enable")]
        [ValidateModel]
        [HttpPut]
        [Audit("Users", "EnableUser", "userId", "")]
        public HttpResponseMessage EnableUser(int userId)
        {
            var response = ExecuteRequest(() =>
            {
                // No self-check runs before this lookup, unlike in DisableUser.
                var existingUser = _userTransaction.GetUserById(userId, true);

                // Missing and Deleted users both get 400 ActionRestricted.
                if (existingUser == null || existingUser.Status == (int)UserStatus.Deleted)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.ActionRestricted));

                // Only Active counts as already enabled; any other non-deleted status, such as
                // Disabled or Blocked, goes on to queue an enable operation.
                if (existingUser.Status == (int)UserStatus.Active)
                    return Request.CreateResponse(HttpStatusCode.OK, new JobStatus(WorkflowErrorMessages.UserAlreadyEnabled));

                // Enabling is only queued; the 200 below does not mean the status has already
                // changed.
                _queuedOperationTransaction.AddQueuedOperation(BuildEnableUserOperation(userId, CurrentUser.UserId));

                return Request.CreateResponse(HttpStatusCode.OK, new JobStatus());
            });
            return response;
        }

        /// <summary>
        /// Used to change password
        /// </summary>
        [Route("{userId:int:min(0)}/change-password")]
        [ValidateModel]
        [Audit("Users", "ChangePassword", "userId", "")]
        [HttpPut]
        public HttpResponseMessage ChangePassword(int userId, UserChangePasswordDto userPasswordDto)
        {
            var response = ExecuteRequest(() =>
            {
                // The checks below run in order and stop at the first failure: a missing user
                // gives UserNameInvalid, a Deleted user ActionRestricted, and a caller who is not
                // the primary owner TaskOwnerChangeOnPrimary, all with 400.
                var existingUser = _userTransaction.GetUserById(userId, true);

                if (existingUser == null) return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));
                if (existingUser.Status == (int)UserStatus.Deleted)return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.ActionRestricted));
                // Only the primary owner may queue a password change, so a user who is not their
                // own primary owner cannot change their own password here.
                if (existingUser.PrimaryOwnerId != CurrentUser.UserId)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.TaskOwnerChangeOnPrimary));

                // The password DTO goes only into the queued operation; no user record is changed
                // during this request, and the 200 below carries no body.
                _queuedOperationTransaction.AddQueuedOperation(BuildChangePasswordOperation(userId, CurrentUser.UserId, userPasswordDto));

                return Request.CreateResponse(HttpStatusCode.OK);
            });
            return response;
        }
        
        /// <summary>
        /// Used to change ownership
        /// </summary>
        [Route("{userId:int:min(1)}/change-ownership"),HttpPut]
        public HttpResponseMessage ChangeOwnership(int userId)
        {
            return this.ExecuteRequest(() =>
            {
                // The ownership change is applied before the reload, so the returned user already
                // reflects it. The acting user's id goes first and the target id second, and no
                // existence or status check runs in this method.
                _userTransaction.ChangePrimaryOwnership(CurrentUser.UserId, userId);
                var existingUser = _userTransaction.GetUserById(userId, true);
                // If the reload finds no user, the response is still 200, with a null body.
                return Request.CreateResponse(HttpStatusCode.OK, existingUser);
            });
        }

        /// <summary>
        /// Used to get user details
        /// </summary>
        [Route("{userId:int:min(0)}",Name="GetUserDetails")]
        [Route("{userId:int:min(0)}/{addRole}")]        
        [AllowDefaulter]
        [HttpGet]
        public HttpResponseMessage GetUserDetails(int userId,bool addRole=false)
        {
            var response = ExecuteRequest(() =>
            {
                // Two routes lead here: the second binds addRole from its last path segment, which
                // must parse as a bool (e.g. /15/true), while the first leaves it false. addRole
                // becomes GetUserById's second argument, which the state-changing actions always
                // pass as true.
                var existingUser = _userTransaction.GetUserById(userId,addRole);
                // A missing user yields 400 with UserNameInvalid rather than 404.
                if (existingUser == null) return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));
                return Request.CreateResponse(HttpStatusCode.OK, existingUser);
            });
            return response;
        }

        /// <summary>
        /// Used to delete a user
        /// </summary>
        [Audit("Users", "DeleteUser", "userId", "")]
        [Route("{userId:int:min(1)}")]        
        [HttpDelete]
        public HttpResponseMessage DeleteUser(int userId,bool advanceDelete=false)
        {
            var response = ExecuteRequest(() =>
            {
                var existingUser = _userTransaction.GetUserById(userId, true);

                // An already deleted user is reported as invalid, so a repeated delete gets 400
                // instead of queuing again.
                if (existingUser == null || existingUser.Status == (int)UserStatus.Deleted)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));

                // Deletion is allowed for the primary owner or for the user themselves; e.g. user
                // 42 owned by 7 can be deleted by 7 or by 42, and anyone else gets 400. A user
                // flagged as defaulter additionally needs the caller's token to be acting as
                // Administrator.
                if (existingUser.PrimaryOwnerId != CurrentUser.UserId
                    && existingUser.UserId != CurrentUser.UserId)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.TaskOwnerChangeOnPrimary));

                // If user is flagged as defaulter.
                if (existingUser.IsDefaulter == true &&
                    CurrentUser.AccessTokenData.Payload.ActingAs != (int)HooksActingAsTypes.Administrator)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.NeedAdminAccess));

                bool hasRegisteredServers;
                // Only the returned collection drives the check below: without advanceDelete, a
                // user who still has registered servers is not deleted, and the response is 409
                // with the servers serialized to JSON inside the JobStatus, so the client can show
                // them and retry with advanceDelete=true. A null or empty collection goes on to
                // deletion.
                var registeredServers = _userTransaction.GetRegisteredServers(userId, out hasRegisteredServers);


                // Advance delete required.                
                if (advanceDelete == false && registeredServers != null && registeredServers.Any())
                    return Request.CreateResponse(HttpStatusCode.Conflict, new JobStatus(SerializeServers(registeredServers)));

                // Deletion is only queued; the 200 carries UserDeletionQueued, and the stored
                // status changes when the operation runs.
                _queuedOperationTransaction.AddQueuedOperation(BuildDeleteUserOperation(userId, CurrentUser.UserId));
                return Request.CreateResponse(HttpStatusCode.OK, new JobStatus(MiddlewareRegistry.UserDeletionQueued));
            });
            return response;
        }

        /// <summary>
        /// Used to check username availibility
        /// </summary>
        [Route("user-names/{userName}")]
        [HttpGet]
        public HttpResponseMessage IsLoginNameAvailable(string userName)
        {
            return this.ExecuteRequest(() =>
            {
                // Availability is reported through the status code alone: 409 when the login name
                // exists and 200 when it is free, with no body in either case.
                var isExists = _userTransaction.IsLoginNameExists(userName);
                if (isExists) return Request.CreateResponse(HttpStatusCode.Conflict);
                return Request.CreateResponse(HttpStatusCode.OK);
            });
        }

        /// <summary>
        /// Used to retrieve search users from Auth Controller (Default Controller)
        /// This function is used to filter search. If done as root user, then ownerId is ignored.
        /// If IsAdmin = true is passed, then Admin users are returned as well as non-admin.
        /// </summary>
        /// <param name="searchDto">Contains search parameters to search users</param>
        [Route("")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllUsers([FromUri] UsersSearchDto searchDto)
        {
            var response = ExecuteRequest(() =>
            {
                // Scoping is left to the transaction: it receives the caller's id and the
                // ConditionalApiUserId from the access token's account list along with the
                // query-bound filters, and its result is returned as is.
                var users = _userTransaction.GetAllUsers(CurrentUser.UserId, CurrentUser.AccessTokenData.AccountList.ConditionalApiUserId, searchDto);

                return Request.CreateResponse(HttpStatusCode.OK, users);
            });
            return response;
        }

        /// <summary>
        /// Used to change user's description and description type
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="userDetail">Instance of UserChangeDescriptionDto class</param>
        [Route("{userId:int:min(0)}/description")]        
        [HttpPut]
        [ValidateModel]
        [Audit("Users", "EditUserDetails", "userId", "")]
        public HttpResponseMessage EditUserDetails(int userId, UserChangeDescriptionDto userDetail)
        {
            // The target userId and the acting user's id are passed to UpdateUserDetails together,
            // and its result becomes the 200 body; this method itself runs no existence or
            // ownership check.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK,
                _userTransaction.UpdateUserDetails(userId, CurrentUser.UserId, userDetail))
            );
        }

        /// <summary>
        /// Used to GetUserBillingDetails
        /// </summary>
        /// <param name="userId">Valid positive non zero integer. UserId to get billing config details.</param>
        [Route("{userId:int:min(0)}/billing-detail",
            Name ="GetUserBillingDetails")]
        [AllowDefaulter,HttpGet]
        public HttpResponseMessage GetUserBillingDetails(int userId)
        {
            // The four billing read endpoints differ only in the UserBillingDetailType passed to
            // GetUserBillingResponse, whose return value is the whole response; this one asks for
            // BillingDetail.
            var response = ExecuteRequest(() => GetUserBillingResponse(userId, UserBillingDetailType.BillingDetail));
            return response;
        }

        /// <summary>
        /// Used to get user's billing settings.
        /// </summary>
        [Route("{userId:int:min(0)}/billing-settings", Name = "GetUserBillingSettings")]
        [AllowDefaulter, HttpGet]
        public HttpResponseMessage GetUserBillingSettings(int userId)
        {
            // Same path as the billing detail endpoint, asking for BillingSettings.
            var response = ExecuteRequest(() => GetUserBillingResponse(userId, UserBillingDetailType.BillingSettings));
            return response;
        }

        /// <summary>
        /// Used to get user's billing config.
        /// </summary>
        /// <param name="userId">UserId</param>
        [Route("{userId:int:min(0)}/user-billing-config", Name = "GetUserBillingConfig")]
        [AllowDefaulter, HttpGet]
        public HttpResponseMessage GetUserBillingConfig(int userId)
        {
            // Same path again, asking for BillingConfig; like the two above, it carries
            // AllowDefaulter.
            var response = ExecuteRequest(() => GetUserBillingResponse(userId, UserBillingDetailType.BillingConfig));
            return response;
        }

        /// <summary>
        /// Used to get user's purchase limit.
        /// </summary>
        [Route("{userId:int:min(0)}/purchase-limit", Name = "GetUserPurchaseLimit")]
        [HttpGet]
        public HttpResponseMessage GetUserPurchaseLimit(int userId)
        {
            // Asks for PurchaseLimit; unlike the other three billing reads, this route has no
            // AllowDefaulter attribute.
            var response = ExecuteRequest(() => GetUserBillingResponse(userId, UserBillingDetailType.PurchaseLimit));
            return response;
        }

        /// <summary>
        /// Used to update a user's billing config
        /// </summary>
        [Route("{userId:int:min(1)}/user-billing-config",Name="UpdateUserBillingConfig")]
        [Audit("Users","UpdateUserBillingConfig","userId","")]
        [HttpPut]
        public HttpResponseMessage UpdateUserBillingConfig(int userId, UserBillingCreditDto userBillingConfig)
        {
            var response = ExecuteRequest(() =>
            {
                // The stored config is read first (the caller's id goes along with the target),
                // and only the fields assigned below are overwritten; every other field keeps its
                // stored value when the object is written back.
                var billingConfig = _billingConfigTransaction.GetUserBillingConfig(userId, CurrentUser.UserId);

                // Every update through this endpoint sets the resource capacity to UserLevel,
                // whatever was stored before.
                billingConfig.ResourceCapacity = ((int)ResourceCapacity.UserLevel);
                // The DTO quotas are copied into the megabyte fields with no conversion: a
                // MaxAllowedDiskQuota of 2048 becomes KeyResourceMaxDiskSpaceInMb 2048.
                billingConfig.KeyResourceMaxDiskSpaceInMb = userBillingConfig.MaxAllowedDiskQuota;
                billingConfig.KeyResourceMaxDatabaseSizeInMb = userBillingConfig.MaxAllowedDatabaseQuota;
                billingConfig.PurchaseLimit = userBillingConfig.PurchaseLimit;
                // The modifier is always the caller, and both billing-cycle and defaulter flags
                // are taken from the body as sent.
                billingConfig.ModifiedBy = CurrentUser.UserId;
                billingConfig.IsInBillingCycle = userBillingConfig.IsInBillingCycle;
                billingConfig.IsDefaulter = userBillingConfig.IsDefaulter;

                // The whole modified object is written back in a single call, and the 200 below
                // has no body.
                _billingConfigTransaction.UpdateUserBillingConfig(billingConfig);

                return Request.CreateResponse(HttpStatusCode.OK);
            });
            return response;
        }

        /// <summary>
        /// Used to resume user's billing cycle
        /// </summary>
        [Route("{userId:int:min(1)}/resumebillingcycle")]
        [ValidateModel, HttpPost]
        [Audit("billingConfig", "ResumeBillingCycle", "userId", "")]
        [AllowDefaulter]
        public HttpResponseMessage ResumeBillingCycle(int userId)
        {
            var response = ExecuteRequest(() =>
            {
                // A new BillingEngine is created for each request; it receives the target user
                // first and the acting user second. AllowDefaulter lets a flagged user reach this
                // route.
                new BillingEngine().ChangeUserPlanState(userId, CurrentUser.UserId);
                return Request.CreateResponse(HttpStatusCode.OK);
            });
            return response;
        }

        /// <summary>
        /// Used to update a user's profile
        /// </summary>
        [Route("{userId:int:min(0)}/general-profile")]
        [ValidateModel]
        [Audit("Users", "UpdateUserProfile", "userId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateUserProfile(int userId, UserProfileDto input)
        {
            var response = ExecuteRequest(() =>
            {
                // Callers may read or edit only their own profile unless they are admins; any
                // other target gets 400 with AccessOrganizationResources before any lookup.
                if (CurrentUser.UserId != userId && CurrentUser.IsAdmin != true)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.AccessOrganizationResources));

                // Unlike the state-changing actions, the profile lookup passes false as the second
                // argument.
                var existingUser = _userTransaction.GetUserById(userId, false);

                if (existingUser == null)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));
                // Admin accounts and Blocked accounts cannot be edited through this endpoint,
                // whether by themselves or by an admin.
                if (existingUser.IsAdmin == true)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.IsAdminCantUpdate));
                if (existingUser.Status == (int)UserStatus.Blocked)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.IsBlockedCantUpdate));

                var updatedUser = Mapper.Map<UserProfileDto, User>(input);
                // The route id overwrites the mapped id, so the body cannot target another user.
                updatedUser.UserId = userId;

                // In the self-edit branch, UpdateType is set to 0 and UpdateUser's result is
                // ignored, so a self-edit always answers 200; only the admin path below inspects
                // the result.
                if (CurrentUser.UserId == userId)
                {
                    // If the user itself updates it
                    updatedUser.UpdateType = 0;
                    updatedUser.LastModifiedBy = userId;
                    _userTransaction.UpdateUser(updatedUser);
                    return Request.CreateResponse(HttpStatusCode.OK);
                }

                // An admin editing someone else is recorded as the modifier, and UpdateType keeps
                // whatever the mapping produced.
                updatedUser.LastModifiedBy = CurrentUser.UserId;

                // A non-null result is answered below as 409, carrying its Status together with
                // ValueCannotBeUpdated; null means the update went through.
                var updateResult = _userTransaction.UpdateUser(updatedUser);

                // Check if user email already exists
                if (updateResult != null) return Request.CreateResponse(HttpStatusCode.Conflict, new JobStatus(updateResult.Status, WorkflowErrorMessages.ValueCannotBeUpdated));

                return Request.CreateResponse(HttpStatusCode.OK);
            });
            return response;
        }

        /// <summary>
        /// Used to get a user's profile
        /// </summary>
        /// <param name="userId">UserId</param>
        [AllowDefaulter]
        [Route("{userId:int:min(0)}/general-profile")]
        [HttpGet]
        public HttpResponseMessage GetUserProfileDetails(int userId)
        {
            var response = ExecuteRequest(() =>
            {
                // Same self-or-admin rule as the profile update, but here admin and Blocked
                // accounts are readable; only a missing user gets 400.
                if (CurrentUser.UserId != userId && CurrentUser.IsAdmin != true)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.AccessOrganizationResources));

                var existingUser = _userTransaction.GetUserById(userId, false);
                if (existingUser == null) return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));
                return Request.CreateResponse(HttpStatusCode.OK, existingUser);
            });
            return response;
        }

        /// <summary>
        /// Update user's basic microsoft profile
        /// </summary>
        [Route("{userId:int:min(0)}/microsoft-profile")]
        [ValidateModel]
        [Audit("Users", "UpdateUserMicrosoftProfile", "userId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateUserMicrosoftProfile(int userId, UserMicrosoftProfileDto input)
        {
            var response = ExecuteRequest(() =>
            {
                // Follows the same steps as UpdateUserProfile: self-or-admin access, then 400 for
                // missing, admin or Blocked targets, then the route id overrides the mapped id.
                if (CurrentUser.UserId != userId && CurrentUser.IsAdmin != true)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.AccessOrganizationResources));

                var existingUser = _userTransaction.GetUserById(userId, false);

                if (existingUser == null)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.UserNameInvalid));
                if (existingUser.IsAdmin == true)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.IsAdminCantUpdate));
                if (existingUser.Status == (int)UserStatus.Blocked)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, new JobStatus(WorkflowErrorMessages.IsBlockedCantUpdate));

                var updatedUser = Mapper.Map<UserMicrosoftProfileDto, User>(input);
                updatedUser.UserId = userId;

                // The self-edit branch sets UpdateType to 5 where the general profile sets 0;
                // apart from the source DTO, this value is the only difference between the two
                // self-edit paths. It also ignores UpdateUser's result and always answers 200.
                if (CurrentUser.UserId == userId)
                {
                    // If the user itself updates it
                    updatedUser.UpdateType = 5;
                    updatedUser.LastModifiedBy = userId;
                    _userTransaction.UpdateUser(updatedUser);
                    return Request.CreateResponse(HttpStatusCode.OK);
                }

                // An admin editing someone else is recorded as modifier, and a non-null UpdateUser
                // result becomes a 409, as in the general profile update.
                updatedUser.LastModifiedBy = CurrentUser.UserId;

                var updateResult = _userTransaction.UpdateUser(updatedUser);

                // Check if user email already exists
                if (updateResult != null) return Request.CreateResponse(HttpStatusCode.Conflict, new JobStatus(updateResult.Status, WorkflowErrorMessages.ValueCannotBeUpdated));

                return Request.CreateResponse(HttpStatusCode.OK);
            });
            return response;
        }

        /// <summary>
        /// Used to add a billing profile
        /// </summary>
        [Route("billing-profiles")]
        [ValidateModel]        
        [HttpPost]
        [Audit("Users", "AddBillingProfile", "userId", "input.UserName")]
        public HttpResponseMessage AddBillingProfile(BillingProfileDto input)
        {
            return this.ExecuteRequest(() =>
            {
                // The body is mapped by MapBillingProfile with no id, and whatever
                // AddBillingProfile returns becomes the 201 body.
                var createdResponse = Request.CreateResponse(HttpStatusCode.Created, _userTransaction.AddBillingProfile(MapBillingProfile(input)));
                return createdResponse;
            });
        }

        /// <summary>
        /// Used to update a billing profile
        /// </summary>
        /// <param name="billingProfileId">A valid integer</param>
        [Route("billing-profiles/{billingProfileId:int:min(1)}")]
        [ValidateModel]        
        [HttpPut]
        [Audit("Users", "UpdateBillingProfile", "input.UserId", "")]
        public HttpResponseMessage UpdateBillingProfile(int billingProfileId, BillingProfileDto input)
        {
            return this.ExecuteRequest(() =>
            {
                // The route id is handed to MapBillingProfile along with the body, and the
                // transaction's return value becomes the 200 body.
                var updatedResponse = Request.CreateResponse(HttpStatusCode.OK, _userTransaction.UpdateBillingProfile(MapBillingProfile(input, billingProfileId)));
                return updatedResponse;
            });
        }

        /// <summary>
        /// Used to activate a billing profile
        /// </summary>
        [Route("billing-profiles/{billingProfileId:int:min(1)}/activate"), HttpPut]
        [Audit("Users", "ActivateBillingProfile", "billingProfileId", "")]
        public HttpResponseMessage ActivateBillingProfile(int billingProfileId)
        {
            return this.ExecuteRequest(() =>
            {                
                // Activation and deactivation share ActivateBillingProfile and differ only in the
                // flag, true here; CreateResponse() with no status argument still yields 200.
                _userTransaction.ActivateBillingProfile(billingProfileId,true, CurrentUser.UserId);
                return Request.CreateResponse();
            });
        }

        /// <summary>
        /// Used to deactivate a Billing Profile
        /// </summary>
        [Audit("Users", "DeactivateBillingProfile", "billingProfileId", "")]
        [Route("billing-profiles/{billingProfileId:int:min(1)}/deactivate"), HttpPut]
        public HttpResponseMessage DeactivateBillingProfile(int billingProfileId)
        {
            return this.ExecuteRequest(() =>
            {                
                // The flag is false here; the caller's id again goes along as the third argument.
                _userTransaction.ActivateBillingProfile(billingProfileId, false, CurrentUser.UserId);
                return Request.CreateResponse(HttpStatusCode.OK);
            });
        }

        /// <summary>
        /// Used to set default billing profile for user.
        /// </summary>
        [Audit("Users", "SetDefaultBillingProfile", "billingProfileId", "")]
        [Route("billing-profiles/{billingProfileId:int:min(1)}/default"), HttpPut]
        public HttpResponseMessage SetDefaultBillingProfile(int billingProfileId)
        {
            return this.ExecuteRequest(() =>
            {                
                // The caller's id fills both the first and third arguments, with the profile id
                // between them, so this endpoint always works on the caller's own account; no user
                // id can be chosen by route.
                _userTransaction.ChangeDefaultProfileState(CurrentUser.UserId,billingProfileId, CurrentUser.UserId);
                return Request.CreateResponse(HttpStatusCode.OK);
            });
        }

        /// <summary>
        /// Used to get details of a billing profile
        /// </summary>
        [Route("billing-profiles/{billingProfileId:int:min(1)}", Name = "GetBillingProfileDetails")]
        [HttpGet]
        [AllowDefaulter]
        public HttpResponseMessage GetBillingProfileDetails(int billingProfileId)
        {
            return this.ExecuteRequest(() =>
            {
                // A missing profile yields 404 with a null body, while a missing user elsewhere in
                // this controller yields 400.
                var billingProfile = _userTransaction.GetBillingProfileDetails(billingProfileId, CurrentUser.UserId);
                return billingProfile == null ? Request.CreateResponse(HttpStatusCode.NotFound, billingProfile)
                : Request.CreateResponse(HttpStatusCode.OK, billingProfile);
            });
        }

        /// <summary>
        /// Used to get list of billing profiles
        /// </summary>
        [Route("billing-profiles")]
        [ValidateModel]
        [HttpGet]
        [AllowDefaulter]
        public HttpResponseMessage GetAllBillingProfiles([FromUri] BillingProfileSearchDto searchDto)
        {
            // The search DTO is bound from the query string through FromUri, and the results are
            // scoped by the caller's id.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.GetAllBillingProfiles(CurrentUser.UserId, searchDto)));
        }

        /// <summary>
        /// Used to delete a billing profile
        /// </summary>
        [Route("billing-profiles/{billingProfileId:int:min(1)}"), HttpDelete]
        [Audit("Users", "DeleteBillingProfile", "billingProfileId", "")]
        public HttpResponseMessage DeleteBillingProfile(int billingProfileId)
        {return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.DeleteProfile(CurrentUser.UserId,billingProfileId, CurrentUser.UserId)));
        }

        /// <summary>
        /// Used to get user's and task stats
        /// </summary>
        /// <param name="statstype">Valid string. Can have value [Tasks, UsersEmployees,Users, Employees, ServersDatabases, Servers, Databases]</param>
        [Route("summary/{statstype}")]
        [HttpGet]
        public HttpResponseMessage GetAllStats(string statstype="Users-Customers")
        {
            return this.ExecuteRequest(() =>
            {
                // The stats type from the path is passed as received, together with the caller's
                // id and raw access token; the transaction interprets the type and builds the
                // result.
                var stats = _userTransaction.GetAllStats(statstype,CurrentUser.UserId, CurrentUser.AccessToken);
                return Request.CreateResponse(HttpStatusCode.OK, stats);
            });
        }

        #region Password Reterival/confirmation

        /// <summary>
        /// Sends a password reterival request to user.
        /// </summary>
        [Route("passwords/{userName}/request"), HttpGet, AllowAnonymous]
        public HttpResponseMessage ReterievePassword(string userName)
        {
            // AllowAnonymous lets unauthenticated callers start recovery by user name; the status
            // code is 200 whatever RetrievePassword returns.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK,_userTransaction.RetrievePassword(userName)));
        }

        /// <summary>
        /// Used to confirm the password reterival process of a user.
        /// </summary>
        [Route("passwords/{confirmationHash}/confirm"), HttpGet, AllowAnonymous]
        [Audit("Users", "SendPasswordConfirm", "confirmationHash", "")]
        public HttpResponseMessage SendPasswordConfirm(string confirmationHash)
        {
            return this.ExecuteRequest(() =>
            {
                // Also anonymous: the confirmation hash from the path is the only input. The
                // status comes from the result's AppStatusCode: 200 only when it equals
                // PasswordChanged, otherwise 400, with the result as the body either way.
                var result = _userTransaction.SendPasswordToUser(confirmationHash);
                return Request.CreateResponse(result.AppStatusCode==WorkflowErrorMessages.PasswordChanged? 
                    HttpStatusCode.OK: HttpStatusCode.BadRequest, result);
            });
        }

        /// <summary>
        /// Used to change a user's password 
        /// </summary>
        [Route("passwords/{userName}"), HttpPost]
        public HttpResponseMessage SendPasswordToUser(string userName)
        {
            // Unlike the two anonymous routes above, this needs a signed-in caller, whose id goes
            // with the target user name; the answer is 200 whatever the transaction returns.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.SendPasswordChangeRequest(CurrentUser.UserId, userName)));
        }

        #endregion

        /// <summary>
        /// Checks whether the state of the given user may be changed by the current user.
        /// </summary>
        /// <param name="userId">User whose state is changed</param>
        private bool CanChangeUserState(int userId)
        {
            // Only self-targeting is refused: with CurrentUser.UserId 7, id 7 returns false and
            // any other id returns true. Ownership and status are checked elsewhere.
            return userId != CurrentUser.UserId;
        }

        /// <summary>
        /// Serializes the registered servers of a user.
        /// </summary>
        /// <param name="servers">Registered servers</param>
        private static string SerializeServers(object servers)
        {
            // Newtonsoft.Json turns whatever GetRegisteredServers returned into a JSON string,
            // which DeleteUser places inside the 409 JobStatus.
            return JsonConvert.SerializeObject(servers);
        }

        #region Device Signin
        /// <summary>
        /// Used by app to update a user's device signin key
        /// </summary>
        [Route("device-signin")]
        [ValidateModel, HttpPut,
         Audit("Users", "UpdateUserDeviceId","","userDevice.DeviceId")]
        public HttpResponseMessage UpdateUserDeviceId([FromUri] UserDeviceDto userDevice)
        {
            // The device DTO is bound from the query string even on this PUT. A null
            // DeviceTypeCode falls back to WorkflowErrorMessages.Default and a null SubscriptionId
            // falls back to the DeviceId; e.g. DeviceId "abc" with no SubscriptionId passes "abc"
            // for both.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.UpdateUserDeviceId(CurrentUser.UserId, 
                userDevice.DeviceId,userDevice.DeviceTypeCode ?? WorkflowErrorMessages.Default,userDevice.SubscriptionId ?? userDevice.DeviceId)));
        }

        /// <summary>
        /// Used to delete a user device from signin list.
        /// </summary>
        [Route("device-signin")]
        [Audit("Users", "DeleteUserDeviceId", "", "deviceId")]
        [HttpDelete]
        public HttpResponseMessage DeleteUserDeviceId(string deviceId)
        {
            // deviceId binds from the query string, and the removal is scoped to the caller's id,
            // so only the caller's own device entries are addressed.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.DeleteUserDeviceId(CurrentUser.UserId, deviceId)));
        }


        /// <summary>
        /// Used to get all user devices
        /// </summary>
        [Route("user-devices")]
        [HttpGet]
        public HttpResponseMessage GetAllUserDevices()
        {
            // Lists devices for the caller only; the route accepts no user id.
            return this.ExecuteRequest(() => Request.CreateResponse(HttpStatusCode.OK, _userTransaction.GetAllUserDevices(CurrentUser.UserId)));
        }
        #endregion
    }
}
