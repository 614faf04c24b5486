/*
 * Describes a mailbox's ActiveSync state, plus a list wrapper that pairs those settings with a
 * username. Both types inherit StatusDto.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class MailboxActiveSyncSettingsDto : StatusDto
    {
        public bool IsActivated { get; set; }
        public string ActiveSyncMailboxPolicy { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Held as a string, unlike the boolean IsActivated, so its value is not checked here.
        /// </summary>
        public string ActivesyncEnabled { get; set; }
        public string IsDefault { get; set; }

        public string Identity { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The violation report is excluded from data-contract serialization, so it does not appear
        /// in the payload.
        /// </summary>
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
    }

    public class MailboxActiveSyncSettingsListDto : StatusDto
    {
        public IList<MailboxActiveSyncSettingsDto> ActiveSyncSettings { get; set; }
        public string Username { get; set; }
    }
}
