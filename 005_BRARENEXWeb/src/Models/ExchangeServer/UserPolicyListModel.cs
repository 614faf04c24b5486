/*
 * Pairs a user id with that user's policy entries, beside StatusModel's members.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class UserPolicyListModel : StatusModel
    {
        public int UserId { get; set; }

        public IList<UserPolicyModel> UserPoliciesList { get; set; }
    }
}
