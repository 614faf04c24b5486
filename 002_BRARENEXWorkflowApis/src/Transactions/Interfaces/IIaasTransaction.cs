/*
 * Declares IaaS metadata lookups and bucket configuration storage, mostly in two parallel forms.
 * One form uses Models.Iaas DTOs and StatusDto. The other uses view models and result types, with
 * the API user id passed separately.
 */
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IIaasTransaction
    {
        /// <summary>
        /// A call with just two strings binds to this overload, since the configs argument is
        /// optional; the view-model overload below needs four arguments.
        /// </summary>
        IaasConfigMetaDataDto GetIaasMetaData(string iaasName, string roleName,  IaasConfigsDto inputConfigsDto = null);
        IaasConfigMetaDataDto GetIaasOSTempMetaData(string iaasName, string roleName, string jsonServerConfigurations, IaasOSTempConfigsDto inputConfigsDto = null);
        IaasBucketConfigDto SaveIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);
        IaasBucketConfigsDto GetAllIaasBucketConfigs(IaasBucketConfigSearchDto iaasBucketConfig);
        IaasBucketConfigDto GetIaasBucketConfigDetails(int reportId);
        StatusDto DeleteIaasBucketConfig(int reportId, int apiUserId);
        StatusDto AddUpdateIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);

        IaasResult GetIaasMetaData(string initApi, string apiMethod, string iaasName, IaasConfigsVM inputConfigs);
        IaasResult GetIaasOSTempMetaData(string initApi, string apiMethod, string iaasName, IaasOSTempConfigsVM inputConfigs);
        void ProcessMetaData(IaasConfigsVM iaasConfigs, IaasConfigsVM inputConfigs, string iaasName, int apiUserId);
        ResultMessage SaveIaasBucketConfig(IaasBucketConfigVM iaasBucketConfig, int apiUserId);
        /// <summary>
        /// The total number of matches comes back through the out parameter, apart from the
        /// returned result.
        /// </summary>
        IaasBucketConfigsListResult GetAllIaasBucketConfigs(Dictionary<string, object> searchParams, out int totalCount);
        IaasBucketConfigResult GetIaasBucketConfigById(int bucketId);
        ResultMessage DeleteBucketConfig(int bucketId, int apiUserId);
        ResultMessage UpdateBucketConfig(IaasBucketConfigVM iaasBucketConfig, int apiUserId);

    }
}
