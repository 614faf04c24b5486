/*
 * Answers metadata questions about a cloud by calling the cloud agent with the caller's account,
 * and adapts the bucket configuration operations of BucketConfigs to the API's view models and
 * results. Each metadata call is first checked against its own initApi and must be a POST. OnCloud
 * then opens the endpoint and runs the query, turning an agent fault into an IaasResult that holds
 * only a message. Meta turns any result without configs into an InternalServerError failure. The
 * bucket methods map view models to DTOs and StatusDto to ResultMessage, and a save always gets
 * the calling user as owner. Endpoints and BucketConfigs must be set before use.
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
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using ApiConstants = BRARENEX.Workflow.Apis.Constants.CommonConstants;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// A cloud's metadata, asked of the cloud agent with the account sent: its regions, and the OS
    /// templates kept for it with the instance sizes the account runs each in. The bucket
    /// configurations are IIaasBucketConfigTransaction's.
    /// </summary>
    public class IaasTransaction : TransactionBase, IIaasTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public IIaasBucketConfigTransaction BucketConfigs { get; set; }

        public IaasTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Builds any account DTO derived from MicrosoftAzurePDto: the access key id goes into
        /// ClientId and the secret into ClientSecret. It serves both plain account settings and OS
        /// template queries.
        /// </summary>
        private static T Account<T>(string accessKeyId, string secretAccessKey, string region) where T : MicrosoftAzurePDto, new() =>
            new T { ClientId = accessKeyId, ClientSecret = secretAccessKey, Region = region };

        /// <summary>The call on the cloud agent; a refusal of the cloud is the result's Message.</summary>
        private IaasResult OnCloud(string initApi, string apiMethod, Func<ICloudVirtualizationEndpoint, IaasConfigsDto> call)
        {
            // Any method other than POST gets a message back, and the endpoint is never opened.
            if (apiMethod != Constants.HttpMethods.Post)
                return new IaasResult { Message = apiMethod + " is not a method of " + initApi };
            using (var cloud = Endpoints.GetCloudVirtualizationEndpoint())
            {
                try
                {
                    // The query runs inside the using block, so it must finish before the endpoint
                    // is disposed. Exceptions other than FaultException reach the caller.
                    return new IaasResult { IaasConfigs = call(cloud) };
                }
                catch (FaultException e)
                {
                    // IaasConfigs stays null, and Meta reads that as failure.
                    return new IaasResult { Message = e.Message };
                }
            }
        }

        /// <summary>The sizes the account runs the OS template in.</summary>
        private static IaasOsTemplateConfigDto Template(ICloudVirtualizationEndpoint cloud, string accessKeyId, string secretAccessKey, string region, string osTemplateName)
        {
            var template = Account<AzureOsTemplatePDto>(accessKeyId, secretAccessKey, region);
            template.OsTemplateName = osTemplateName;
            // A null InstanceSizes becomes an empty list, so callers can always enumerate it.
            return new IaasOsTemplateConfigDto { OsTemplateName = osTemplateName, InstanceSizes = cloud.GetOsTemplateSettings(template).InstanceSizes ?? new List<string>() };
        }

        /// <summary>The account signs in; the cloud's regions and the account's, and each OS template of the cloud with its sizes.</summary>
        public IaasResult GetIaasMetaData(string initApi, string apiMethod, string iaasName, IaasConfigsVM inputConfigs)
        {
            // A call that arrives under another initApi is answered with a message and never
            // reaches the agent.
            if (initApi != ApiConstants.IaasMetaDataInitApi)
                return new IaasResult { Message = initApi + " does not answer a cloud's metadata" };
            // The template names come from CloudOsTemplate rows of this cloud type that are not
            // deleted. They are read before the endpoint opens.
            var templates = new UnitOfWork().Repository<CloudOsTemplate>().Where(x => x.CloudType == iaasName && !x.IsDeleted).Select(x => x.OsTemplateName).ToList();
            return OnCloud(initApi, apiMethod, cloud =>
            {
                // This settings call with the account acts as the sign-in: a fault here ends the
                // whole answer through OnCloud.
                var account = cloud.GetAzureSettings(Account<MicrosoftAzurePDto>(inputConfigs.AccessKeyId, inputConfigs.SecretAccessKey, inputConfigs.Region));
                // Regions is the union of the cloud's list and the account's, with nulls treated
                // as empty and duplicates removed, so {a,b} and {b,c} give {a,b,c}. Each distinct
                // template costs one agent call, and a fault on any of them fails the whole
                // answer.
                return new IaasConfigsDto
                {
                    AccessKeyId = inputConfigs.AccessKeyId,
                    Region = inputConfigs.Region,
                    Regions = (cloud.ListAzureRegions(iaasName).Regions ?? new List<string>()).Union(account.Regions ?? new List<string>()).ToList(),
                    OsTemplates = templates.Distinct().Select(x => Template(cloud, inputConfigs.AccessKeyId, inputConfigs.SecretAccessKey, inputConfigs.Region, x)).ToList()
                };
            });
        }

        /// <summary>The sizes the account runs the one OS template in.</summary>
        public IaasResult GetIaasOSTempMetaData(string initApi, string apiMethod, string iaasName, IaasOSTempConfigsVM inputConfigs)
        {
            // An initApi that is not the OS template route gets a message back and never reaches
            // the agent.
            if (initApi != ApiConstants.IaasOSTempMetaDataInitApi)
                return new IaasResult { Message = initApi + " does not answer an OS template's metadata" };
            // A given region becomes the only entry in Regions; with no region, Regions is empty.
            return OnCloud(initApi, apiMethod, cloud => new IaasConfigsDto
            {
                AccessKeyId = inputConfigs.AccessKeyId,
                Region = inputConfigs.Region,
                Regions = string.IsNullOrEmpty(inputConfigs.Region) ? new List<string>() : new List<string> { inputConfigs.Region },
                OsTemplates = new List<IaasOsTemplateConfigDto> { Template(cloud, inputConfigs.AccessKeyId, inputConfigs.SecretAccessKey, inputConfigs.Region, inputConfigs.OsTemplateName) }
            });
        }

        /// <summary>
        /// Keeps the region chosen when the cloud has it (else none), and never gives the account's
        /// secret back.
        /// </summary>
        public void ProcessMetaData(IaasConfigsVM iaasConfigs, IaasConfigsVM inputConfigs, string iaasName, int apiUserId)
        {
            // The secret is cleared first, so it is never returned whatever happens next.
            iaasConfigs.SecretAccessKey = null;
            // The input's region takes priority over the stored one whenever it is not null.
            var chosen = inputConfigs?.Region ?? iaasConfigs.Region;
            // A region missing from Regions, or no region at all, becomes null. For example, "x"
            // against Regions {a,b} gives null. Regions must not be null here.
            iaasConfigs.Region = iaasConfigs.Regions.Contains(chosen ?? "") ? chosen : null;
        }

        /// <summary>
        /// Success maps to Successful. A failure whose Code is "404" maps to NotExist, and any
        /// other failure maps to Error.
        /// </summary>
        private static ResultMessage Result(StatusDto status, int refrenceId) => new ResultMessage
        {
            Type = status.Success ? ResultType.Successful : status.Code == ((int)HttpStatusCode.NotFound).ToString() ? ResultType.NotExist : ResultType.Error,
            Message = status.Message,
            RefrenceId = refrenceId
        };

        /// <summary>
        /// The secret is copied across here so that Keep can check it.
        /// </summary>
        private static IaasBucketConfigDto ToDto(IaasBucketConfigVM input) => new IaasBucketConfigDto
        {
            BacketId = input.BacketId, OwnerId = input.OwnerId, BucketName = input.BucketName, AccessKeyId = input.AccessKeyId, SecretAccessKey = input.SecretAccessKey, Region = input.Region
        };

        public ResultMessage SaveIaasBucketConfig(IaasBucketConfigVM iaasBucketConfig, int apiUserId)
        {
            var dto = ToDto(iaasBucketConfig);
            // Setting the id to 0 and the owner to apiUserId means a save always creates a new
            // configuration owned by the caller, whatever the view model says.
            dto.BacketId = 0;
            dto.OwnerId = apiUserId;
            var saved = BucketConfigs.SaveIaasBucketConfig(dto);
            // The saved DTO is also the status. On failure it is a fresh DTO, so the reference id
            // is 0.
            return Result(saved, saved.BacketId);
        }

        public IaasBucketConfigsListResult GetAllIaasBucketConfigs(Dictionary<string, object> searchParams, out int totalCount)
        {
            // A BucketName that is missing or is not a string becomes null, which means no name
            // filter.
            var search = new IaasBucketConfigSearchDto { BacketId = searchParams.GetInt("BacketId"), BucketName = searchParams.TryGetValue("BucketName", out var name) ? name as string : null, Page = searchParams.GetInt("Page"), PageSize = searchParams.GetInt("PageSize") };
            var result = BucketConfigs.GetAllIaasBucketConfigs(search);
            // The total is the count before paging, handed back through the out parameter.
            totalCount = result.TotalRecords;
            return new IaasBucketConfigsListResult { IaasBucketConfigs = result.IaasBucketConfigs.Select(x => new IaasBucketConfigVM(x)).ToList() };
        }

        /// <summary>
        /// IaasBucketConfig is null when no configuration has that id.
        /// </summary>
        public IaasBucketConfigResult GetIaasBucketConfigById(int bucketId) => new IaasBucketConfigResult { IaasBucketConfig = BucketConfigs.GetIaasBucketConfigDetails(bucketId) };

        public ResultMessage DeleteBucketConfig(int bucketId, int apiUserId) => Result(BucketConfigs.DeleteIaasBucketConfig(bucketId, apiUserId), bucketId);

        /// <summary>Changes the configuration of the id; the owner stays.</summary>
        public ResultMessage UpdateBucketConfig(IaasBucketConfigVM iaasBucketConfig, int apiUserId)
        {
            // An id of 0 would make AddUpdateIaasBucketConfig add a new row, so it is refused here
            // as NotExist before any call is made.
            if (iaasBucketConfig.BacketId == 0)
                return new ResultMessage { Type = ResultType.NotExist, Message = "notFound" };
            // For an existing row the view model's OwnerId is never applied, so the owner stays.
            return Result(BucketConfigs.AddUpdateIaasBucketConfig(ToDto(iaasBucketConfig)), iaasBucketConfig.BacketId);
        }

        public IaasConfigMetaDataDto GetIaasMetaData(string iaasName, string roleName, IaasConfigsDto inputConfigsDto = null)
        {
            // The call goes through the routed form with the route constants, so it passes the
            // same checks as an API call. A null input becomes an empty DTO.
            var result = GetIaasMetaData(ApiConstants.IaasMetaDataInitApi, ApiConstants.IaasMetaDataApiMethod, iaasName, new IaasConfigsVM(inputConfigsDto ?? new IaasConfigsDto()));
            return Meta(result);
        }

        public IaasConfigMetaDataDto GetIaasOSTempMetaData(string iaasName, string roleName, string jsonServerConfigurations, IaasOSTempConfigsDto inputConfigsDto = null)
        {
            // The method constant here is the same one the cloud metadata call uses.
            var result = GetIaasOSTempMetaData(ApiConstants.IaasOSTempMetaDataInitApi, ApiConstants.IaasMetaDataApiMethod, iaasName, new IaasOSTempConfigsVM(inputConfigsDto ?? new IaasOSTempConfigsDto()));
            return Meta(result);
        }

        /// <summary>
        /// A null IaasConfigs, whether from a route, method or agent refusal, becomes an
        /// InternalServerError failure carrying that message.
        /// </summary>
        private static IaasConfigMetaDataDto Meta(IaasResult result) => result.IaasConfigs == null
            ? OrganizationDirectory.Fail(new IaasConfigMetaDataDto(), HttpStatusCode.InternalServerError, result.Message)
            : OrganizationDirectory.Ok(new IaasConfigMetaDataDto { IaasConfigs = result.IaasConfigs });

        /// <summary>
        /// These forms pass their input to BucketConfigs unchanged, without the owner setting or
        /// the id check that the view-model forms add.
        /// </summary>
        public IaasBucketConfigDto SaveIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig) => BucketConfigs.SaveIaasBucketConfig(iaasBucketConfig);

        public IaasBucketConfigsDto GetAllIaasBucketConfigs(IaasBucketConfigSearchDto iaasBucketConfig) => BucketConfigs.GetAllIaasBucketConfigs(iaasBucketConfig);

        public IaasBucketConfigDto GetIaasBucketConfigDetails(int reportId) => BucketConfigs.GetIaasBucketConfigDetails(reportId);

        public StatusDto DeleteIaasBucketConfig(int reportId, int apiUserId) => BucketConfigs.DeleteIaasBucketConfig(reportId, apiUserId);

        public StatusDto AddUpdateIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig) => BucketConfigs.AddUpdateIaasBucketConfig(iaasBucketConfig);
    }
}
