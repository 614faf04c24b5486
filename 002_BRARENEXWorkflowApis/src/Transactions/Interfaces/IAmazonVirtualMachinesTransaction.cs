using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SnapShot;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Most operations take the access key id, secret access key and region explicitly rather than
    /// from stored settings. The add operation instead takes a server role, and the read operations
    /// take only database ids. StartAmazonVirtualMachine, ShutDownAmazonVirtualMachine and
    /// RestartAmazonVirtualMachine take both the local virtual machine id and the remote instance
    /// id, plus the current status as a string. The snapshot operations work on
    /// CloudSnapShotDetailDto objects or on a snapshot id.
    /// </summary>
    public interface IAmazonVirtualMachinesTransaction
    {
        /// <summary>
        /// This method will be used for creating new Amazon EC2 instance in the given region
        ///      -OK 1.2.12
        /// <param name="vmDetails">Input details for creating VM</param>
        /// <returns>Details of the created VM</returns>
        /// </summary>
        CloudVmAddUpdateResultDto AddAmazonVirtualMachine(CloudAddVmDto vmDetails, Models.ServerRoles.ServerRoleDto serverRoleSettings);

        /// <summary>
        ///  This method will be used for creating new MS Image on Amazon EC2 instance in the given region
        ///     - OK 1.2.12
        /// </summary>
        /// <param name="vmDetails">Input details for creating VM</param>
        /// <returns>Details of the created VM</returns>
        CloudVmAddUpdateResultDto UpdateAmazonVirtualMachine(string accessKeyId, string secretAccessKey, string region, CloudAddVmDto input);

        /// <summary>
        /// This method will be used for transfering the Amazon EC2 instance
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        CloudVirtualMachineDto TransferAmazonVirtualMachine(TransferCloudVmDto input);

        /// <summary>
        ///  This method will be used for fetching VirtualMachine details from database
        /// </summary> 
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        CloudVirtualMachineDto GetAmazonVmDetails(int virtualMachineId);

        /// <summary>
        ///  This method will be used for Deleting new Amazon EC2 instance in the given region
        /// </summary>
        /// <param name="vmDetails">Input details for creating VM</param>
        /// <returns>Details of the created VM</returns>
        StatusDto DeleteAmazonVirtualMachine(string accessKeyId, string secretAccessKey, string region, CloudVirtualMachineDto vmDetails);

        /// <summary>
        ///  This method will be used for fetching all Amazon VirtualMachines
        ///     -OK 1.2.12
        /// </summary>
        /// <param name="searchDetails">Search Details</param>
        /// <returns>CloudVirtualMachinesDto</returns>
        CloudVirtualMachinesDto GetAllAmazonVirtualMachines(CloudVirtualMachineSearchDto searchDetails);

        /// <summary>
        ///  This method will be used for Getting CloudSnapShot Details
        /// </summary> 
        /// <param name="snapshotId"></param>
        /// <returns>CloudSnapShotDetailDto</returns> 
        CloudSnapShotDetailDto GetAmazonSnapShotDetail(int snapshotId);

        /// <summary>
        ///  This method will be used for Applying Amazon SnapShot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="region"></param>
        /// <param name="instanceId"></param>
        /// <returns>Status</returns> 
        StatusDto ApplyAmazonSnapShot(CloudSnapShotDetailDto snapshot, string accessKeyId, string secretAccessKey, string region, string instanceId);

        /// <summary>
        ///  This method will be used for Taking Amazon SnapShot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="region"></param>
        /// <param name="instanceId"></param>
        /// <returns>CloudSnapShotDetailDto</returns>
        CloudSnapShotDetailDto TakeAmazonSnapShot(CloudSnapShotDetailDto snapshot, string accessKeyId, string secretAccessKey, string region, string instanceId);

        /// <summary>
        ///  This method will be used for Deleting Amazon SnapShot
        /// </summary> 
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="region"></param>
        /// <param name="snapShotId"></param>
        /// <param name="apiUserId"></param>
        /// <returns>StatusDto</returns>
        StatusDto DeleteAmazonSnapShot(string accessKeyId, string secretAccessKey, string region, int snapShotId, int apiUserId);

        /// <summary>
        ///  This method will be used for Listing Amazon SnapShots
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns>CloudSnapShotsDto</returns>
        CloudSnapShotsDto ListAmazonSnapShots(int virtualMachineId);

        /// <summary>
        ///  This method will be used for Starting VirtualMachines
        /// </summary>  
        /// <param name="virtualMachineId"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="regionName"></param>
        /// <param name="instanceId"></param>
        /// <param name="vmStatus"></param>
        /// <returns></returns>
        StatusDto StartAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus);

        /// <summary>
        ///  This method will be used Shutting Down VirtualMachines
        /// </summary>  
        /// <param name="virtualMachineId"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="regionName"></param>
        /// <param name="instanceId"></param>
        /// <param name="vmStatus"></param>
        /// <returns></returns>
        StatusDto ShutDownAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus);

        /// <summary>
        ///  This method will be used for Restarting Amazon Virtual Machine
        /// </summary>  
        /// <param name="virtualMachineId"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="regionName"></param>
        /// <param name="instanceId"></param>
        /// <param name="vmStatus"></param>
        /// <returns></returns>
        StatusDto RestartAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus);

        /// <summary>
        ///  This method will be used for Getting Amazon Virtual Machine Current State
        /// </summary> 
        /// <param name="virtualMachineId"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="region"></param>
        /// <param name="instanceId"></param>
        /// <returns>CloudVirtualMachineStatusDto</returns>
        CloudVirtualMachineStatusDto GetAmazonVmCurrentState(int virtualMachineId, string accessKeyId, string secretAccessKey, string region, string instanceId);

        /// <summary>
        ///  This method will be used for fetching Amazon VM Password
        /// </summary>
        /// <param name="vmId"></param>
        /// <param name="accessKeyId"></param>
        /// <param name="secretAccessKey"></param>
        /// <param name="region"></param>
        /// <param name="passwordDto"></param>
        /// <returns></returns>
        FetchCloudMachinePasswordDto FetchMachinePassword(int vmId, string vmGuid, string accessKeyId, string secretAccessKey, string region, FetchCloudMachinePasswordDto passwordDto);
    }
}
