using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeSipDomainTransaction
    {
        /// <summary>
        /// Adds a SIP domain on the server described by the role details and returns the stored
        /// domain.
        /// </summary>
        SkypeSipDomainDto AddSipDomain(SkypeSipDomainDto sipDomainDto, ServerRoleDto serverRoleDetails);

        /// <summary>
        /// Returns the SIP domains that match the search details.
        /// </summary>
        SkypeSipDomainListDto ListSipDomains(SkypeSipDomainSearchDto searchDetails);

        SkypeSipDomainDto GetSipDomainDetails(int sipDomainId);

        /// <summary>
        /// Delete details come in their own type rather than as a bare id.
        /// </summary>
        StatusDto DeleteSipDomain(SkypeSipDomainDeleteDto deleteSipDomain);
    
        /// <summary>Records a Skype organization that exists on the server, with its SIP domain (OrganizationsController).</summary>
        ImportSkypeOrganizationDto ImportSkypeOrganization(ImportSkypeOrganizationDto orgInfo, int apiUserId, int serverRoleId);

        /// <summary>A SIP domain by its id (null when unknown), and the registrar pools of the SIP domains (of one organization).</summary>
        SkypeSipDomainDto GetSipDomain(int sipDomainId);
        System.Collections.Generic.List<Models.Servers.ServerRegistrarPoolDto> GetServerRegistrarPool();
        System.Collections.Generic.List<Models.Servers.ServerRegistrarPoolDto> GetServerRegistrarPool(int organizationId);
    }
}
