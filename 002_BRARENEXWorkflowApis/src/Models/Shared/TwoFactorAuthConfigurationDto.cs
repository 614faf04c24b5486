/*
 * Holds two-factor authentication settings: flags, an expiry time, exempted user ids and auth
 * types, each with its own enabled flag and configuration items.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Shared
{
    public class TwoFactorAuthConfigurationDto
    {
        public bool IsEnabled { get; set; }
        public bool IsEnforced { get; set; }
        public int ExpiryTime { get; set; }
        /// <summary>
        /// Both lists start empty rather than null; ConfigItems below has no initializer and stays
        /// null until set.
        /// </summary>
        public IList<TwoFactorAuthTypesDto> AuthTypes { get; set; } = new List<TwoFactorAuthTypesDto>();
        public IList<int> ExemptedUserIds { get; set; } = new List<int>();
    }

    public class TwoFactorAuthTypesDto
    {
        public string SystemName { get; set; }
        public bool IsEnabled { get; set; } = false;
        public IList<ConfigurationItemInputDto> ConfigItems { get; set; }
    }
}
