/*
 * OWA mailbox policy data transfer objects. One class holds a single policy: its display name,
 * default and assignment flags, and feature switches. A list class groups several policies. Both
 * derive from StatusDto, so each policy and the list as a whole carry whatever that base type
 * defines.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class OWAMailboxPolicyDto:StatusDto
    {
        /// <summary>
        /// IsDefault and IsAssigned are independent flags; nothing here ties them together.
        /// </summary>
        public bool IsDefault { get; set; }

        public bool IsAssigned { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Each feature switch is a plain bool, so any switch missing from input stays false.
        /// </summary>
        public bool TasksEnabled { get; set; }

        public bool NotesEnabled { get; set; }

        public bool JournalEnabled { get; set; }

        public bool ContactsEnabled { get; set; }

        public bool CalendarEnabled { get; set; }

        public bool JunkEmailEnabled { get; set; }

        public bool SignaturesEnabled { get; set; }

        public bool TextMessagingEnabled { get; set; }

        public bool PremiumClientEnabled { get; set; }

        public bool ChangePasswordEnabled { get; set; }

        public bool ThemeSelectionEnabled { get; set; }

        public bool AllAddressListsEnabled { get; set; }

        public bool InstantMessagingEnabled { get; set; }

        public bool RecoverDeletedItemsEnabled { get; set; }

        public bool ActiveSyncIntegrationEnabled { get; set; }

        public bool RemindersAndNotificationsEnabled { get; set; }

        public bool AllowCopyContactsToDeviceAddressBook { get; set; }

        public bool DirectFileAccessOnPublicComputersEnabled { get; set; }

        public bool DirectFileAccessOnPrivateComputersEnabled { get; set; }
    }


    public class OWAMailboxPolicyListDto : StatusDto
    {
        /// <summary>
        /// OWAPolicies is never initialized here, so it is null until assigned and callers should
        /// check before iterating.
        /// </summary>
        public IList<OWAMailboxPolicyDto> OWAPolicies { get; set; }
    }
}
