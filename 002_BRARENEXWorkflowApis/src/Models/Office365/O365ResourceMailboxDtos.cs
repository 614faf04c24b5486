using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>A resource mailbox (a room or equipment) of an Office 365 organization: a mailbox of no user.</summary>
    public class O365ResourceMailboxDto : O365MailboxDto
    {
        /// <summary>The mailbox's address: its domain must be one of the organization's.</summary>
        [Required]
        public new string EmailAddress { get => base.EmailAddress; set => base.EmailAddress = value; }

        [Required]
        public new string DisplayName { get => base.DisplayName; set => base.DisplayName = value; }

        /// <summary>Room or Equipment.</summary>
        public string ResourceType { get; set; }
    }

    public class O365ResourceMailboxesDto : Shared.StatusDto
    {
        public List<O365ResourceMailboxDto> ResourceMailboxes { get; set; }
        public int TotalRecords { get; set; }
    }

    public class O365ResourceMailboxSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }
}
