/*
 * Answers authorization questions from the database. ValidateUserRolePermissions(userId, name,
 * method) is the core check: it turns a permission category's role grant and the user's own grant
 * into Create, Read, Update and Delete flags for one HTTP method. HasPermission,
 * GetAssignedModules, HavePermissionInBulk and ValidateUserPermission all build on it. Each check
 * opens its own UnitOfWorkScope and context, so calls share no state and nothing is cached between
 * them. The core check can also write: when a grant applies and the user has no stored row yet, it
 * creates a UserPermission row copied from the role grant and completes the scope. Other methods
 * walk the CreatedBy chain between users, match a user's active details against an organization or
 * sub-OU, and list plan resources that are over their maximum quantity.
 */
using System.Linq;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.ErrorLog;
using BRARENEX.Common.Constants;
using BRARENEX.DAL;
using BRARENEX.DAL.Core;
using UserPermission = BRARENEX.DAL.Entities.UserPermission;
using BRARENEX.Workflow.Apis.Models.PermissionCategory;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Runtime.CompilerServices;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class UserPermissionsTransaction : TransactionBase, IUserPermissionsTransaction
    {
        /// <summary>
        /// Only forwards the logger and the transaction name to TransactionBase.
        /// </summary>
        public UserPermissionsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Works in three tiers. A host user gets all four flags. Otherwise the category's role
        /// grant or the user's own grant decides. If neither applies, Teacher, Student and
        /// ClientAdmin roles fall back to a generic category whose name is built from a config
        /// prefix. Outside the host case, only the flag that matches the method can be true: a GET
        /// sets at most Read, and a POST may set both Create and Update.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserPermissionDto ValidateUserRolePermissions(int userId, string userPermisionName, HttpMethod method)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    var user = DAL.User.GetUserById(dbContext, userId);
                    // The host administrator holds every right.
                    if (user != null && user.IsHost == true)
                    {
                        // The host result ignores the method, so all four flags are true even for
                        // a GET, unlike every other branch.
                        return new UserPermissionDto { Create = true, Read = true, Update = true, Delete = true };
                    }
                    UserPermission userPermission;

                    // The name must match an existing category; CheckEntityExistence is given the
                    // message used when it does not.
                    var apiPermission = DAL.PermissionCategory.GetPermissionByName(dbContext, userPermisionName)
                        .CheckEntityExistence("Requested Resource is not available");
                    // Role-level grant: what the user's role is allowed on this category, whoever
                    // the user is.
                    var permissionAllocationCount = DAL.PermissionCategoryUserRole.GetPermissionByUserRoleId(dbContext,
                        apiPermission.Id, user.UserRoleId);
                    // User-level grant, looked up by category, user and the category's group.
                    // Below it is combined by OR with the role grant, so either source is enough.
                    var permissionAllocationCountOrg =
                        DAL.UserPermission.GetUserPermissionsAllocatedCount(dbContext,
                            apiPermission.Id, user.Id, apiPermission.PermissionCategoryGroupId);
                    // Input, output or print on either grant enters this branch; the EditOnly
                    // flags alone do not.
                    if (permissionAllocationCount.AllocatedInput || permissionAllocationCount.AllocatedOutput ||
                        permissionAllocationCount.AllocatedPrint
                        || permissionAllocationCountOrg.AllocatedInput || permissionAllocationCountOrg.AllocatedOutput ||
                        permissionAllocationCountOrg.AllocatedPrint)
                    {
                        userPermission =
                            DAL.UserPermission.GetUserPermissionByPermissionCategoryId(dbContext, user.Id,
                                apiPermission.Id);
                        // With no stored row yet, one is created from the role grant, with the
                        // user as its own owner, so later calls find it. Only the role grant's
                        // flags are copied into it, not the user-level ones.
                        if (userPermission == null)
                        {
                            userPermission = new UserPermission
                            {
                                UserId = user.Id,
                                PermissionCategoryId = apiPermission.Id,
                                OwnerId = user.Id,
                                AllocatedInput = permissionAllocationCount.AllocatedInput,
                                EditOnly = permissionAllocationCount.EditOnly,
                                AllocatedOutput = permissionAllocationCount.AllocatedOutput,
                                AllocatedPrint = permissionAllocationCount.AllocatedPrint,
                                EditOnlyPrint = permissionAllocationCount.EditOnlyPrint
                            };
                            DAL.UserPermission.CreateUserPermission(dbContext, userPermission);
                        }
                        // Completes the scope so a row created just above is kept; this line is
                        // also reached when the row already existed.
                        dbScope.Complete();
                        // Example: a POST where the stored row has input false but the user-level
                        // count has input true gives Create and Update true, Read and Delete
                        // false. Read accepts either output or print.
                        return new UserPermissionDto
                        {
                            Create = method == HttpMethod.Post && (userPermission.AllocatedInput || permissionAllocationCountOrg.AllocatedInput),
                            Read = method == HttpMethod.Get && ((userPermission.AllocatedOutput ||
                                permissionAllocationCountOrg.AllocatedOutput) || (userPermission.AllocatedPrint ||
                                permissionAllocationCountOrg.AllocatedPrint)),
                            Update = (method == HttpMethod.Put || method == HttpMethod.Post) && (userPermission.AllocatedInput || permissionAllocationCountOrg.AllocatedInput),
                            Delete = method == HttpMethod.Delete && (userPermission.AllocatedInput || permissionAllocationCountOrg.AllocatedInput),
                        };
                    }
                    else
                    {
                        // Only these three roles reach the generic fallback; any other role
                        // without a grant falls through to the all-false result.
                        if (user.UserRoleId == CConstants.TeacherRoleId || user.UserRoleId == CConstants.StudentRoleId ||
                            user.UserRoleId == CConstants.ClientAdmin)
                        {
                            var configKeys = Config.GetAppConfigValues();
                            // The generic name is the config prefix, a slash and the group id. The
                            // category's own id is tried only if no category has that name, e.g.
                            // prefix/7 before prefix/42.
                            var apiPermissionGeneric = DAL.PermissionCategory.GetPermissionByName(dbContext,
                                configKeys.GenericPermissionPrefix + "/" + apiPermission.PermissionCategoryGroupId) ??
                                DAL.PermissionCategory.GetPermissionByName(dbContext,
                                    configKeys.GenericPermissionPrefix + "/" + apiPermission.Id);
                            if (apiPermissionGeneric != null)
                            {
                                var permissionAllocationCountGeneric = DAL.PermissionCategoryUserRole.GetPermissionByUserRoleId(dbContext,
                                    apiPermissionGeneric.Id, user.UserRoleId);
                                // Unlike the first branch, only the role grant on the generic
                                // category counts here; no user-level count is read.
                                if (permissionAllocationCountGeneric.AllocatedInput ||
                                    permissionAllocationCountGeneric.AllocatedOutput ||
                                    permissionAllocationCountGeneric.AllocatedPrint)
                                {
                                    userPermission =
                                        DAL.UserPermission.GetUserPermissionByPermissionCategoryId(dbContext, user.Id,
                                            apiPermissionGeneric.Id);
                                    // The stored row is looked up under the generic category's id.
                                    // A new row takes its flags from the generic role grant but
                                    // records the requested category's id.
                                    if (userPermission == null)
                                    {
                                        userPermission = new UserPermission
                                        {
                                            UserId = user.Id,
                                            PermissionCategoryId = apiPermission.Id,
                                            OwnerId = user.Id,
                                            AllocatedInput = permissionAllocationCountGeneric.AllocatedInput,
                                            EditOnly = permissionAllocationCountGeneric.EditOnly,
                                            AllocatedOutput = permissionAllocationCountGeneric.AllocatedOutput,
                                            AllocatedPrint = permissionAllocationCountGeneric.AllocatedPrint,
                                            EditOnlyPrint = permissionAllocationCountGeneric.EditOnlyPrint
                                        };
                                        DAL.UserPermission.CreateUserPermission(dbContext, userPermission);
                                    }
                                    dbScope.Complete();
                                    // Same method-to-flag mapping as above, but it uses only the
                                    // stored row's flags.
                                    return new UserPermissionDto
                                    {
                                        Create = method == HttpMethod.Post && userPermission.AllocatedInput,
                                        Read = method == HttpMethod.Get && (userPermission.AllocatedOutput || userPermission.AllocatedPrint),
                                        Update = (method == HttpMethod.Put || method == HttpMethod.Post) && userPermission.AllocatedInput,
                                        Delete = method == HttpMethod.Delete && userPermission.AllocatedInput,
                                    };
                                }
                            }
                        }
                    }
                    // Reached when no grant applies: a role outside the three listed, no generic
                    // category of either name, or a generic category with nothing allocated.
                    return new UserPermissionDto
                    {
                        Create = false,
                        Read = false,
                        Update = false,
                        Delete = false
                    };
                }
            }
        }

        /// <summary>
        /// Fills each named entry's Value with the user's input, output or print allocation for
        /// that category. It changes the given object in place and returns it. Names with no
        /// matching category keep their existing Value, and a null list is skipped. No host rule,
        /// role grant or generic fallback applies here, and no row is created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelPermissionsDto ValidateUserRolePermissions(PanelPermissionsDto permissionDto)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {

                    if (permissionDto.Input != null)
                    {
                        foreach (var input in permissionDto.Input)
                        {
                            var permissionCategory = DAL.PermissionCategory.GetPermissionByName(dbContext,
                                input.Input);
                            if (permissionCategory != null)
                            {
                                // Only the input flag of the user-level count is used here; the
                                // output and print lists below take their own flags.
                                input.Value = DAL.UserPermission.GetUserPermissionsAllocatedCount(dbContext,
                                    permissionCategory.Id, permissionDto.UserId, permissionCategory.PermissionCategoryGroupId).AllocatedInput;
                            }
                        }
                    }
                    if (permissionDto.Output != null)
                    {
                        foreach (var output in permissionDto.Output)
                        {
                            var permissionCategory = DAL.PermissionCategory.GetPermissionByName(dbContext,
                                output.Output);
                            if (permissionCategory != null)
                            {
                                output.Value = DAL.UserPermission.GetUserPermissionsAllocatedCount(dbContext,
                                    permissionCategory.Id, permissionDto.UserId, permissionCategory.PermissionCategoryGroupId).AllocatedOutput;
                            }
                        }
                    }
                    if (permissionDto.Print != null)
                    {
                        foreach (var print in permissionDto.Print)
                        {
                            var permissionCategory = DAL.PermissionCategory.GetPermissionByName(dbContext,
                                print.Print);
                            if (permissionCategory != null)
                            {
                                print.Value = DAL.UserPermission.GetUserPermissionsAllocatedCount(dbContext,
                                    permissionCategory.Id, permissionDto.UserId, permissionCategory.PermissionCategoryGroupId).AllocatedPrint;
                            }
                        }
                    }
                    return permissionDto;
                }
            }
        }

        /// <summary>The user's rights on each module (a permission category of that name), read when asked for.</summary>
        public AssignedModulesDto GetAssignedModules(int userId)
        {
            // The DTO receives a function rather than values. Each time that function runs for a
            // module, the full check runs four times, once per method, because each flag can only
            // be true for its own method.
            return new AssignedModulesDto(moduleName => new UserPermissionDto
            {
                Create = ValidateUserRolePermissions(userId, moduleName, HttpMethod.Post).Create,
                Read = ValidateUserRolePermissions(userId, moduleName, HttpMethod.Get).Read,
                Update = ValidateUserRolePermissions(userId, moduleName, HttpMethod.Put).Update,
                Delete = ValidateUserRolePermissions(userId, moduleName, HttpMethod.Delete).Delete
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasPermission(int userId, string permission)
        {
            // A permission counts as held when the check for a GET gives Read, i.e. output or
            // print is allocated; input alone is not enough.
            return ValidateUserRolePermissions(userId, permission, HttpMethod.Get).Read;
        }

        public void HasPermissionThrowUnAuthorized(int userId, string permission)
        {
            // Guard form of HasPermission, for callers that must stop when the right is missing.
            if (!HasPermission(userId, permission))
            {
                throw new BRARENEX.Common.Logging.UnAuthorizedException(BRARENEX.Common.Logging.Resource.NotAuthorized);
            }
        }

        public bool HavePermission(string permission, BRARENEX.Workflow.Apis.Models.Models.UserModel user)
        {
            // Same check as HasPermission, with the id taken from the model's User.
            return HasPermission(user.User.UserId, permission);
        }

        /// <summary>
        /// Lists by name each plan resource whose quantity is over its maximum. A MaxQty of zero or
        /// less sets no limit, and a resource that cannot be found is skipped. Example: with MaxQty
        /// 10, Quantity 12 is listed and Quantity 10 is not.
        /// </summary>
        public BRARENEX.Workflow.Apis.Models.Plan.ResourceIncreaseReportDto ReportResourceIncrease(int planId)
        {
            var report = new BRARENEX.Workflow.Apis.Models.Plan.ResourceIncreaseReportDto();
            using (var dbScope = new UnitOfWorkScope())
            {
                // Reads go through a new UnitOfWork rather than through a context created from the
                // scope.
                var uow = new UnitOfWork();
                var planResources = uow.Repository<BRARENEX.DAL.Entities.PlanResource>().Where(x => x.PlanId == planId).ToList();
                foreach (var planResource in planResources)
                {
                    var resource = uow.Repository<BRARENEX.DAL.Entities.Resource>().Get(planResource.ResourceId);
                    if (resource != null && resource.MaxQty > 0 && planResource.Quantity > resource.MaxQty)
                    {
                        report.Resources.Add(resource.Name);
                    }
                }
                dbScope.Complete();
            }
            // Set after the scope closes: true when at least one resource name was listed.
            report.Exceeded = report.Resources.Count > 0;
            return report;
        }

        public bool CheckIfAllocated(int userId, int cResourceId)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    // Passes the DAL check true as its last argument and returns its result
                    // unchanged.
                    var userPermission = DAL.UserPermission.CheckIfAllocated(dbContext, userId, cResourceId, true);
                    return userPermission;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool HasAccessToUser(int apiUserId, int principalId) => ValidateRights(apiUserId, principalId);

        /// <summary>
        /// True when the two ids are equal, or when the caller is found while walking up the
        /// CreatedBy chain from ownerId. Each step accepts a user whose id or creator is the
        /// caller, then moves on to that user's creator. Example: caller 1 and owner 5, where 5 was
        /// created by 3 and 3 by 1. Step one checks user 5, whose creator 3 does not match; step
        /// two checks user 3, whose creator is 1, so the result is true.
        /// </summary>
        public bool ValidateRights(int conditionalApiUserId, int ownerId)
        {
            if (conditionalApiUserId == ownerId)
                return true;
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    bool validateRights = false;
                    do
                    {
                        var user = DAL.User.GetUserById(dbContext, ownerId);
                        // An id with no user ends the walk with the current result, which is false
                        // at this point.
                        if (user == null)
                            break;
                        if (user.Id == conditionalApiUserId || user.CreatedBy == conditionalApiUserId)
                            validateRights = true;
                        // A user created by itself is the top of the chain; without this stop,
                        // ownerId would not change and the loop would read the same user forever.
                        if (user.CreatedBy == ownerId)
                            break;
                        ownerId = user.CreatedBy;
                    } while (!validateRights);
                    return validateRights;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateRightsOnSpecifiedUser(int apiUserId, int userId)
        {
            if (apiUserId == userId)
                return true;
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    bool validateRights = false;
                    var user = DAL.User.GetUserById(dbContext, userId);
                    if (user != null)
                    {
                        if (user.Id == apiUserId)
                            validateRights = true;
                    }
                    return validateRights;
                }
            }
        }
        /// <summary>
        /// validate that if user organization differ from requested organization
        /// </summary>
        /// <param name="apiUserId"></param>
        /// <param name="orgId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// The right the user's role grants over the application object (the host holds every right)
        /// and, when an organization is given, the user's membership of it or ownership.
        /// </summary>
        public bool ValidateUserPermission(string applicationObject, AuthorizationTypes authorizationType, BRARENEX.Workflow.Apis.Models.Shared.ApiUserContext user, int organizationId = 0)
        {
            // With no caller context, every right is refused.
            if (user == null)
            {
                return false;
            }
            // Create, Update and Delete map to POST, PUT and DELETE; any other type is checked as
            // a read through GET, and the same choice picks the flag below.
            var method = authorizationType == AuthorizationTypes.Create ? HttpMethod.Post : authorizationType == AuthorizationTypes.Update ? HttpMethod.Put
                : authorizationType == AuthorizationTypes.Delete ? HttpMethod.Delete : HttpMethod.Get;
            var rights = ValidateUserRolePermissions(user.UserId, applicationObject, method);
            var granted = authorizationType == AuthorizationTypes.Create ? rights.Create : authorizationType == AuthorizationTypes.Update ? rights.Update
                : authorizationType == AuthorizationTypes.Delete ? rights.Delete : rights.Read;
            // The organization check is skipped for 0. Otherwise the context's host flag, an
            // active detail in that organization, or ownership of it is enough. Example: for
            // organization 9, a non-host caller with no detail there passes only if organization
            // 9's OwnerId is the caller.
            return granted && (organizationId == 0 || user.IsHost || ValidateOrganization(user.UserId, organizationId)
                || new UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>().Any(x => x.Id == organizationId && x.OwnerId == user.UserId));
        }

        public bool IsUserHasPermission(string section, AuthorizationTypes permission)
        {
            // Takes the caller's id from the ApiUserId claim and checks -1 when the claim is
            // missing or not an int. No organization is passed, so only the role right counts.
            return ValidateUserPermission(section, permission, new BRARENEX.Workflow.Apis.Models.Shared.ApiUserContext { UserId = TokenUtil.GetClaim("ApiUserId") as int? ?? -1 });
        }

        public bool ValidateOrganization(int apiUserId, int orgId)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    // Any one active detail row in the organization is enough; a user with no rows
                    // fails.
                    var user = DAL.UserDetail.GetActiveUserDetailsByUserId(dbContext, apiUserId);
                    if (user == null || user.Count == 0)
                        return false;
                    return user.Any(detail => detail.OrganizationId == orgId);
                }
            }
        }

        public bool UserOrganizationIsValid(int apiUserId, int orgId) =>
            new UnitOfWork().Repository<DAL.Entities.User>().Any(x => x.Id == apiUserId && x.IsHost == true) || ValidateOrganization(apiUserId, orgId);

        /// <summary>
        /// validate that the subOU designation for the relevant user
        /// </summary>
        /// <param name="apiUserId"></param>
        /// <param name="orgId"></param>
        /// <param name="subOu"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ValidateSubOuRights(int apiUserId, int orgId, string subOu)
        {
            using (var dbScope = new UnitOfWorkScope())
            {
                using (var dbContext = dbScope.CreateContext())
                {
                    var user = DAL.UserDetail.GetActiveUserDetailsByUserId(dbContext, apiUserId);
                    // Only a user with exactly one active detail row is checked; with none or with
                    // several, the result is false.
                    if (user != null && user.Count == 1)
                    {
                        var userSubOU = user[0].SyncKey;
                        // The detail's SyncKey must be a single key: not empty, not "0", and
                        // without the KeySplit separator.
                        if (!string.IsNullOrEmpty(userSubOU) && userSubOU != "0" && userSubOU.Split(CConstants.KeySplit).Length == 1)
                        {
                            if (userSubOU == subOu)
                            {
                                return true;
                            }
                            else
                            {
                                // A different sub-OU is allowed only to users flagged to manage
                                // all OU users.
                                if (user[0].AllowManageAllOuUsers)
                                {
                                    var subOrg = DAL.SubOrganization.GetSubOrganizationById(dbContext, user[0].SuborganizationId);
                                    // For a synced sub-organization, the target sub-OU key must
                                    // belong to a directory user whose connector's organization id
                                    // equals the sub-organization's id. Otherwise the target is
                                    // accepted when the user's organization equals orgId.
                                    if (subOrg != null && !string.IsNullOrEmpty(subOrg.SyncKey) && subOrg.SyncKey != "0")
                                    {
                                        var subUserOU = DAL.AzureDirectoryUser.GetAzureDirectoryUserBySyncKey(dbContext, subOu);
                                        return (subUserOU != null && subUserOU.AzureConnector.Organizationid == subOrg.Id);
                                    }
                                    else
                                    {
                                        return user[0].OrganizationId == orgId;
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>The Exchange policies assigned to the user on the server role (ExgConfTransaction keeps them).</summary>
        public BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPolicyListDto GetUserExchangePolicies(int apiUserId, int userId, int serverRoleId)
        {
            // Builds a new ExgConfTransaction on each call, using this transaction's logger and
            // its own type name.
            return new ExgConfTransaction(_logger, nameof(ExgConfTransaction)).GetUserPolicies(userId, serverRoleId);
        }

        /// <summary>
        /// The read right of the user on each named permission category, as ValidateRights checks
        /// it for a GET.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> HavePermissionInBulk(System.Collections.Generic.List<string> permissions, int userId, bool isLogin, bool isReseller)
        {
            // A null list gives an empty dictionary, and Distinct keeps ToDictionary from failing
            // on a repeated name.
            return (permissions ?? new System.Collections.Generic.List<string>()).Distinct()
                .ToDictionary(name => name, name => ValidateUserRolePermissions(userId, name, HttpMethod.Get).Read);
        }

        /// <summary>
        /// Every check above reads the role and user grants from the database, so nothing is held
        /// that a change of permissions could leave stale.
        /// </summary>
        public void Refresh(int userId)
        {
        }

        public BRARENEX.Workflow.Apis.Models.User.UserDto GetUserByApiUserId(int apiUserId)
        {
            // Reads through a new UnitOfWork and returns null for an unknown id.
            var user = new UnitOfWork().Repository<BRARENEX.DAL.Entities.User>().FirstOrDefault(x => x.Id == apiUserId);
            return user == null ? null : new BRARENEX.Workflow.Apis.Models.User.UserDto { UserId = user.Id, UserName = user.UserName, RoleId = user.RoleId, OwnerId = user.OwnerId, IsHost = user.IsHost };
        }

        /// <summary>The host holds every right; another user those over the organizations it belongs to, owns, or whose owner it is.</summary>
        public bool CheckConditionalRights(int? organizationId, int partnerId, int apiUserId, Global.Modules module, Global.Permissions permission, string rightColumns) =>
            organizationId != null && UserOrganizationIsValid(apiUserId, organizationId.Value)
            || new UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>().Any(x => x.Id == organizationId && (x.OwnerId == apiUserId || x.OwnerId == partnerId && partnerId > 0));
    }
}
