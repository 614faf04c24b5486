// The provisioning helper, inputs and states that OfficeMailDomainsController names, in the
// namespaces it imports. The Office 365 work goes through the mail-domain transaction to the
// tenant on the Office 365 service.
using System.Collections.Generic;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions.Entities
{
    public static class Office365MailDomainMapper
    {
        public static ExchangeMailDomainDto MapToExchangeMailDomain(this Office365MailDomainDto domain) => new ExchangeMailDomainDto
        {
            MailDomainId = domain.MailDomainId, DomainName = domain.DomainName, OrganizationId = domain.OrganizationId, IsVerified = domain.IsVerified
        };
    }
}

namespace BRARENEX.Workflow.Apis.Models.Common
{
    /// <summary>The Office 365 commands of the provisioning PowerShell, run on the tenant of the domain.</summary>
    public class ProvisionPowerShellHelper
    {
        /// <summary>Has the tenant that holds the domain verify it.</summary>
        public Office365MailDomainDto VerifyOffice365MailDomain(string domainName)
        {
            var mailDomains = (IExchangeMailDomainTransaction)DependencyResolver.Resolver(typeof(IExchangeMailDomainTransaction));
            var domain = mailDomains.GetOffice365MailDomainByName(domainName);
            return domain.Success ? mailDomains.VerifyOffice365MailDomain(domain) : domain;
        }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organizations
{
    public enum MailDomainStatus
    {
        Active,
        PendingDeletion,
    }
}

namespace BRARENEX.Workflow.Apis.Models.Servers.Inputs
{
    public enum ServerType
    {
        Shared,
        Cas,
        Mailboxes,
        Mixed,
    }

    public enum MailServerSource
    {
        OrganizationGlobal,
    }

    /// <summary>Which servers serve an organization's mail.</summary>
    public class EssentialsInput
    {
        public ServerType ServerType { get; set; }
        public MailServerSource ServersBy { get; set; }
        public int OrganizationId { get; set; }
    }

    public class EssentialsServerDto
    {
        public int ServerId { get; set; }
        public int ServerType { get; set; }
        public string ServerRoleName { get; set; }
    }

    public class EssentialsServersDto
    {
        public List<EssentialsServerDto> Items { get; set; }
    }
}
