/*
 * Writes one audit log entry per organization when a trusted Active Directory is assigned to
 * organizations. Each entry names the trust id and flow source and is attributed to LoggedInUser.
 * AuditLog has to be set before use.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The onboarding steps: the audit of the organizations linked to a trusted Active Directory, one audit log entry each.</summary>
    public class OnboardingTransaction : TransactionBase, IOnboardingTransaction
    {
        public IAuditLogTransaction AuditLog { get; set; }

        public OnboardingTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public void AssignAdTrustToOrganizationAudit(OrganizationalUnitListDto organizationalUnitListDto, List<int> organizationIds)
        {
            // A null link leaves both values empty in Name, giving "trusted Active Directory  ()".
            var link = organizationalUnitListDto.ManageAdOrganizationTrustAuditData;
            // An empty list writes nothing.
            foreach (var organizationId in organizationIds)
            {
                AuditLog.AddAuditLog(new AuditLogDto
                {
                    Module = "ActiveDirectory",
                    ActionName = "AssignAdTrustToOrganization",
                    Name = "trusted Active Directory " + link?.TrustedADId + " (" + link?.AuditFlowSource + ")",
                    ActionObjectId = organizationId,
                    UserId = LoggedInUser.UserId,
                    UserName = LoggedInUser.UserName
                });
            }
        }
    }
}
