/*
 * Collects values for named columns through write-only properties. Each setter stores its value
 * under the property's own name, and GetCollectionValue returns the values assigned so far. A
 * property that was never assigned is absent from the result, so a caller can tell "not set" apart
 * from "set to null".
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>
    /// The settings a route changes, one value a column: each property that is set is kept under its
    /// column's name, and GetCollectionValue hands the set ones on together.
    /// </summary>
    public class SingleValueDictionary
    {
        /// <summary>
        /// Holds only the assigned entries, and its keys compare ordinally and case-sensitively, as
        /// the default string comparer does.
        /// </summary>
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        /// <summary>
        /// CallerMemberName makes the compiler pass in the calling property's name, so assigning
        /// HCD_MailContactEmail stores the value under "HCD_MailContactEmail". A second assignment
        /// overwrites the first.
        /// </summary>
        private void Set(object value, [CallerMemberName] string column = null) => _values[column] = value;

        /// <summary>
        /// Returns a copy, so later assignments and edits to the returned dictionary do not affect
        /// each other.
        /// </summary>
        public Dictionary<string, object> GetCollectionValue() => new Dictionary<string, object>(_values);

        /// <summary>
        /// Every property is set-only and typed object, so values of any type, null included, pass
        /// through unchecked.
        /// </summary>
        public object HCD_MailContactFirstName { set => Set(value); }
        public object HCD_MailContactLastName { set => Set(value); }
        public object HCD_MailContactInitials { set => Set(value); }
        public object HCD_MailContactOffice { set => Set(value); }
        public object HCD_MailContactTelephone { set => Set(value); }
        public object HCD_MailContactEmail { set => Set(value); }
        public object HCD_MailContactWebPage { set => Set(value); }
        public object HCD_MailContactDescription { set => Set(value); }
        public object HCD_MailContactNotes { set => Set(value); }
        public object HCD_MailContactHideFromAddressBook { set => Set(value); }
        public object HC_Exg_MessageRetention { set => Set(value); }
        public object HCD_MailContactArchive { set => Set(value); }
        public object HCD_MailContactSecurityGroupId { set => Set(value); }
        public object HCD_MailContactExternalEmailAddressToUse { set => Set(value); }
        public object HCD_MailContactExternalEmailsCaption { set => Set(value); }
        public object HCD_MailContactDonotForward { set => Set(value); }
        public object HCD_MailContactIs_MailContact_Confidentiality_Enable { set => Set(value); }
        public object HCD_MailContactNonMimeChars { set => Set(value); }
        public object HCD_MailContactUseTnef { set => Set(value); }
        public object HCD_MailContactIsPurportedSendersDomain { set => Set(value); }
        public object Hc_Exg_AlreadyTaggedPlanCheck { set => Set(value); }
    }
}
