/*
 * Describes a mailbox policy as a flat set of feature switches, plus a list wrapper for several
 * policies. A separate search shape carries a server role, a user and a sync flag. The two policy
 * types derive from StatusModel, and the search shape does not.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class OWAMailboxPolicyModel : StatusModel
    {
        public bool IsDefault { get; set; }

        public bool IsAssigned { get; set; }

        public string PolicyType { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// Each Enabled or Allow switch is a plain bool that starts false, so a policy built
        /// without setting them reads as every feature off.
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

    public class OWAMailboxPolicyListModel : StatusModel
    {
        /// <summary>
        /// There is no initializer, so this stays null until it is assigned; readers must handle
        /// null as well as an empty list.
        /// </summary>
        public IList<OWAMailboxPolicyModel> OWAPolicies { get; set; }
    }

    public class ExchangePolicySearchModel
    {
        public int ServerRoleId { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// This defaults to false, so a search created without setting it leaves SyncPolicies off.
        /// </summary>
        public bool SyncPolicies { get; set; }

    }
}
