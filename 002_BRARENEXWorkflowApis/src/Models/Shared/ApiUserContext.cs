using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    /// <summary>
    /// The signed-in API user as the controllers read it through BaseController (ApiUserInfo,
    /// ApiContext, CurrentUser, Identity, RtUser... are all this one object): ids, owner, the
    /// organizations the user belongs to and whether the user administers the panel.
    /// </summary>
    public class ApiUserContext
    {
        public int UserId { get; set; }

        /// <summary>Whether the user is the one of that id (the SharePoint group routes compare the caller with a site's owner so).</summary>
        public static bool operator ==(ApiUserContext user, int userId) => user?.UserId == userId;

        public static bool operator !=(ApiUserContext user, int userId) => !(user == userId);

        public int ApiUserId => UserId;
        /// <summary>UserId under the names the hybrid migration's mailbox staging reads: the user is its own global user, profile and base user.</summary>
        public int GlobalUserUserId => UserId;
        public int UserProfileId => UserId;
        public int BaseUserId => UserId;

        public int Id => UserId;

        public int Identity => UserId;

        public string UserName { get; set; }

        public string Email { get; set; }

        public int OwnerId { get; set; }
        /// <summary>The user a sub-user acts under (0: none; the panel keeps no sub-users).</summary>
        public int ParentUserId { get; set; }

        /// <summary>The reseller the user belongs to: its owner.</summary>
        public int PartnerId => OwnerId;

        /// <summary>The company the user belongs to: its owner's.</summary>
        public int CompanyId => OwnerId;

        /// <summary>The token the caller signed in with.</summary>
        public string CacheToken { get; set; }

        /// <summary>The user the caller acts for (the caller itself unless a controller sets another).</summary>
        public int? ConditionalApiUserId { get; set; }

        public int CurrentUserRoleTypeId { get; set; }
        public int AccountTypeId => CurrentUserRoleTypeId;

        public bool IsHost { get; set; }
        /// <summary>No prospect-portal application signs in to the panel.</summary>
        public bool IsProspectPortalApplicationUser => false;

        /// <summary>The kind of account the websites' routes narrow their lists for: a user (none for the host and administrators).</summary>
        public BRARENEX.Common.Constants.AccountType? UserType => IsAdmin ? (BRARENEX.Common.Constants.AccountType?)null : BRARENEX.Common.Constants.AccountType.User;

        /// <summary>The host or a user of the Admin role.</summary>
        public bool IsAdmin { get; set; }
        /// <summary>The host and the administrators manage the Exchange organizations.</summary>
        public bool IsExchangeAdministrator => IsAdmin;
        public BRARENEX.DAL.CommonModel.Role Role => IsAdmin ? BRARENEX.DAL.CommonModel.Role.Admin : BRARENEX.DAL.CommonModel.Role.User;

        /// <summary>How the user signed in (the panel's sign-in sets none other).</summary>
        public Process.LoginProvider LoginProvider { get; set; }

        /// <summary>The organization settings the user's answers follow.</summary>
        public UserOrganizationSettings Organization { get; } = new UserOrganizationSettings();

        public class UserOrganizationSettings
        {
            public bool IsSupportSeparateOrganizationAdministrator { get; set; }
            /// <summary>The user's place in the organizations' tree (the panel keeps none: empty).</summary>
            public string Lineage { get; set; }
        }
        /// <summary>No address restriction of the panel is kept: a signed-in request is allowed from where it comes.</summary>
        public bool IsIpAccessAllowed => true;

        /// <summary>The user's first organization, null when it belongs to none.</summary>
        public int? OrganizationId { get; set; }

        public OrganizationIdList OrganizationIdsList { get; set; } = new OrganizationIdList();

        public ApiUserContext User => this;

        public ApiUserContext ApiUser => this;

        public ApiUserContext SmallUser => this;

        /// <summary>The cloud platform the user's clusters run on (IpAddressController's cluster lookup); none is set by sign-in.</summary>
        public int CloudPlatformId { get; set; }
        public string CloudPlatformType { get; set; }

        public int GetApiUserId()
        {
            return UserId;
        }

        /// <summary>The token the request was signed with.</summary>
        public string AccessToken => CacheToken;

        /// <summary>What the token says of the caller: whom it acts as and for whom.</summary>
        public AccessTokenData AccessTokenData => new AccessTokenData
        {
            Payload = new AccessTokenPayload { ActingAs = (int)(IsAdmin ? BRARENEX.Common.Hooks.UserTypes.Workflow.HooksActingAsTypes.Administrator : BRARENEX.Common.Hooks.UserTypes.Workflow.HooksActingAsTypes.User) },
            AccountList = new AccessTokenAccounts { ConditionalApiUserId = ConditionalApiUserId }
        };
    }

    public class AccessTokenData
    {
        public AccessTokenPayload Payload { get; set; }

        public AccessTokenAccounts AccountList { get; set; }
    }

    public class AccessTokenPayload
    {
        /// <summary>A HooksActingAsTypes value.</summary>
        public int ActingAs { get; set; }
    }

    public class AccessTokenAccounts
    {
        public int? ConditionalApiUserId { get; set; }
    }

    /// <summary>The ids of a user's organizations; each also reads as an organization (OrganizationId).</summary>
    public class OrganizationIdList : List<UserOrganizationId>
    {
        public static implicit operator OrganizationIdList(List<int> ids)
        {
            var list = new OrganizationIdList();
            list.AddRange(ids.Select(id => (UserOrganizationId)id));
            return list;
        }
    }

    public class UserOrganizationId
    {
        public int OrganizationId { get; set; }

        public static implicit operator int(UserOrganizationId organization) => organization.OrganizationId;

        public static implicit operator UserOrganizationId(int id) => new UserOrganizationId { OrganizationId = id };

        public override bool Equals(object obj) => obj is UserOrganizationId other && other.OrganizationId == OrganizationId;

        public override int GetHashCode() => OrganizationId;
    }
}
