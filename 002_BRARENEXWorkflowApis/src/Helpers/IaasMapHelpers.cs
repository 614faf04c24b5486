/*
 * Maps IaaS bucket configurations to response DTOs one by one, and passes billing rows through as
 * a fresh list.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Helpers
{
    public static class IaasBucketConfigVMHelpers
    {
        public static List<IaasBucketConfigDto> MapToListIaasBucketConfigVM(List<IaasBucketConfigVM> configs)
        {
            return configs.Select(MapToIaasBucketConfigDto).ToList();
        }

        /// <summary>The configuration without its secret.</summary>
        public static IaasBucketConfigDto MapToIaasBucketConfigDto(IaasBucketConfigVM config)
        {
            // Only the listed fields are copied, so nothing else on the view model reaches the
            // response, and Success is always set.
            return new IaasBucketConfigDto { BacketId = config.BacketId, OwnerId = config.OwnerId, BucketName = config.BucketName, AccessKeyId = config.AccessKeyId, Region = config.Region, Success = true };
        }
    }

    public static class IaasBucketBillingVMHelpers
    {
        public static List<IaasBucketBillingListDto> MapToListIaasBucketBillingVM(List<IaasBucketBillingListDto> billings)
        {
            // ToList gives a new list that holds the same item objects, and a null input throws.
            return billings.ToList();
        }
    }
}
