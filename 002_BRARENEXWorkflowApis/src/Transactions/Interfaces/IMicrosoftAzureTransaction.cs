/*
 * Declares Azure operations: reading general settings and OS template settings, listing regions,
 * and reading spendings and service prices per server role. It also fetches a reseller
 * relationship URL for an instance URL.
 */
using BRARENEX.Workflow.Apis.Models.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Office365;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IMicrosoftAzureTransaction
    {
        MicrosoftAzureDetailsDto GetMicrosoftAzureSettings(MicrosoftAzureDto input);

        AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(AzureOsTemplateDto input);

        /// <summary>
        /// Takes the credentials, tenant, subscription, location and network names as plain strings
        /// rather than a DTO, and reports only a status.
        /// </summary>
        StatusDto PerformCSPActions(string userName, string password, string tenantId, string sbuscriptionId, string location, string networkResourceGroup, string virNetworkName, string subnetName);

        AzureRegionsDto GetAzureRegions();

        Office365AzureSpendingListDto GetAzureSpendings(int serverRoleId);

        AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(int serverRoleId, AzureOsTemplateDto input);

        Office365AzureSpendingListDto GetAzureRoleServicePrice(int serverRoleId);

        O365ResellerRelationshipUrlDto GetMicrosoftO365ResellerRelationshipUrl(string instanceUrl);
    }
}
