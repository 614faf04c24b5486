using System;
using System.Net;
using System.Web.Http;
using BRARENEX.Common.Constants;

namespace BRARENEX.Common.Helpers
{
    /// <summary>Checks that the signed-in user may act on a billing item.</summary>
    public static class ItemHelpers<T>
    {
        /// <summary>
        /// The signed-in user (UserClaimHelper) may read, change or delete an item it owns
        /// (OwnerId) or that was sold to it (UserId; reading only); otherwise 403.
        /// </summary>
        public static void Validate(T item, UserActions action)
        {
            var userId = UserClaimHelper.GetUserId();
            var ownerId = Convert.ToInt32(typeof(T).GetProperty("OwnerId")?.GetValue(item) ?? 0);
            var customerId = Convert.ToInt32(typeof(T).GetProperty("UserId")?.GetValue(item) ?? 0);
            if (userId == ownerId || (action == UserActions.Read && userId == customerId))
                return;
            throw new HttpResponseException(HttpStatusCode.Forbidden);
        }
    }
}
