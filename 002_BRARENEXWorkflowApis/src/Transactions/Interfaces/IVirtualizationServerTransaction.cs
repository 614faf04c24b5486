/*
 * Declares two contracts for virtual machines. IVirtualizationServicesTransaction covers
 * background work: creating VMs for a provisioning server, fetching IaaS bucket files from Amazon,
 * syncing VM resources and failover nodes, and reporting through a settable log callback.
 * IVirtualizationServerTransaction covers work on a host and its VMs: connection checks, adding,
 * importing, reinstalling, updating and deleting VMs, IP assignment, snapshots, power-state
 * changes and their scheduled forms, disk and bandwidth usage, resource metering, datastore
 * browsing and failover cluster membership. Several members take a ServerRoleDto or a DAL entity
 * alongside the VM so the host settings travel with the call.
 */
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.Firewall;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.IO.VirtualizationIO;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Provisioning;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Models.WebServer;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IVirtualizationServicesTransaction
    {
        StatusDto CreateVmOperation(int provisioningserverid);
        IaasBucketFileDetailFromAmazonDto GetIaaSBucketFileDetailFromAmazon(IaasBucketFileConfigDto iaasBucket);
        StatusDto FetchIaaSBucketFileFromAmazon(IaasBucketFileConfigDto iaasBucket);
        /// <summary>
        /// vmId is optional, so a caller that leaves it out passes 0. SyncFailoverNodes below has
        /// the same default.
        /// </summary>
        StatusDto SyncVmResources(int vmId = 0);
        StatusDto SyncFailoverNodes(int vmId = 0);

        /// <summary>
        /// A Func from a message string to bool, held as get/set state on the instance rather than
        /// passed with each call. One assignment therefore applies to every later call on that same
        /// instance.
        /// </summary>
        System.Func<string, bool> LogCallback { get; set; }

        // As ServicesController calls them
        BRARENEX.Workflow.Apis.Models.Servers.OperationLogDto VmResourcesOpLog(System.Collections.Generic.List<int> serverIds, int jobId, System.DateTime date, int? operationDetailId);
        /// <summary>
        /// Takes no input and returns a list, so the implementation itself determines which
        /// machines to create.
        /// </summary>
        System.Collections.Generic.List<BRARENEX.Workflow.Apis.Models.Servers.VirtualMachineCreationDto> CreateVirtualMachinesForService();
    }

    public interface IVirtualizationServerTransaction
    {
        StatusDto CheckConnection(VirtualizationServerDto serverDto);
        StatusDto CheckFailoverClusterConnection(string clusterIp, string adminUser, string password);
        VirtualSwitchListDto ListVirtualSwitches(VirtualizationServerDto serverDto);
        /// <summary>
        /// onPremises and internalNetworkEnabled are separate arguments beside serverRoleSettings.
        /// ImportVirtualMachine takes the same pair in the same order, and AssignVmIpAddresses
        /// takes internalNetworkEnabled as well.
        /// </summary>
        VmAddUpdateResultDto AddVirtualMachine(AddVmDto virtualMachineDetails, ServerRoleDto serverRoleSettings, bool onPremises, bool internalNetworkEnabled);
        VmAddUpdateResultDto ReinstallVirtualMachine(ReinstallVmDto virtualMachineDetails);
        VmAddUpdateResultDto ImportVirtualMachine(ImportVmDto vmDetails, ServerRoleDto serverRoleSettings, bool onPremises, bool internalNetworkEnabled);
        VmAddUpdateResultDto UpdateVirtualMachine(ServerRoleDto serverRoleSettings, UpdateVmDto virtualMachineDto);
        VirtualMachineDto GetVirtualMachineDetails(int virtualMachineId, bool thumbnail = false);
        StatusDto DeleteVirtualMachine(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails);
        VirtualMachinesDto GetAllVirtualMachines(VirtualMachineSearchDto searchDetails);
        VmIpAddressesDto ListAllVmIpAddress(int virtualMachineId);
        StatusDto DeleteVmAssignedIpAddress(int virtualMachineId, int ipAddressId);
        StatusDto AssignVmIpAddresses(AssignVmIpAddressesDto assignVmIpAddressesModel, bool internalNetworkEnabled);

        SnapShotDetailDto TakeSnapShot(SnapShotDetailDto snapshot);
        SnapShotDetailDto GetSnapShotDetail(int snapshotId);
        StatusDto ApplySnapShot(SnapShotDetailDto snapshot);
        StatusDto DeleteSnapShot(int virtualMachineId, int snapShotId, int apiUserId);
        SnapShotsDto ListSnapShots(int virtualMachineId);

        StatusDto StartVirtualMachine(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails);
        /// <summary>
        /// The Sechduled forms of start, shut-down and restart take no arguments, unlike their
        /// counterparts, which receive role settings and a VirtualMachineDto. The machines they act
        /// on are therefore found by the implementation.
        /// </summary>
        StatusDto StartSechduledVirtualMachine();
        StatusDto PauseVirtualMachine(int virtualMachineId);
        StatusDto ResumeVirtualMachine(int virtualMachineId);
        StatusDto ShutDownVirtualMachine(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails);
        StatusDto ShutDownSechduledVirtualMachine();
        StatusDto RestartVirtualMachine(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails);
        StatusDto RestartSechduledVirtualMachine();
        StatusDto ChangeVmPassword(ChangeVmPasswordDto inputDto);
        /// <summary>
        /// Takes the operation as a name string, plus the VirtualizationServerRole entity from
        /// BRARENEX.DAL.Entities rather than a DTO.
        /// </summary>
        StatusDto DoTransactionEx(string operationName, int virtualMachineId, VirtualizationServerRole virtualizationServerRoleSettings);
        StatusDto UpdateVLanId(UpdateVLanDto vLanDto);

        SystemVirtualMachinesDto ListSystemVirtualMachines(VirtualizationServerDto virtualizationServerDto);
        VirtualMachineDto GetSystemVirtualMachineDetails(string virtualMachineGuid, VirtualizationServerDto virtualizationServerDto);
        VirtualMachineDto TransferVirtualMachine(VirtualMachineDto virtualMachineDto);
        /// <summary>
        /// vhdPath is optional, so callers may inspect a disk by template id alone.
        /// </summary>
        VHDDetailsDto GetInspectDisk(int osTemplateId, string vhdPath = "");

        VirtualMachineStatusDto GetVmCurrentState(VirtualMachineDto virtualMachineDto);
        VpsBandwidthUsageReocordsListDto GetVirtualizationBandwidthUsage(int serverId, VirtualizationServerRole virtualizationServerRole);
        /// <summary>
        /// Returns a plain double and takes the server type, VM name, paths and IP as strings. The
        /// role settings argument may be left out, in which case it is null.
        /// </summary>
        double GetVmDiskUsage(string virtualizationServerType, string vmName, string vmRootPath, string vhdPath, string serverIp, VirtualizationServerRole virServerRoleSettings = null);
        DataStoreListDto ListDataStores(VirtualizationServerDto serverDto);
        /// <summary>
        /// serverId is optional and 0 when left out, while serverIp and serverRoleId must be given.
        /// </summary>
        FileFoldersDto GetRootDatastores(string serverIp, int serverRoleId, int serverId = 0);
        FileFoldersDto GetSubFoldersStructure(int serverRoleId, FileFolderSearchDto fileFolderDto);
        FetchMachinePasswordDto FetchMachinePassword(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails, FetchMachinePasswordDto passwordDto);
        VirtualMachineThumbnailDto GetVmThumbnailImage(VirtualMachineDto virtualMachineDto, int height, int width);
        bool CheckVirtualMachineExists(string vmName, int serverId);
        StatusDto ChangeVmServer(ChangeVmServerDto vmSearch, bool isFailover = false);
        StatusDto EnableVmResourceMetering(int virtualMachineId);
        VmResourceStatsDto CalculateVmResourceMetering(int virtualMachineId);
        VmResourceStatsListDto VmBandwidthUsageReport(VmResourceStatsSearchDto vmResStatSearchDto);
        StatusDto EnableResourceMeteringOnAllVms(ServerRoleDto serverRole);
        StatusDto DisableResourceMeteringOnAllVms(ServerRoleDto serverRole);
        StatusDto ResetVmResourceMetering(int virtualMachineId);
        VmIpAddressesDto ListSystemVmIpAddress(VirtualMachineDto virtualMachineDto, string virtualMachineId);
        /// <summary>
        /// vmPDto is passed by ref, so the method can replace the caller's reference as well as
        /// change its contents. networkSettings is false unless given.
        /// </summary>
        bool GetVmSeverSettings(int serverRoleId, ref VirtualMachinePDto vmPDto, bool networkSettings = false);
        StatusDto PowerOffVirtualMachine(int virtualMachineId);

        StatusDto CalculateVmResourceStats();
        ServerDto GetFailOverClusterEndpointSettings(FailoverCluster failoverClusterSetting);
        StatusDto AddMachineToFailoverCluster(int ownerId, int serverRoleId, string machineName, int vmId);
        /// <summary>
        /// Removal takes the FailoverCluster entity and a VM id, while AddMachineToFailoverCluster
        /// above takes an owner, a role id, a machine name and a VM id.
        /// </summary>
        StatusDto RemoveMachineFromFOC(FailoverCluster foc, int vmId);
        VmWebConsoleTokenDto GetVMWebConsoleToken(int virtualMachineId);
        /// <summary>Removes the finished queued operations (ServicesController's clean-up job).</summary>
        StatusDto CleanUpOperations();
    }
}
