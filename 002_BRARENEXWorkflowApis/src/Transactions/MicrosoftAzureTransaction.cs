/*
 * Answers questions about Microsoft Azure through the cloud virtualization endpoint that Endpoints
 * hands out. Each cloud-backed method builds a request DTO and passes a lambda to OnCloud. OnCloud
 * opens the endpoint, runs the lambda and disposes the endpoint. It stamps the result as OK, or
 * turns a FaultException into a BadRequest status on an empty DTO of the same type. The
 * OS-template overload takes credentials, subscription and region from a stored server role's
 * settings, not from the request. The CSP and spending members throw NotSupportedException instead
 * of calling the agent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Microsoft Azure: an account's subscriptions and regions, what the account made from an image and the
    /// cloud's regions, asked of the cloud agent.
    /// </summary>
    public class MicrosoftAzureTransaction : TransactionBase, IMicrosoftAzureTransaction
    {
        /// <summary>
        /// Settable rather than passed to the constructor, so it has to be assigned before any call
        /// reaches OnCloud.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public MicrosoftAzureTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Runs the question on the cloud agent; a refusal of the cloud is a bad request with its message.</summary>
        private T OnCloud<T>(T failed, Func<ICloudVirtualizationEndpoint, T> operation) where T : StatusDto
        {
            // The using block disposes the endpoint whether the lambda returns or throws.
            using (var cloud = Endpoints.GetCloudVirtualizationEndpoint())
            {
                try
                {
                    // The lambda's DTO is passed through OrganizationDirectory.Ok, so every
                    // successful call returns its own object stamped as a success.
                    return OrganizationDirectory.Ok(operation(cloud));
                }
                catch (FaultException e)
                {
                    // Only FaultException is turned into a status; any other exception from the
                    // agent propagates to the caller. The caller supplies the empty instance, so
                    // the failure keeps the method's return type.
                    return OrganizationDirectory.Fail(failed, HttpStatusCode.BadRequest, e.Message);
                }
            }
        }

        public MicrosoftAzureDetailsDto GetMicrosoftAzureSettings(MicrosoftAzureDto input) =>
            OnCloud(new MicrosoftAzureDetailsDto(), cloud =>
            {
                // The panel's user name and password are sent as the agent's client id and client
                // secret.
                var details = cloud.GetAzureSettings(new MicrosoftAzurePDto { ClientId = input.UserName, ClientSecret = input.Password, SubscriptionId = input.SubscriptionId });
                return new MicrosoftAzureDetailsDto { Subscriptions = details.Subscriptions, Regions = details.Regions };
            });

        /// <summary>
        /// Passes role id 0, so the lookup below finds a role only if a row has Id 0; otherwise
        /// Read is given null settings.
        /// </summary>
        public AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(AzureOsTemplateDto input) => GetAzureOsTemplateSettings(0, input);

        /// <summary>The machines that the account of the server role made from the image.</summary>
        public AzureOsTemplateDetailsDto GetAzureOsTemplateSettings(int serverRoleId, AzureOsTemplateDto input)
        {
            // Runs outside OnCloud, so a database error here, or one from Read, is not turned into
            // a BadRequest.
            var role = new UnitOfWork().Repository<ServerRoleSetting>().FirstOrDefault(x => x.Id == serverRoleId);
            var account = AzureServerRole.Read(role?.Settings);
            return OnCloud(new AzureOsTemplateDetailsDto(), cloud =>
            {
                // The request supplies only the template name; every credential and location value
                // comes from the role's stored account.
                var details = cloud.GetOsTemplateSettings(new AzureOsTemplatePDto { ClientId = account.UserName, ClientSecret = account.Password, SubscriptionId = account.SubscriptionId, Region = account.Region, OsTemplateName = input.OsTemplateName });
                return new AzureOsTemplateDetailsDto { OsTemplateName = input.OsTemplateName, VirtualMachineGuids = details.VirtualMachineGuids, InstanceSizes = details.InstanceSizes };
            });
        }

        /// <summary>
        /// A null Regions list from the agent becomes an empty list, so callers can enumerate the
        /// result without a null check.
        /// </summary>
        public AzureRegionsDto GetAzureRegions() =>
            OnCloud(new AzureRegionsDto(), cloud => new AzureRegionsDto { Regions = cloud.ListAzureRegions("Microsoft.Compute").Regions ?? new List<string>() });

        // The cloud agent's contract has no partner (CSP) or billing operation.
        public StatusDto PerformCSPActions(string userName, string password, string tenantId, string sbuscriptionId, string location, string networkResourceGroup, string virNetworkName, string subnetName) =>
            throw new NotSupportedException("PerformCSPActions has no operation in the cloud agent's contract");

        /// <summary>
        /// Always throws, like PerformCSPActions above.
        /// </summary>
        public Office365AzureSpendingListDto GetAzureSpendings(int serverRoleId) => throw new NotSupportedException("GetAzureSpendings has no operation in the cloud agent's contract");

        /// <summary>
        /// Forwards to GetAzureSpendings, so it throws the same NotSupportedException.
        /// </summary>
        public Office365AzureSpendingListDto GetAzureRoleServicePrice(int serverRoleId) => GetAzureSpendings(serverRoleId);

        /// <summary>The invitation that a customer follows to take the partner as its reseller, on the partner's Office 365 service.</summary>
        public O365ResellerRelationshipUrlDto GetMicrosoftO365ResellerRelationshipUrl(string instanceUrl) => string.IsNullOrEmpty(instanceUrl)
            ? OrganizationDirectory.Fail(new O365ResellerRelationshipUrlDto(), HttpStatusCode.NotFound, "no Office 365 server")
            : OrganizationDirectory.Ok(new O365ResellerRelationshipUrlDto { Url = instanceUrl + "?invType=ResellerRelationship" });
    }
}
