/*
 * Binds a Skype PIN policy form. LocalizedRequired checks under the manage-sppp key group cover
 * the name and the numeric limits, while alias properties map other field names onto Name and
 * SkypeServerRoleId.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Skype
{
    public class PinPolicyModel: TemplateModel
    {
        public int SkypeServerRoleId { get; set; }
        [LocalizedRequired("manage-sppp", "name-req")]
        public string Name { get; set; }
        /// <summary>The name and server role under the names the policy pages read (ActionType: the name as the API lists it).</summary>
        public string PolicyName { get => Name; set => Name = value; }
        /// <summary>
        /// Setting PolicyName or ActionType overwrites Name, so whichever of the three is set last
        /// decides the value.
        /// </summary>
        public string ActionType { get => Name; set => Name = value; }
        /// <summary>
        /// ServerRoleId has no storage of its own, so changing it also changes SkypeServerRoleId.
        /// </summary>
        public int ServerRoleId { get => SkypeServerRoleId; set => SkypeServerRoleId = value; }
        public string Description { get; set; }
        [LocalizedRequired("manage-sppp", "min-length")]
        public int MinPasswordLength { get; set; }
        public bool ArchiveExternal { get; set; } = true;
        /// <summary>
        /// The switches here start true, so a new model has them on until they are set false.
        /// </summary>
        public bool SetMaximumLogonAttempts { get; set; } = true;
        [LocalizedRequired("manage-sppp", "logon-attempt")]
        public int MaximumLogonAttempts { get; set; }
        public bool EnablePinExpiration { get; set; } = true;
        [LocalizedRequired("manage-sppp", "pin-expire")]
        public int PINLifetime { get; set; }
        [LocalizedRequired("manage-sppp", "pin-history-count")]
        public int PINHistoryCount { get; set; }
        public bool AllowCommonPatterns { get; set; } = true;
    }
}
