using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Request to switch mail on or off for one public folder, carrying both a flag and a numeric
    /// verb for the desired state.
    /// </summary>
    public class ExchangePublicFolderEnableDisableDto : StatusDto
    {
        public int PublicFolderId { get; set; }

        public bool IsMailEnabled { get; set; }

        /// <summary>1 disables mail on the folder, 2 enables it.</summary>
        public int OperationVerb { get; set; }

        /// <summary>
        /// Marked IgnoreDataMember, so data-contract serialization never reads or writes it.
        /// </summary>
        [IgnoreDataMember]
        public int ModifiedBy { get; set; }
    }

}
