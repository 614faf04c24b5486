using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// The user look-ups that the plan and sold-plan routes make.
    /// </summary>
    public partial interface IUserTransaction
    {
        /// <summary>The user of that name, or the caller's owner chain top (the host) when no name is given.</summary>
        ApiUserContext GetOwnerByUsername(string userName);
        /// <summary>The user the request acts for: the user itself.</summary>
        int GetConditionalRequestApiUserId(int apiUserId);
        /// <summary>True when parentId is userId's owner, or its owner's owner and so on.</summary>
        bool IsUserUnderParent(int parentId, int userId);
        /// <summary>True when the user's owner is not the host.</summary>
        bool IsSubUser(int userId);
        /// <summary>Records an approval request; true when stored.</summary>
        bool AddApproval(object approval);
        /// <summary>The signed-in user.</summary>
        ApiUserContext GetApiUser();
        /// <summary>The owner of the user's account (the host owns itself).</summary>
        int GetAccountOwnerId(int userId);
        /// <summary>The user the request acts for: the signed-in user.</summary>
        int GetConditionalApiUserId();
        /// <summary>The signed-in user, or its account owner when the owner's settings are asked for.</summary>
        int ConditionalApiUser(bool ownerBilling = false, object item = null);

        // As AddOnsController calls them
        /// <summary>Whether the caller is the host.</summary>
        bool IsSuperAdmin();
        /// <summary>The customer-portal user who signed in (0: the panel's callers are its own users).</summary>
        int GetUserApiUserId();
        /// <summary>False: no prospect-portal application signs in to the panel.</summary>
        bool IsProspectPortalApplicationUser();
        /// <summary>The user of an API user (a panel user is its own API user).</summary>
        int GetUserAgainstApiUserId(int apiUserId);
        /// <summary>The user's owner.</summary>
        int GetParentId(int userId);
    }
}
