/*
 * Extends the registration migration request with a numeric TLD identifier.
 */
namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    public class MigrateDomainRegistrationContactsDto : MigrateDomainRegistrationResourcesDto
    {
        public int TldId { get; set; }
    }
}
