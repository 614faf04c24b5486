using System.Net;
using BRARENEX.Workflow.Apis.Models.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The partner account's Microsoft services. Only the Office 365 member is written here (for
    /// O365OrganizationsController); the Azure members belong to the public-cloud area, which
    /// completes them: until then each answers that it is not served (501).
    /// </summary>
    public class MicrosoftAzureTransaction : TransactionBase, IMicrosoftAzureTransaction
    {
        public const string NotServed = "not served yet: the public-cloud area completes it";

        public MicrosoftAzureTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The invitation that a customer follows to take the partner as its reseller, on the partner's Office 365 service.</summary>
        public O365ResellerRelationshipUrlDto GetMicrosoftO365ResellerRelationshipUrl(string instanceUrl) => string.IsNullOrEmpty(instanceUrl)
            ? Fail(new O365ResellerRelationshipUrlDto(), HttpStatusCode.NotFound, "no Office 365 server")
            : Ok(new O365ResellerRelationshipUrlDto { Url = instanceUrl + "?invType=ResellerRelationship" });

        public MicrosoftAzureDetailsDto GetMicrosoftAzureSettings(MicrosoftAzureDto input) => Fail(new MicrosoftAzureDetailsDto(), HttpStatusCode.NotImplemented, NotServed);

        public AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(AzureOsTemplateDto input) => Fail(new AzureOsTemplateDetailsDto(), HttpStatusCode.NotImplemented, NotServed);

        public StatusDto PerformCSPActions(string userName, string password, string tenantId, string sbuscriptionId, string location, string networkResourceGroup, string virNetworkName, string subnetName) =>
            Fail(new StatusDto(), HttpStatusCode.NotImplemented, NotServed);

        public AzureRegionsDto GetAzureRegions() => Fail(new AzureRegionsDto(), HttpStatusCode.NotImplemented, NotServed);

        public Office365AzureSpendingListDto GetAzureSpendings(int serverRoleId) => Fail(new Office365AzureSpendingListDto(), HttpStatusCode.NotImplemented, NotServed);
    }
}
