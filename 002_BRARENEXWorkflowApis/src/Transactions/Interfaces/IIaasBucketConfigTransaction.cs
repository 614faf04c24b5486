using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Iaas Bucket Config Transaction
    /// </summary>
    public interface IIaasBucketConfigTransaction
    {
        /// <summary>
        /// Save Iaas Bucket Config
        /// </summary>
        IaasBucketConfigDto SaveIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);
        /// <summary>
        /// Get All Iaas Bucket Configs
        /// </summary>
        IaasBucketConfigsDto GetAllIaasBucketConfigs(IaasBucketConfigSearchDto iaasBucketConfig);
        /// <summary>
        /// Get Iaas Bucket Config Details
        /// </summary>
        IaasBucketConfigDto GetIaasBucketConfigDetails(int bucketId);
        /// <summary>
        /// Delete Iaas Bucket Config
        /// </summary>
        StatusDto DeleteIaasBucketConfig(int bucketId, int apiUserId);
        /// <summary>
        /// Add Update Iaas Bucket Config
        /// </summary>
        StatusDto AddUpdateIaasBucketConfig(IaasBucketConfigDto iaasBucketConfig);
        /// <summary>
        /// Unzip Bucket File
        /// </summary>
        StatusDto UnzipBucketFile(IaasBucketFileConfigDto iaasBucket);
        /// <summary>
        /// Check File Exists
        /// </summary>
        bool CheckFileExists(string filePath);
        /// <summary>
        /// Get All Iaas Bucket Files
        /// </summary>
        IaasBucketFilesDto GetAllIaasBucketFiles(IaasBucketFileSearchDto iaasBucketFile2SearchDto);
        /// <summary>
        /// Get Iaas Bucket File Details
        /// </summary>
        IaasBucketFileDto GetIaasBucketFileDetails(string fileName, int iaasbacketconfigId = 0);
        /// <summary>
        /// Add Update Iaas Bucket File
        /// </summary>
        IaasBucketFileDto AddUpdateIaasBucketFile(IaasBucketFileDto iaaSBucketFile2Dto);
        /// <summary>
        /// Update Iaas Billing Data
        /// </summary>
        StatusDto UpdateIaasBillingData(IaasBucketFileMergeDto mergeDto);

    }
}
