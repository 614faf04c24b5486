using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// IaaS metadata lookup plus bucket config methods that mirror IIaasBucketConfigTransaction.
    /// </summary>
    public interface IIaasTransaction
    {
        /// <summary>
        /// When inputConfigsDto is null, no input configuration is supplied to the lookup.
        /// </summary>
        IaasConfigMetaDataDto GetIaasMetaData(string iaasName, string roleName,  IaasConfigsDto inputConfigsDto = null);
        IaasConfigMetaDataDto GetIaasOSTempMetaData(string iaasName, string roleName, string jsonServerConfigurations, IaasOSTempConfigsDto inputConfigsDto = null);
        IaasBucketConfigDto SaveIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);
        IaasBucketConfigsDto GetAllIaasBucketConfigs(IaasBucketConfigSearchDto iaasBucketConfig);
        /// <summary>
        /// reportId takes the place of bucketId used by IIaasBucketConfigTransaction.
        /// </summary>
        IaasBucketConfigDto GetIaasBucketConfigDetails(int reportId);
        StatusDto DeleteIaasBucketConfig(int reportId, int apiUserId);
        StatusDto AddUpdateIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);

    }
}
