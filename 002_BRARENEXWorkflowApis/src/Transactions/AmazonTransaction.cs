/*
 * Reads the regions an Amazon account can run instances in by calling the cloud agent with the
 * account's access key, secret and region. A fault from the agent becomes a bad-request answer
 * with the fault's message, and a null region list becomes an empty one. The Endpoints and
 * UserPermissions properties must be set before use, since every call goes through them.
 */
using System.Collections.Generic;
using System.Net;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Models.Amazon;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>Amazon: an account signs in through the cloud agent and is told the regions it runs instances in.</summary>
    public class AmazonTransaction : TransactionBase, IAmazonTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public IUserPermissionsTransaction UserPermissions { get; set; }

        public AmazonTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public AmazonDetailsDto GetAmazonSettings(AmazonDto input)
        {
            using (var cloud = Endpoints.GetCloudVirtualizationEndpoint())
            {
                try
                {
                    // The access key and secret go into the ClientId and ClientSecret fields of
                    // MicrosoftAzurePDto, the request type the agent takes.
                    var details = cloud.GetAzureSettings(new MicrosoftAzurePDto { ClientId = input.AccessKeyId, ClientSecret = input.SecretAccessKey, Region = input.Region });
                    return OrganizationDirectory.Ok(new AmazonDetailsDto { Results = new AmazonSettingsDto { Regions = details.Regions ?? new List<string>() } });
                }
                catch (FaultException e)
                {
                    return OrganizationDirectory.Fail(new AmazonDetailsDto(), HttpStatusCode.BadRequest, e.Message);
                }
            }
        }

        public AmazonDetailsDto GetAmazonSettings(int apiUserId, AmazonDto input) => GetAmazonSettings(input);

        /// <summary>
        /// Delegates the check unchanged to UserPermissions.
        /// </summary>
        public UserPermissionResultDto CheckUserPermissions(int? userId, string permissionName) => UserPermissions.CheckUserPermissions(userId, permissionName);
    }
}
