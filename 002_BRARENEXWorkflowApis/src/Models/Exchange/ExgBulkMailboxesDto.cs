/*
 * Holds one bulk mailbox request as plain settable properties with no logic. It carries two lists
 * of ExgBulkMailboxDto entries, settings shared by the whole batch, and whatever StatusDto
 * carries.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using BRARENEX.Workflow.Apis.Models.Shared;

    public class ExgBulkMailboxesDto : StatusDto
    {
        public IList<ExgBulkMailboxDto> Mailboxes { get; set; }
        public int OwnerId { get; set; }
        public int OrganizationId { get; set; }
        /// <summary>
        /// Marked IgnoreDataMember, so serializers that honor that attribute skip it when reading
        /// and writing, and any value comes from code rather than the payload.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        public string OrganizationName { get; set; }
        public string MailboxType { get; set; }
        /// <summary>
        /// Nullable, so a null here stays distinct from an explicit false.
        /// </summary>
        public bool? SendWelcomeEmail { get; set; }
        public bool HideFromAddressList { get; set; }
        /// <summary>The mailboxes of the uploaded CSV, one a row.</summary>
        public IList<ExgBulkMailboxDto> CsvUploadDetail { get; set; }
        public bool IsInPlaceHoldEnabled { get; set; }
        public bool DisplayCountryInfo { get; set; }
        public bool DisableMapiOptions { get; set; }
        public string OwaPolicy { get; set; }
        public bool DisablePasswordResetPolicy { get; set; }
        public bool RequirePasswordChangeOnLogon { get; set; }
        public string TemplateBasedExtractPstsPath { get; set; }
        public string SharedMailbox { get; set; }
    }
}
