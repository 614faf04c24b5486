using BRARENEX.Workflow.Apis.Models.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Azure contract. Settings, OS templates, regions and spending are each looked up separately.
    /// </summary>
    public interface IMicrosoftAzureTransaction
    {
        MicrosoftAzureDetailsDto GetMicrosoftAzureSettings(MicrosoftAzureDto input);

        AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(AzureOsTemplateDto input);

        /// <summary>
        /// Credentials, tenant, subscription and network names are passed as separate strings, not
        /// as a DTO.
        /// </summary>
        StatusDto PerformCSPActions(string userName, string password, string tenantId, string sbuscriptionId, string location, string networkResourceGroup, string virNetworkName, string subnetName);

        AzureRegionsDto GetAzureRegions();

        /// <summary>
        /// Spending is scoped by server role id.
        /// </summary>
        Office365AzureSpendingListDto GetAzureSpendings(int serverRoleId);

        /// <summary>The partner's reseller relationship invitation (as O365OrganizationsController calls it).</summary>
        O365ResellerRelationshipUrlDto GetMicrosoftO365ResellerRelationshipUrl(string instanceUrl);
    }
}
