namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    public class MigrateDomainRegistrationResourcesDto
    {
        /// <summary>
        /// Only the file name is carried here; subclasses add what the file applies to.
        /// </summary>
        public string FileName { get; set; }
    }
}
