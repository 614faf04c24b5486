using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>The onboarding steps that ActiveDirectoryTransaction calls.</summary>
    public interface IOnboardingTransaction
    {
        /// <summary>Audits that the organizations were given to (or taken from) the trust of the list's audit data.</summary>
        void AssignAdTrustToOrganizationAudit(OrganizationalUnitListDto organizationalUnitListDto, List<int> organizationIds);
    }
}
