/*
 * Holds search fields for a user and server role; SingleLevelSearch starts false unless a caller
 * sets it.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class UserPolicySearchModel : StatusModel
    {
        public int UserId { get; set; }

        public int ServerRoleId { get; set; }

        public bool SingleLevelSearch { get; set; } = false;
    }
}
