/*
 * Holds two-factor authentication settings: enabled and enforced flags, an expiry time, the
 * available auth types and the exempted user ids.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Shared
{
    public class TwoFactorAuthConfigurationModel
    {
        public bool IsEnabled { get; set; }

        public bool IsEnforced { get; set; }

        public int ExpiryTime { get; set; }

        public IList<TwoFactorAuthTypesModel> AuthTypes { get; set; }

        public IList<int> ExemptedUserIds { get; set; }

    }
}
