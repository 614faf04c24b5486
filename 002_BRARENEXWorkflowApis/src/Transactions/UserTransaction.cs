/*
 * Serves user records to the API filters and the panel. The auth filters call IsUnAuthorisedUser,
 * which hands the token to TokenTransaction and compares the owning user's name; the refusal
 * methods build StatusDto objects whose Code is the HTTP status as text. Every data method opens
 * its own UnitOfWorkScope, works through a fresh UnitOfWork repository and calls Complete only on
 * paths that finished, so early returns leave the scope uncompleted. Users form an ownership tree
 * through OwnerId, with the host owning itself, and ownership checks, listings and statistics walk
 * or filter that tree. TokenTransaction and EmailHelperTransaction must be assigned before token
 * checks and password mails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants.App;
using BRARENEX.Common.ErrorMessages.Workflow;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using User = BRARENEX.DAL.Entities.User;
using UserModel = BRARENEX.Workflow.Apis.Models.User.User;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Users (User rows): the token check of AuthenticateAttribute and the statuses the filters
    /// answer with (codes as ErrorController reads them: 404 a wrong signature, 401 no permission);
    /// panel users with their profiles, billing profiles (BillingProfile rows), devices
    /// (UserDevices rows) and password recovery by mail. A user is Active or Disabled by its
    /// IsActive; a deleted user's row is gone.
    /// </summary>
    public class UserTransaction : TransactionBase, IUserTransaction
    {
        /// <summary>
        /// Only hands the logger and name to TransactionBase. The two service properties are not
        /// set here and need assigning before IsUnAuthorisedUser or the password methods run.
        /// </summary>
        public UserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ITokenTransaction TokenTransaction { get; set; }

        public IEmailHelperTransaction EmailHelperTransaction { get; set; }

        /// <summary>
        /// Template names passed to EmailHelperTransaction.SendEmail; the PasswordMail tags fill
        /// their placeholders.
        /// </summary>
        private const string PasswordRetrievalTemplate = "PasswordRetrieval";
        private const string PasswordChangedTemplate = "PasswordChanged";

        /// <summary>The caller has no right to the resource.</summary>
        public static StatusDto UnAuthorises()
        {
            return Refusal(HttpStatusCode.Unauthorized, "permission denied");
        }

        /// <summary>No live token of that user: the signature is incorrect.</summary>
        public StatusDto NotFound()
        {
            return Refusal(HttpStatusCode.NotFound, "signature is incorrect");
        }

        public StatusDto UserNameNotInRequest()
        {
            return Refusal(HttpStatusCode.BadRequest, "user name is missing from the Authorization header");
        }

        public StatusDto InvalidRequest()
        {
            return Refusal(HttpStatusCode.BadRequest, "the request has no Basic Authorization header");
        }

        /// <summary>
        /// Success when the token is a live, verified token of the named user. The user record holds
        /// no payment status, so allowDefaulter changes nothing here.
        /// </summary>
        public StatusDto IsUnAuthorisedUser(string userName, string token, bool allowDefaulter, string ipAddress)
        {
            // The caller's address goes to ValidateToken along with the token. A null user and a
            // token belonging to another user both answer 404 with the same message, so the reply
            // doesn't tell which case failed.
            var user = TokenTransaction.ValidateToken(token, ipAddress);
            if (user == null || !string.Equals(user.UserName, userName, StringComparison.OrdinalIgnoreCase))
            {
                return NotFound();
            }
            return new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
        }

        /// <summary>The user's Exchange policies on the server role become those handed in (ExgConfTransaction keeps them).</summary>
        public BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPolicyListDto AssignExchangePolicies(int apiUserId, int userId, BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPoliciesDto policies)
        {
            // The ids are written into the caller's object before it is passed on, so the caller's
            // copy changes too.
            policies.UserId = userId;
            policies.ApiUserId = apiUserId;
            // A new ExgConfTransaction is created for each call and shares this instance's logger.
            return new ExgConfTransaction(_logger, nameof(ExgConfTransaction)).AssignUserPolicies(policies);
        }

        public ApiUserContext GetOwnerByUsername(string userName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // An empty or null name means the host: the lowest-id user with IsHost set.
                // Otherwise the user must match UserName exactly.
                var user = string.IsNullOrEmpty(userName)
                    ? users.Where(u => u.IsHost == true).OrderBy(u => u.Id).FirstOrDefault()
                    : users.Where(u => u.UserName == userName).FirstOrDefault();
                scope.Complete();
                // No user gives ids of -1 rather than null, so callers test UserId instead of
                // checking for null.
                return user == null ? new ApiUserContext { UserId = -1, OwnerId = -1 }
                    : new ApiUserContext { UserId = user.Id, UserName = user.UserName, OwnerId = user.OwnerId, IsHost = user.IsHost == true };
            }
        }

        public int GetConditionalRequestApiUserId(int apiUserId)
        {
            return apiUserId;
        }

        public bool IsUserUnderParent(int parentId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // Walks owner links upward, starting from the user's own owner, and returns true
                // as soon as one of them is parentId. The walk stops at a missing row, at a
                // self-owned user, or after 32 steps, and any of those gives false. Example: 7
                // owned by 3, 3 owned by 1, 1 owning itself. IsUserUnderParent(1, 7) checks owner
                // 3, then owner 1, and returns true.
                var user = users.Get(userId);
                // The host owns itself: the chain ends where a user is its own owner.
                for (var depth = 0; user != null && user.OwnerId != user.Id && depth < 32; depth++)
                {
                    if (user.OwnerId == parentId)
                    {
                        return true;
                    }
                    user = users.Get(user.OwnerId);
                }
                scope.Complete();
                return false;
            }
        }

        public bool IsSubUser(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = users.Get(userId);
                // A sub-user is one whose owner row exists and is not the host. A user owned by
                // the host, the host itself (self-owned) and an unknown user all give false.
                var owner = user == null ? null : users.Get(user.OwnerId);
                scope.Complete();
                return owner != null && owner.IsHost != true;
            }
        }

        /// <summary>No approval store is kept: nothing waits for an approval here.</summary>
        public bool AddApproval(object approval)
        {
            return false;
        }

        public ApiUserContext GetApiUser()
        {
            // The id comes from the request's claims through UserClaimHelper. An unknown id gives
            // the same -1 context as GetOwnerByUsername.
            var userId = BRARENEX.Common.Helpers.UserClaimHelper.GetUserId();
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().Get(userId);
                scope.Complete();
                return user == null ? new ApiUserContext { UserId = -1, OwnerId = -1 }
                    : new ApiUserContext { UserId = user.Id, UserName = user.UserName, OwnerId = user.OwnerId, IsHost = user.IsHost == true };
            }
        }

        public int GetAccountOwnerId(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().Get(userId);
                scope.Complete();
                // 0 stands for an unknown user. The host gets its own id back, since it owns
                // itself.
                return user == null ? 0 : user.OwnerId;
            }
        }

        public int GetConditionalApiUserId()
        {
            return BRARENEX.Common.Helpers.UserClaimHelper.GetUserId();
        }

        /// <summary>
        /// An unknown caller maps to the -1 context, whose IsHost is false.
        /// </summary>
        public bool IsSuperAdmin() => GetApiUser().IsHost;

        public int GetUserApiUserId() => 0;

        public bool IsProspectPortalApplicationUser() => false;

        public int GetUserAgainstApiUserId(int apiUserId) => apiUserId;

        /// <summary>
        /// The parent is the direct owner only, not the top of the chain, and 0 for an unknown
        /// user.
        /// </summary>
        public int GetParentId(int userId) => GetAccountOwnerId(userId);

        public int ConditionalApiUser(bool ownerBilling = false, object item = null)
        {
            var userId = GetConditionalApiUserId();
            // With ownerBilling set, the caller's owner is used instead, so a sub-user's billing
            // falls to its owner. item is not read.
            return ownerBilling ? GetAccountOwnerId(userId) : userId;
        }

        private static StatusDto Refusal(HttpStatusCode code, string message)
        {
            return new StatusDto { Code = ((int)code).ToString(), Success = false, Message = message };
        }
    

        #region Users

        /// <summary>Adds the user; a login name that is taken is refused with 409 Conflict.</summary>
        public UserModel AddUser(UserModel user)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // The name check and the insert run in the same scope, and the check is an exact
                // UserName match.
                if (users.Any(u => u.UserName == user.UserName))
                {
                    // The conflict leaves the scope without Complete. Double quotes are removed
                    // from the name because a quote would end the string inside the hand-built
                    // JSON message.
                    throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.Conflict)
                    {
                        Content = new StringContent("{\"Message\":\"The login name " + user.UserName.Replace("\"", "") + " is already taken.\"}", System.Text.Encoding.UTF8, "application/json")
                    });
                }
                // The creator becomes the owner, so the new user sits directly under CreatedBy in
                // the ownership tree; it starts active.
                var entity = users.Add(new User
                {
                    UserName = user.UserName,
                    Password = user.Password,
                    FullName = user.FullName,
                    Email = user.Email,
                    RoleId = user.RoleId,
                    OwnerId = user.CreatedBy,
                    CreatedBy = user.CreatedBy,
                    CreatedDate = DateTime.Now,
                    IsActive = true
                });
                scope.Complete();
                // The new id is written back into the caller's model as well as into the returned
                // copy.
                user.UserId = entity.Id;
                return ToUser(entity);
            }
        }

        public AddUserDto AddUser(AddUserDto user)
        {
            // Only these fields pass through. The id of the added user is written back into the
            // same DTO that is returned.
            var added = AddUser(new UserModel { UserName = user.UserName, Password = user.Password, FullName = user.FullName, Email = user.Email, RoleId = user.RoleId, CreatedBy = user.CreatedBy });
            user.UserId = added.UserId;
            return user;
        }

        /// <summary>
        /// Changes what the UpdateType names: 0 the general profile (name, e-mail), 5 the Microsoft
        /// profile (name, e-mail), otherwise the account (name, e-mail, role). An e-mail address of
        /// another user is not taken: that user comes back and nothing changes.
        /// </summary>
        public UserModel UpdateUser(UserModel user)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var entity = users.Get(user.UserId);
                if (entity == null)
                {
                    // An unknown id throws here instead of returning a status.
                    throw new ArgumentException(WorkflowErrorMessages.UserNameInvalid);
                }
                if (!string.IsNullOrEmpty(user.Email))
                {
                    // An e-mail held by any other user stops the update before anything is saved:
                    // that other user is returned and the scope is not completed. A null return
                    // means the change went through; UpdateUserProfile and
                    // UpdateUserMicrosoftProfile turn a non-null return into 409.
                    var holder = users.FirstOrDefault(u => u.Email == user.Email && u.Id != user.UserId);
                    if (holder != null)
                    {
                        return ToUser(holder);
                    }
                    entity.Email = user.Email;
                }
                // An empty name or e-mail leaves the stored value as it is.
                if (!string.IsNullOrEmpty(user.FullName))
                {
                    entity.FullName = user.FullName;
                }
                // The role changes only on account updates with a positive RoleId. For example,
                // UpdateType 1 with RoleId 3 sets role 3, while UpdateType 0 or 5 never touches
                // the role.
                if (user.UpdateType != 0 && user.UpdateType != 5 && user.RoleId > 0)
                {
                    entity.RoleId = user.RoleId;
                }
                users.Update(entity);
                scope.Complete();
                return null;
            }
        }

        public AddUserDto UpdateUser(AddUserDto user)
        {
            // Always an account update (type 1), so a positive RoleId is applied. The taken-e-mail
            // result is not checked, and the input DTO comes back unchanged.
            UpdateUser(new UserModel { UserId = user.UserId, FullName = user.FullName, Email = user.Email, RoleId = user.RoleId, UpdateType = 1 });
            return user;
        }

        /// <summary>The user with whether it is a defaulter (its billing details).</summary>
        public UserModel GetUserById(int userId, bool addRole)
        {
            // IsDefaulter comes from UserBillingConfig through GetUserBillingDetails; addRole is
            // not read.
            var user = ToUser(FindUser(userId));
            if (user != null)
            {
                user.IsDefaulter = GetUserBillingDetails(userId).IsDefaulter;
            }
            return user;
        }

        public UserDto LoadModelById(int userId) => GetUserDetails(userId);

        public UserDto GetUserByPanelUserId(int panelUserId) => GetUserDetails(panelUserId);

        public UserDto GetUserDetails(int userId, bool addRole = false)
        {
            var user = FindUser(userId);
            // Only the name, role, owner, host flag and the profile's name and e-mail are filled.
            // Unlike ToUser, the password is not copied.
            return user == null ? null : new UserDto
            {
                UserId = user.Id,
                UserName = user.UserName,
                RoleId = user.RoleId,
                OwnerId = user.OwnerId,
                IsHost = user.IsHost,
                UserProfile = new UserProfileDto { UserId = user.Id, FullName = user.FullName, EmailPrimary = user.Email }
            };
        }

        public bool IsLoginNameExists(string userName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var exists = new UnitOfWork().Repository<User>().Any(u => u.UserName == userName);
                scope.Complete();
                return exists;
            }
        }

        public StatusDto IsLoginNameAvailable(string userName)
        {
            // A taken name gives 409 and a free one 200.
            return IsLoginNameExists(userName) ? Status(HttpStatusCode.Conflict, "login name is taken") : Status(HttpStatusCode.OK, "login name is available");
        }

        /// <summary>
        /// The users the caller owns (the host: every user), the caller itself left out; the
        /// administrators only when the search asks for them.
        /// </summary>
        public UsersDto GetAllUsers(int apiUserId, int? conditionalApiUserId, UsersSearchDto searchDto)
        {
            searchDto = searchDto ?? new UsersSearchDto();
            // A conditional id lists that user's users instead of the caller's, while the caller
            // itself is still the one left out.
            var ownerId = conditionalApiUserId ?? apiUserId;
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // A host owner sees every user. Anyone else sees only the users it directly owns,
                // so sub-users of sub-users appear only for the host.
                var isHost = users.Any(u => u.Id == ownerId && u.IsHost == true);
                var query = users.Where(u => u.Id != apiUserId && (isHost || u.OwnerId == ownerId));
                if (!searchDto.IsAdmin)
                {
                    // Without IsAdmin, host accounts and Admin-role users are hidden.
                    query = query.Where(u => u.IsHost != true && u.RoleId != (int)BRARENEX.Common.Helpers.Enums.UserRoles.Admin);
                }
                if (!string.IsNullOrEmpty(searchDto.UserName))
                {
                    // Matches the search text anywhere in the login name.
                    query = query.Where(u => u.UserName.Contains(searchDto.UserName));
                }
                if (searchDto.RoleId != null)
                {
                    query = query.Where(u => u.RoleId == searchDto.RoleId);
                }
                if (searchDto.Status != null)
                {
                    // Any Status other than Active filters for disabled users.
                    var active = searchDto.Status == (int)UserStatus.Active;
                    query = query.Where(u => u.IsActive == active);
                }
                // The total counts all matches before paging, so the client knows how many pages
                // there are. Ordering by Id keeps pages stable between requests.
                var total = query.Count();
                var page = Page(query.OrderBy(u => u.Id), searchDto).ToList();
                scope.Complete();
                return new UsersDto { Users = page.Select(ToUser).ToList(), TotalRecords = total, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        public UsersDto GetAllUsers(UsersSearchDto user)
        {
            // Lists as the host, so every user except the host itself.
            return GetAllUsers(GetHostId(), null, user);
        }

        /// <summary>The user becomes owned by newOwnerId.</summary>
        public StatusDto ChangePrimaryOwnership(int newOwnerId, int userId)
        {
            // Only the direct owner changes. The user's own sub-users still point at it, so they
            // move along with it under the new owner.
            return Change(userId, u => u.OwnerId = newOwnerId, "ownership changed");
        }

        public StatusDto ChangeOwnership(int userId)
        {
            // Hands the user to the host. With no host, GetHostId gives 0 and 0 becomes the owner.
            return ChangePrimaryOwnership(GetHostId(), userId);
        }

        /// <summary>
        /// The ids of the servers registered to the user. The Server rows of this data model
        /// belong to the panel and name no user, so a user has none.
        /// </summary>
        public List<int> GetRegisteredServers(int userId, out bool hasRegisteredServers)
        {
            hasRegisteredServers = false;
            return new List<int>();
        }

        public StatusDto UpdateUserDetails(int userId, int apiUserId, UserChangeDescriptionDto userDetail)
        {
            // Both description fields are overwritten, nulls included; apiUserId is not read.
            return Change(userId, u =>
            {
                u.Description = userDetail.Description;
                u.DescriptionType = userDetail.DescriptionType;
            }, "description changed");
        }

        /// <summary>Deletes the user's row with its devices and billing profiles; only its owner or the user itself may.</summary>
        public StatusDto DeleteUser(int apiUserId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().Get(userId);
                if (user == null)
                {
                    return Status(HttpStatusCode.NotFound, WorkflowErrorMessages.UserNameInvalid);
                }
                // Allowed for the direct owner, the user itself or the host; anyone else gets 401.
                // An owner higher up the chain is refused: with 7 owned by 3 and 3 owned by a
                // non-host 1, user 1 cannot delete 7.
                if (user.OwnerId != apiUserId && user.Id != apiUserId && apiUserId != GetHostId())
                {
                    return Status(HttpStatusCode.Unauthorized, WorkflowErrorMessages.TaskOwnerChangeOnPrimary);
                }
                // Devices and billing profiles are removed before the user row, in the same scope.
                // The user's sub-users and over-usage records are not touched here.
                foreach (var device in uow.Repository<UserDevices>().Where(d => d.UserId == userId).ToList())
                {
                    uow.Repository<UserDevices>().Delete(device);
                }
                foreach (var profile in uow.Repository<BillingProfile>().Where(p => p.UserId == userId).ToList())
                {
                    uow.Repository<BillingProfile>().Delete(profile);
                }
                uow.Repository<User>().Delete(user);
                scope.Complete();
                return Status(HttpStatusCode.OK, "user deleted");
            }
        }

        /// <summary>
        /// The customers found past a limit of their plan (ViolatedResources) and not disabled for it yet, once
        /// SuspendOverUsageAfterDays (0 when unset) have passed since; each with its first organization.
        /// </summary>
        public List<ArchiveUserDto> GetSuspendedArchiveUsers()
        {
            // A missing or non-numeric setting becomes 0 days, so every open record dated up to
            // now counts. With 5, only records dated at least five days back count.
            var days = int.TryParse(System.Configuration.ConfigurationManager.AppSettings["SuspendOverUsageAfterDays"], out var value) ? value : 0;
            var before = DateTime.Now.AddDays(-days);
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Open means DisabledDate is unset. A user with several open records appears once.
                var ids = uow.Repository<ViolatedResources>().Where(v => v.DisabledDate == null && v.Date <= before).Select(v => v.UserId).Distinct().ToList();
                // Users already disabled are left out.
                var users = ArchiveUsers(uow, uow.Repository<User>().Where(u => ids.Contains(u.Id) && u.IsActive).ToList());
                scope.Complete();
                return users;
            }
        }

        /// <summary>Disables the user and notes it on its open over-usage records.</summary>
        public bool DisableUser(int userId)
        {
            // The records are stamped in a second scope even when the status change failed, for
            // example for an unknown user. The result reports only the status change.
            var disabled = SetUserStatus(userId, UserStatus.Disabled).Success;
            using (var scope = new UnitOfWorkScope())
            {
                var violations = new UnitOfWork().Repository<ViolatedResources>();
                foreach (var violation in violations.Where(v => v.UserId == userId && v.DisabledDate == null).ToList())
                {
                    // This stamp moves the user from the suspend list to the delete list, because
                    // GetAdvancedDeletedArchiveUsers counts its days from DisabledDate.
                    violation.DisabledDate = DateTime.Now;
                    violations.Update(violation);
                }
                scope.Complete();
            }
            return disabled;
        }

        /// <summary>The users disabled for over-usage more than DeleteOverUsageAfterDays ago; none when the setting is not set.</summary>
        public List<ArchiveUserDto> GetAdvancedDeletedArchiveUsers()
        {
            // Unlike the suspend setting, a missing or non-numeric value turns this list off
            // instead of meaning 0 days.
            if (!int.TryParse(System.Configuration.ConfigurationManager.AppSettings["DeleteOverUsageAfterDays"], out var days))
            {
                return new List<ArchiveUserDto>();
            }
            var before = DateTime.Now.AddDays(-days);
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var ids = uow.Repository<ViolatedResources>().Where(v => v.DisabledDate != null && v.DisabledDate <= before).Select(v => v.UserId).Distinct().ToList();
                // Only users still disabled are returned. A user enabled again since then is
                // skipped, though its stamped records remain.
                var users = ArchiveUsers(uow, uow.Repository<User>().Where(u => ids.Contains(u.Id) && !u.IsActive).ToList());
                scope.Complete();
                return users;
            }
        }

        /// <summary>Deletes the user (as its owner) and its over-usage records.</summary>
        public void ArchiveUserCleanUp(int userId)
        {
            // The owner is looked up so that DeleteUser is called as that owner and its ownership
            // check passes. An unknown user still has its over-usage records deleted below.
            var user = new UnitOfWork().Repository<User>().Get(userId);
            if (user != null)
            {
                DeleteUser(user.OwnerId, userId);
            }
            using (var scope = new UnitOfWorkScope())
            {
                var violations = new UnitOfWork().Repository<ViolatedResources>();
                foreach (var violation in violations.Where(v => v.UserId == userId).ToList())
                {
                    violations.Delete(violation);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Loads the organizations of all the users in one query, then gives each user the first
        /// one found. A user without an organization gets Id 0 and a null Name.
        /// </summary>
        private static List<ArchiveUserDto> ArchiveUsers(UnitOfWork uow, List<User> users)
        {
            var ids = users.Select(u => u.Id).ToList();
            var organizations = uow.Repository<Organization>().Where(o => ids.Contains(o.OwnerId)).ToList();
            return users.Select(u => new ArchiveUserDto
            {
                ArchiveUserId = u.Id,
                UserName = u.UserName,
                OrganizationalUnit = new ArchiveOrganizationDto { Id = organizations.Where(o => o.OwnerId == u.Id).Select(o => o.Id).FirstOrDefault(), Name = organizations.Where(o => o.OwnerId == u.Id).Select(o => o.SystemName).FirstOrDefault() }
            }).ToList();
        }

        /// <summary>Sets IsActive of the user: disabled users cannot sign in.</summary>
        public StatusDto SetUserStatus(int userId, UserStatus status)
        {
            // Only Active enables; any other status value disables.
            return Change(userId, u => u.IsActive = status == UserStatus.Active, status == UserStatus.Active ? "user enabled" : "user disabled");
        }

        public StatusDto ChangePassword(int userId, string password)
        {
            return Change(userId, u => u.Password = password, WorkflowErrorMessages.PasswordChanged);
        }

        public UserDto AuthenticateUser(string userName, string password)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only active users are found, so a disabled user and a wrong password both give
                // null. The password is compared exactly.
                var user = new UnitOfWork().Repository<User>().FirstOrDefault(u => u.UserName == userName && u.IsActive);
                scope.Complete();
                return user == null || user.Password != password ? null : GetUserDetails(user.Id);
            }
        }

        /// <summary>The host administrator's id (0 when there is none yet).</summary>
        public int GetHostId()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var id = new UnitOfWork().Repository<User>().Where(u => u.IsHost == true).Select(u => u.Id).FirstOrDefault();
                scope.Complete();
                return id;
            }
        }

        /// <summary>The users of each role under the owner (the host: every user), as "Role n" when the role has no row.</summary>
        public StatsListDto GetAllStats(string statsType, int ownerId, string accessToken)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Same scope as GetAllUsers: the host counts every other user, anyone else only
                // the users it directly owns, and the owner itself is never counted.
                var isHost = uow.Repository<User>().Any(u => u.Id == ownerId && u.IsHost == true);
                var roles = uow.Repository<User>().Where(u => u.Id != ownerId && (isHost || u.OwnerId == ownerId)).Select(u => u.RoleId).ToList();
                // All role names are loaded once, so each group looks up its name without another
                // query.
                var names = uow.Repository<UserRole>().ToList().ToDictionary(r => r.Id, r => r.Name);
                scope.Complete();
                // Example: roles [2, 2, 5] with no row for 5 give (name of role 2, 2, 3) and
                // ("Role 5", 1, 3). TotalCount repeats the overall count in every entry; statsType
                // and accessToken are not read.
                var stats = roles.GroupBy(r => r).OrderBy(g => g.Key).Select(g => new StatsDto
                {
                    RoleName = names.ContainsKey(g.Key) ? names[g.Key] : "Role " + g.Key,
                    Count = g.Count(),
                    TotalCount = roles.Count
                }).ToList();
                return new StatsListDto { Stats = stats, TotalRecords = roles.Count, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        public StatsListDto ListStats(StatsSearchDto statsSearchDto)
        {
            // StatsType is passed on but not read.
            return GetAllStats(statsSearchDto.StatsType, statsSearchDto.OwnerId, null);
        }

        public UserProfileDto GetUserProfileDetails(int userId)
        {
            // Null when the user is unknown.
            return GetUserDetails(userId)?.UserProfile;
        }

        public StatusDto UpdateUserProfile(UserProfileDto userProfile)
        {
            var taken = UpdateUser(new UserModel { UserId = userProfile.UserId, FullName = userProfile.FullName, Email = userProfile.EmailPrimary, UpdateType = 0 });
            // A taken e-mail gives 409 with nothing saved. The name is not saved either, because
            // UpdateUser returns before saving.
            return taken == null ? Status(HttpStatusCode.OK, "profile updated") : Status(HttpStatusCode.Conflict, WorkflowErrorMessages.ValueCannotBeUpdated);
        }

        public StatusDto UpdateUserMicrosoftProfile(UserMicrosoftProfileDto userProfile)
        {
            // Empty parts are dropped so no stray space appears: a first name alone gives just
            // that name.
            var fullName = string.Join(" ", new[] { userProfile.FirstName, userProfile.LastName }.Where(x => !string.IsNullOrEmpty(x)));
            var taken = UpdateUser(new UserModel { UserId = userProfile.UserId, FullName = fullName, Email = userProfile.Email, UpdateType = 5 });
            return taken == null ? Status(HttpStatusCode.OK, "profile updated") : Status(HttpStatusCode.Conflict, WorkflowErrorMessages.ValueCannotBeUpdated);
        }

        public UserProfilesDto GetAllUserGeneralProfiles(UserProfileDto userProfileDto)
        {
            // IsAdmin true includes administrators. A UserId of 0 or less lists as the host, which
            // means everyone except the host.
            var users = GetAllUsers(userProfileDto.UserId > 0 ? userProfileDto.UserId : GetHostId(), null, new UsersSearchDto { IsAdmin = true });
            return new UserProfilesDto
            {
                UserProfiles = users.Users.Select(u => new UserProfileDto { UserId = u.UserId, FullName = u.FullName, EmailPrimary = u.Email }).ToList(),
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        /// <summary>The password is checked against the user's.</summary>
        public StatusDto VerifyAuthSettings(VerifyAuthSettingsDto settings)
        {
            var user = FindUser(settings.UserId);
            // An unknown user and a wrong password give the same 401.
            return user != null && user.Password == settings.Password ? Status(HttpStatusCode.OK, "verified") : Status(HttpStatusCode.Unauthorized, "permission denied");
        }

        #endregion

        #region Passwords

        /// <summary>
        /// Holds the values for the password mails. SimpleEmailTag names the placeholder each
        /// property fills, and each mail sets only one of them: the hash for the request, the new
        /// password for the change.
        /// </summary>
        private class PasswordMail
        {
            [SimpleEmailTag(Name = "{{confirmation_hash}}")]
            public string ConfirmationHash { get; set; }

            [SimpleEmailTag(Name = "{{password}}")]
            public string Password { get; set; }
        }

        /// <summary>
        /// Mails the user (template PasswordRetrieval) a hash that confirms the request; the
        /// password changes only once the hash comes back (SendPasswordToUser).
        /// </summary>
        public PasswordResultDto RetrievePassword(string userName)
        {
            string hash = null;
            User user;
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                user = users.FirstOrDefault(u => u.UserName == userName);
                if (user != null)
                {
                    // A new hash replaces any earlier one, so only the most recently mailed hash
                    // is accepted.
                    hash = Guid.NewGuid().ToString("N");
                    user.PasswordResetHash = hash;
                    users.Update(user);
                }
                scope.Complete();
            }
            // The hash is already saved when the mail is sent. If the mail then fails, 500 comes
            // back and the hash stays valid.
            if (user == null)
            {
                return Result(HttpStatusCode.NotFound, WorkflowErrorMessages.UserNameInvalid);
            }
            var sent = EmailHelperTransaction.SendEmail(PasswordRetrievalTemplate, user.Id, new PasswordMail { ConfirmationHash = hash });
            return Result(sent ? HttpStatusCode.OK : HttpStatusCode.InternalServerError, sent ? "the confirmation has been mailed" : "no mail could be sent");
        }

        public UserDto ReterievePassword(string userName, bool flag = true)
        {
            var result = RetrievePassword(userName);
            // flag is not read. An unknown name gives null; otherwise the user is looked up again
            // by name, whether or not the mail succeeded.
            return result.Code == ((int)HttpStatusCode.NotFound).ToString() ? null : GetUserDetails(FindUserId(userName));
        }

        /// <summary>
        /// For a hash that a password request mailed: a new password is set and mailed (template
        /// PasswordChanged) and the hash is spent.
        /// </summary>
        public PasswordResultDto SendPasswordToUser(string confirmationHash)
        {
            // Twelve hex characters from a fresh GUID; the "N" format has no hyphens.
            var password = Guid.NewGuid().ToString("N").Substring(0, 12);
            User user;
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                // An empty hash never matches, so users with no pending request (a null hash)
                // cannot be picked.
                user = string.IsNullOrEmpty(confirmationHash) ? null : users.FirstOrDefault(u => u.PasswordResetHash == confirmationHash);
                if (user != null)
                {
                    user.Password = password;
                    // Clearing the hash makes it single use: the same hash a second time gives
                    // 400.
                    user.PasswordResetHash = null;
                    users.Update(user);
                }
                scope.Complete();
            }
            if (user == null)
            {
                return Result(HttpStatusCode.BadRequest, "the confirmation is not valid");
            }
            // The mail result is ignored. The password has already changed, and 200 comes back
            // either way.
            EmailHelperTransaction.SendEmail(PasswordChangedTemplate, user.Id, new PasswordMail { Password = password });
            var result = Result(HttpStatusCode.OK, WorkflowErrorMessages.PasswordChanged);
            result.AppStatusCode = WorkflowErrorMessages.PasswordChanged;
            return result;
        }

        /// <summary>A password request for a user the caller owns (or the caller itself).</summary>
        public PasswordResultDto SendPasswordChangeRequest(int apiUserId, string userName)
        {
            var user = FindUser(FindUserId(userName));
            // Same owner rule as DeleteUser: the user itself, its direct owner or the host. An
            // unknown name gives the same 400 as a refusal.
            if (user == null || (user.Id != apiUserId && user.OwnerId != apiUserId && apiUserId != GetHostId()))
            {
                return Result(HttpStatusCode.BadRequest, WorkflowErrorMessages.UserNameInvalid);
            }
            return RetrievePassword(userName);
        }

        #endregion

        #region Billing profiles

        public BillingProfileDto AddBillingProfile(BillingProfileDto profile)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var profiles = new UnitOfWork().Repository<BillingProfile>();
                // The user's first profile becomes its default; later ones start as non-default.
                var entity = new BillingProfile { UserId = profile.UserId, IsActive = true, IsDefault = !profiles.Any(p => p.UserId == profile.UserId) };
                // Copy touches only the fields it names, so IsActive and IsDefault come from this
                // line and not from the DTO.
                Copy(profile, entity);
                profiles.Add(entity);
                scope.Complete();
                return ToDto(entity);
            }
        }

        public StatusDto UpdateBillingProfile(BillingProfileDto profile)
        {
            // Limited to profiles of profile.UserId, unless that is 0, which ChangeProfile treats
            // as any user.
            return ChangeProfile(profile.BillingProfileId, profile.UserId, p => Copy(profile, p), "billing profile updated");
        }

        public StatusDto ActivateBillingProfile(int billingProfileId, bool isActivate, int modifiedBy)
        {
            // userId 0 means the profile is found by its id alone, whoever owns it.
            return ChangeProfile(billingProfileId, 0, p =>
            {
                p.IsActive = isActivate;
                p.ModifiedBy = modifiedBy;
            }, isActivate ? "billing profile activated" : "billing profile deactivated");
        }

        public StatusDto ActivateDeactivateBillingProfile(int billingProfileId, bool isActivate, int modifiedBy)
        {
            return ActivateBillingProfile(billingProfileId, isActivate, modifiedBy);
        }

        /// <summary>The profile becomes the user's default and the user's others stop being it.</summary>
        public StatusDto ChangeDefaultProfileState(int userId, int billingProfileId, int modifiedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var profiles = new UnitOfWork().Repository<BillingProfile>();
                // Checks the profile belongs to the user before anything changes. Every profile of
                // the user is then rewritten, so exactly one ends up as the default.
                if (!profiles.Any(p => p.Id == billingProfileId && p.UserId == userId))
                {
                    return Status(HttpStatusCode.NotFound, "billing profile not found");
                }
                foreach (var profile in profiles.Where(p => p.UserId == userId).ToList())
                {
                    profile.IsDefault = profile.Id == billingProfileId;
                    profile.ModifiedBy = modifiedBy;
                    profiles.Update(profile);
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, "default billing profile set");
            }
        }

        public StatusDto SetDefaultBillingProfile(int UserId, int billingProfileId, int modifiedBy)
        {
            return ChangeDefaultProfileState(UserId, billingProfileId, modifiedBy);
        }

        public StatusDto DeleteProfile(int userId, int billingProfileId, int modifiedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var profiles = new UnitOfWork().Repository<BillingProfile>();
                // Deleting the default leaves the user with no default; no other profile is made
                // default.
                var profile = profiles.FirstOrDefault(p => p.Id == billingProfileId && p.UserId == userId);
                if (profile == null)
                {
                    return Status(HttpStatusCode.NotFound, "billing profile not found");
                }
                profiles.Delete(profile);
                scope.Complete();
                return Status(HttpStatusCode.OK, "billing profile deleted");
            }
        }

        public StatusDto DeleteBillingProfile(int apiUserId, int billingProfileId)
        {
            // The caller's id serves as both owner and modifier, so only the caller's own profiles
            // can be deleted here.
            return DeleteProfile(apiUserId, billingProfileId, apiUserId);
        }

        /// <summary>The profile when it is the user's; null otherwise.</summary>
        public BillingProfileDto GetBillingProfileDetails(int billingProfileId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A profile belonging to another user gives null, the same as a missing one.
                var profile = new UnitOfWork().Repository<BillingProfile>().FirstOrDefault(p => p.Id == billingProfileId && p.UserId == userId);
                scope.Complete();
                return profile == null ? null : ToDto(profile);
            }
        }

        public BillingProfileDto GetBillingProfileDetails(int billingProfileId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Found by id alone, whoever owns it.
                var profile = new UnitOfWork().Repository<BillingProfile>().Get(billingProfileId);
                scope.Complete();
                return profile == null ? null : ToDto(profile);
            }
        }

        public BillingProfilesDto GetAllBillingProfiles(int userId, BillingProfileSearchDto searchDto)
        {
            searchDto = searchDto ?? new BillingProfileSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<BillingProfile>().Where(p => p.UserId == userId);
                if (searchDto.IsActive != null)
                {
                    // A null IsActive lists active and inactive profiles alike.
                    query = query.Where(p => p.IsActive == searchDto.IsActive);
                }
                var total = query.Count();
                // Counted before paging and ordered by id, as in GetAllUsers.
                var profiles = Page(query.OrderBy(p => p.Id), searchDto).ToList();
                scope.Complete();
                return new BillingProfilesDto { BillingProfiles = profiles.Select(ToDto).ToList(), TotalRecords = total, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        public BillingProfilesDto GetAllBillingProfiles(BillingProfileSearchDto profile)
        {
            return GetAllBillingProfiles(profile.UserId, profile);
        }

        /// <summary>
        /// The user's billing state: whether it is billed and a defaulter (its UserBillingConfig)
        /// and its billing status since when (its UserBillingDetail); a user never billed has none.
        /// </summary>
        public UserBillingDetailDto GetUserBillingDetails(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Each is the first row for the user. Missing rows give false flags and a null
                // status and date.
                var config = uow.Repository<UserBillingConfig>().FirstOrDefault(c => c.UserId == userId);
                var detail = uow.Repository<UserBillingDetail>().FirstOrDefault(d => d.UserId == userId);
                scope.Complete();
                return new UserBillingDetailDto
                {
                    UserId = userId,
                    IsInBillingCycle = config?.IsInBillingCycle == true,
                    IsDefaulter = config?.IsDefaulter == true,
                    BillingStatus = detail?.BillingStatus,
                    BillingStatusStartDate = detail?.BillingStatusStartDate,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public DateTime? UpdateBilligStatusStartDate(UserBillingDetailDto userDto)
        {
            // SaveBillingDetail creates the detail row on first use, and the saved value comes
            // back.
            return SaveBillingDetail(userDto.UserId, d => d.BillingStatusStartDate = userDto.BillingStatusStartDate).BillingStatusStartDate;
        }

        public string UpdateBilligStatus(UserBillingDetailDto userDto)
        {
            return SaveBillingDetail(userDto.UserId, d => d.BillingStatus = userDto.BillingStatus).BillingStatus;
        }

        #endregion

        #region Devices

        /// <summary>Records the device the user signs in from, or refreshes it when it is known.</summary>
        public StatusDto UpdateUserDeviceId(int userId, string deviceId, string deviceTypeCode, string subscriptionId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var devices = new UnitOfWork().Repository<UserDevices>();
                // A device is keyed by user and device id together, so the same device id under
                // another user is a separate row.
                var device = devices.FirstOrDefault(d => d.UserId == userId && d.DeviceId == deviceId) ?? new UserDevices { UserId = userId, DeviceId = deviceId };
                // deviceTypeCode is kept in DeviceName, and GetAllUserDevices maps it back out.
                device.DeviceName = deviceTypeCode;
                device.SubscriptionId = subscriptionId;
                device.LoginFrom = DateTime.Now;
                // UserDeviceId 0 marks a row created just above and not yet stored.
                if (device.UserDeviceId == 0)
                {
                    devices.Add(device);
                }
                else
                {
                    devices.Update(device);
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, "device recorded");
            }
        }

        public StatusDto UpdateUserDevice(UserDeviceDto userDevice)
        {
            // A null subscription id is replaced by the device id.
            return UpdateUserDeviceId(userDevice.UserId, userDevice.DeviceId, userDevice.DeviceTypeCode, userDevice.SubscriptionId ?? userDevice.DeviceId);
        }

        public StatusDto DeleteUserDeviceId(int userId, string deviceId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var devices = new UnitOfWork().Repository<UserDevices>();
                var device = devices.FirstOrDefault(d => d.UserId == userId && d.DeviceId == deviceId);
                if (device == null)
                {
                    return Status(HttpStatusCode.NotFound, "device not found");
                }
                devices.Delete(device);
                scope.Complete();
                return Status(HttpStatusCode.OK, "device deleted");
            }
        }

        public StatusDto DeleteUserDevice(string deviceId, int userId)
        {
            return DeleteUserDeviceId(userId, deviceId);
        }

        public UserDevicesDto GetAllUserDevices(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Ordered by row id; DeviceName goes back out as DeviceTypeCode.
                var devices = new UnitOfWork().Repository<UserDevices>().Where(d => d.UserId == userId).OrderBy(d => d.UserDeviceId).ToList();
                scope.Complete();
                return new UserDevicesDto
                {
                    UserDevices = devices.Select(d => new UserDeviceDto { UserId = d.UserId, DeviceId = d.DeviceId, DeviceTypeCode = d.DeviceName, SubscriptionId = d.SubscriptionId }).ToList(),
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public UserDevicesDto GetUserDevices(int userId)
        {
            return GetAllUserDevices(userId);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Null in, null out. Status follows IsActive, IsAdmin is true for a host or an Admin-role
        /// user, and the password is copied into the model.
        /// </summary>
        private static UserModel ToUser(User user)
        {
            return user == null ? null : new UserModel
            {
                UserId = user.Id,
                UserName = user.UserName,
                Password = user.Password,
                FullName = user.FullName,
                Email = user.Email,
                RoleId = user.RoleId,
                PrimaryOwnerId = user.OwnerId,
                Status = (int)(user.IsActive ? UserStatus.Active : UserStatus.Disabled),
                IsAdmin = user.IsHost == true || user.RoleId == (int)BRARENEX.Common.Helpers.Enums.UserRoles.Admin,
                Description = user.Description,
                DescriptionType = user.DescriptionType,
                CreatedBy = user.CreatedBy,
                CreatedDate = user.CreatedDate
            };
        }

        /// <summary>
        /// Opens and completes its own scope, and gives null for an unknown id.
        /// </summary>
        private static User FindUser(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().Get(userId);
                scope.Complete();
                return user;
            }
        }

        private static int FindUserId(string userName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Gives 0 when no user has the name.
                var id = new UnitOfWork().Repository<User>().Where(u => u.UserName == userName).Select(u => u.Id).FirstOrDefault();
                scope.Complete();
                return id;
            }
        }

        /// <summary>
        /// Shared by the single-user edits: loads the row, applies the edit, saves and completes.
        /// An unknown id gives 404, and the edit never runs.
        /// </summary>
        private static StatusDto Change(int userId, Action<User> change, string message)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = users.Get(userId);
                if (user == null)
                {
                    return Status(HttpStatusCode.NotFound, WorkflowErrorMessages.UserNameInvalid);
                }
                change(user);
                users.Update(user);
                scope.Complete();
                return Status(HttpStatusCode.OK, message);
            }
        }

        private static PasswordResultDto Result(HttpStatusCode code, string message)
        {
            // Success only for 200; Code is the status number as text.
            return new PasswordResultDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }

        /// <summary>
        /// Loads one billing profile, applies the edit, saves and completes the scope. A missing
        /// profile gives 404 and nothing changes.
        /// </summary>
        private static StatusDto ChangeProfile(int billingProfileId, int userId, Action<BillingProfile> change, string message)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var profiles = new UnitOfWork().Repository<BillingProfile>();
                // A userId of 0 drops the owner condition.
                var profile = profiles.FirstOrDefault(p => p.Id == billingProfileId && (userId == 0 || p.UserId == userId));
                if (profile == null)
                {
                    return Status(HttpStatusCode.NotFound, "billing profile not found");
                }
                change(profile);
                profiles.Update(profile);
                scope.Complete();
                return Status(HttpStatusCode.OK, message);
            }
        }

        /// <summary>
        /// Id, UserId, IsActive and IsDefault are left alone, so an update cannot move a profile to
        /// another user or change its flags.
        /// </summary>
        private static void Copy(BillingProfileDto dto, BillingProfile profile)
        {
            profile.UserName = dto.UserName;
            profile.CompanyName = dto.CompanyName;
            profile.Email = dto.Email;
            profile.Address = dto.Address;
            profile.City = dto.City;
            profile.Country = dto.Country;
            profile.ModifiedBy = dto.ModifiedBy;
        }

        private static BillingProfileDto ToDto(BillingProfile profile)
        {
            return new BillingProfileDto
            {
                BillingProfileId = profile.Id,
                UserId = profile.UserId,
                UserName = profile.UserName,
                CompanyName = profile.CompanyName,
                Email = profile.Email,
                Address = profile.Address,
                City = profile.City,
                Country = profile.Country,
                IsActive = profile.IsActive,
                IsDefault = profile.IsDefault,
                ModifiedBy = profile.ModifiedBy,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        private static UserBillingDetail SaveBillingDetail(int userId, Action<UserBillingDetail> change)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var details = new UnitOfWork().Repository<UserBillingDetail>();
                // Creates the row on first use. Id 0 marks a new row, which is added instead of
                // updated.
                var detail = details.FirstOrDefault(d => d.UserId == userId) ?? new UserBillingDetail { UserId = userId };
                change(detail);
                if (detail.Id == 0)
                {
                    details.Add(detail);
                }
                else
                {
                    details.Update(detail);
                }
                scope.Complete();
                return detail;
            }
        }

        #endregion

        /// <summary>
        /// The password complexity (section "Password Complexity Settings"): MinPasswordLength and
        /// RequireUppercase, RequireLowercase, RequireDigit, RequireSpecialCharacter (true/false).
        /// </summary>
        public Models.Shared.ConfigurationItemsDto GetUserPasswordSetting(bool metadata = true)
        {
            // metadata is not read; the section comes back as HcConfigurationsTransection returns
            // it.
            return HcConfigurationsTransection.GetSection(BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum.PasswordComplexity);
        }

        public void UpdateUserPasswordSetting(Models.Shared.ConfigurationItemsInputDto settings)
        {
            // UserId is forced to 0, whatever the caller sent.
            settings.UserId = 0;
            HcConfigurationsTransection.SaveSection(BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum.PasswordComplexity, settings);
        }

        /// <summary>Whether the password meets the panel's password complexity; sign-in reads it.</summary>
        public static bool MeetsPasswordComplexity(string password)
        {
            password = password ?? string.Empty;
            // Setting names match regardless of case, and a null value becomes empty, which reads
            // as not required.
            var settings = GetSectionSettings(BRARENEX.Workflow.Apis.Helper.Enums.ConfigurationSectionsEnum.PasswordComplexity).ToDictionary(x => x.SettingName, x => x.Value ?? string.Empty, StringComparer.OrdinalIgnoreCase);
            Func<string, bool> required = name => settings.ContainsKey(name) && settings[name].Equals("true", StringComparison.OrdinalIgnoreCase);
            int minLength;
            // A missing or non-numeric MinPasswordLength sets no minimum. With MinPasswordLength 8
            // and RequireDigit true, "abc1" fails on length, "abcdefgh" fails for lack of a digit,
            // and "abcdefg1" passes. A special character is anything that is not a letter or
            // digit, a space included.
            return (!settings.ContainsKey("MinPasswordLength") || !int.TryParse(settings["MinPasswordLength"], out minLength) || password.Length >= minLength)
                   && (!required("RequireUppercase") || password.Any(char.IsUpper))
                   && (!required("RequireLowercase") || password.Any(char.IsLower))
                   && (!required("RequireDigit") || password.Any(char.IsDigit))
                   && (!required("RequireSpecialCharacter") || password.Any(c => !char.IsLetterOrDigit(c)));
        }

        /// <summary>The subject and body of the panel's mail template of that name for the user (empty when there is none).</summary>
        public BRARENEX.Workflow.Apis.Models.User.UserDto ProcessEmailTemplate(string firstName, string surname, string templateName)
        {
            // Among templates with that name, the one with the lowest OwnerId wins. A missing
            // template gives an empty subject and body, never null.
            var template = new UnitOfWork().Repository<BRARENEX.DAL.Entities.EmailTemplate>().Where(t => t.TemplateName == templateName).OrderBy(t => t.OwnerId).FirstOrDefault();
            return new BRARENEX.Workflow.Apis.Models.User.UserDto { FirstName = firstName, Surname = surname, Subject = template?.Subject ?? string.Empty, Message = template?.TemplateBody ?? string.Empty };
        }
    }
}
