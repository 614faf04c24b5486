using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Bucket billing records and VM usage data derived from them.
    /// </summary>
    public interface IIaasBucketBillingTransaction
    {

        IaasBucketBillingsDto GetIaasBucketBilling(IaasBucketBillingSearchDto iaasBucketConfig);
        /// <summary>
        /// Takes the parsed bucket file along with the update so that unmatched usage rows can be
        /// updated.
        /// </summary>
        StatusDto UpdateUnidentifiedIaasBucketUdrs(UpdateIaasBucketBillingDto updateIaasBucket, IaasBucketFileDto iaaSBucketFileDto);
        /// <summary>
        /// Usage data is stored together with the billing update it belongs to.
        /// </summary>
        StatusDto AddVmUsageData(VmUsageDataDto vmUsageData,UpdateIaasBucketBillingDto updateIaasBucket);
        VmsUsageDataDtoDto GetVmUsageData(VmUsageDataDtoSearchDto vmUsageSerachDto);
        /// <summary>
        /// The usage of the buckets the caller configured, by bucket and user, fresh from the
        /// reports in the buckets.
        /// </summary>
        UserIaasBucketBillingListResultVM GetUsersIaasBucketBilling(Dictionary<string, object> searchParams, int apiUserId, out int totalCount);
        




    }
}
