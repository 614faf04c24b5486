using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.EOResources
{
    /// <summary>The panel user a mail domain is handed over to (MailDomainsController's transfer).</summary>
    public class TransferMailDomainDto : StatusDto
    {
        [NonZero]
        public int NewOwnerId { get; set; }
    }
}
