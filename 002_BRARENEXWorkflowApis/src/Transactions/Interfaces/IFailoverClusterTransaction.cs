/*
 * Declares adding, listing, reading and deleting failover clusters, moving a VM to another node by
 * hand, and checking a cluster connection.
 */
using BRARENEX.Workflow.Apis.Models.FailoverCluster;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IFailoverClusterTransaction
    {
        /// <summary>
        /// There are two add and two delete members: AddFailoverClsuter takes an owner id and
        /// DeleteFailoverClsuter a deletedBy id, while AddFailoverCluster and DeleteFailoverCluster
        /// take neither.
        /// </summary>
        FailoverCluterDto AddFailoverClsuter(FailoverCluterDto failoverCluter, int ownerId);
        FailoverCluterListDto ListFailoverClusters(FailoverCluterSearchDto failoverCluter);
        FailoverCluterDto GetFailoverCluster(int failoverCluterId);
        StatusDto DeleteFailoverClsuter(int failoverCluterId, int deletedBy);

        StatusDto ChangeVmNodeManually(ChangeVmServerDto vmSearch);

        FailoverCluterListDto GetAllFailoverCluster(FailoverCluterSearchDto searchDto);
        FailoverCluterDto GetFailoverServerDeatils(int failoverClusterId);
        FailoverCluterDto AddFailoverCluster(FailoverCluterDto input);
        StatusDto DeleteFailoverCluster(int failoverClusterId);
        StatusDto CheckFailoverConnection(Models.VirtualizationServer.FailoverClusterCredsDto input);
    }
}
