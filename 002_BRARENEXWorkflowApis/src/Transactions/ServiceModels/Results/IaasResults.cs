using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results
{
    /// <summary>IaasConfigs is null when the cloud did not answer; Message says why.</summary>
    public class IaasResult
    {
        public IaasConfigsDto IaasConfigs { get; set; }
        public string Message { get; set; }
    }

    public class IaasBucketConfigsListResult
    {
        public List<IaasBucketConfigVM> IaasBucketConfigs { get; set; }
    }

    /// <summary>IaasBucketConfig is null when there is no such configuration.</summary>
    public class IaasBucketConfigResult
    {
        public IaasBucketConfigDto IaasBucketConfig { get; set; }
    }

    public class UserIaasBucketBillingListResultVM
    {
        public List<IaasBucketBillingListDto> UserIaasBucketBillings { get; set; }
    }
}
