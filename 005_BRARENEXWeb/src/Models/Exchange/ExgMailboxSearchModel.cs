/*
 * Holds the input for a paged mailbox search in one organization: a display-name filter, an
 * enabled-only flag that starts true, a resource-mailbox setting, and email and office search
 * fields.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailboxSearchModel : PaginationModel
    {
        public string DisplayName { get; set; }
        public int OrganizationId { get; set; }
        public bool OnlyEnabledMbx { get; set; } = true;
        public int IncludeResourceMailbox { get; set; }

        // Search fields.
        public string EmailAddress { get; set; }
        public string OfficeLocation { get; set; }
    }
}
