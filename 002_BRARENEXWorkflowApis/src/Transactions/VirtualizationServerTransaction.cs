using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.IO.VirtualizationIO;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class VirtualizationServerTransaction : ServicesBaseTransaction, IVirtualizationServerTransaction
    {
        #region Private Members

        private ILicenseTransaction _licenseTransaction;
        private IServersTransaction _serversTransaction;
        private IClusterConfigurationsTransaction _clusterConfigurationsTransaction;
        private IEmailHelperTransaction _emailHelperTransaction;
        private IEndpointsTransaction _endpointsTransaction;

        #endregion

        #region Private Methods

        #region Other
        /// <summary>
        /// Always returns true and leaves all three ref strings as the caller passed them, so
        /// callers see no messages written here.
        /// </summary>
        private bool ValidateServiceResponse(int serviceId,
            int apiUserId,
            ref string successMessage,
            ref string errorMessage,
            ref string actionInitiatedBy)
        {
            return true;
        }
        #endregion

        #region VM Creation Methods

        /// <summary>
        /// Update Ip Addresses
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="vmPDto"></param>
        /// <param name="isUpdate"></param>
        /// <returns></returns>
        private bool UpdateIpAddresses(
            int serviceId,
            ref VirtualMachinePDto vmPDto,
            bool isUpdate = false)
        {
            return true;
        }

        /// <summary>
        /// Get Xen Server End Point
        /// </summary>
        /// <param name="serverRoleId"></param>
        /// <returns></returns>
        private VirtualizationServerPDto GetXenServerEndPoint(int serverRoleId)
        {
            return null;
        }

        #region Virtual Machine Change Password

        /// <summary>
        /// Returns null for every input rather than a password string, so callers cannot tell
        /// success from failure by the result alone.
        /// </summary>
        private string ChangeWindowsPassword(VirtualMachineDto vmDto)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// Always returns true and never assigns serverRoleSettingsDto, so the caller's value comes
        /// back exactly as it was passed.
        /// </summary>
        private bool InitializeClusterVmModel(
            int serverRoleId,
            ref IaasServerRole serverRoleSettingsDto)
        {
            return true;
        }

        /// <summary>
        /// Serve Role To VirtualMachineStatusDto
        /// </summary>
        /// <param name="virtualMachine"></param>
        /// <returns></returns>
        private StatusDto MapRoleModelToVM(
            ref VirtualMachineDto virtualMachine)
        {
            return null;
        }

        /// <summary>
        /// Serve Role To VirtualMachineOperationsStatusDto
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private VirtualMachineOperationsStatusDto MapRoleModelToVMOperationsStatus(
            VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Get VM Operations Status
        /// </summary>
        /// <param name="virtualMachinePDto"></param>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        private VirtualMachineOperationsStatusDto GetVMOperationsStatus(
            VirtualMachinePDto virtualMachinePDto,
            ServerDto serverDto)
        {
            return null;
        }

        /// <summary>
        /// Add / Update VM In DB
        /// </summary>
        /// <param name="rPVirtualMachine"></param>
        /// <param name="rVmConfigDto"></param>
        /// <returns></returns>
        private StatusDto UpdateVMStatusInDB(
            VirtualMachinePDto rPVirtualMachine,
            ServerDto rVmConfigDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any server, so callers get no list object, not even an empty one.
        /// </summary>
        private SystemVirtualMachinesDto XenowVmListToVMList(VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null for every guid, including an empty or unknown one.
        /// </summary>
        private VirtualMachineDto XenowVMToVM(
            string virtualMachineGuid,
            VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null and assigns neither isImported nor specification, so both keep the values
        /// the caller set before the call.
        /// </summary>
        private StatusDto CreateVMSpecification(VirtualMachineDto virtualMachineDto,
            ref bool isImported,
            ref string specification)
        {
            return null;
        }

        /// <summary>
        /// Check Vhd And Inspect
        /// </summary>
        /// <param name="vmDto"></param>
        /// <returns></returns>
        private VHDDetailsDto CheckVhdAndInspect(VirtualMachineDto vmDto)
        {
            return null;
        }

        /// <summary>
        /// Returns null whatever template is supplied.
        /// </summary>
        private VHDDetailsDto InspectVMTemplateDisk(
            VirtualMachineDto virtualMachineDto,
            VmOsTemplateDto vmOsTemplateDto)
        {
            return null;
        }

        /// <summary>
        /// Get VM Details After Validations in Database
        /// </summary>
        /// <param name="virtualMachineModel"></param>
        private StatusDto CheckAndUpdateVMDetails(ref VirtualMachineDto virtualMachineModel)
        {
            return null;
        }

        /// <summary>
        /// Power Off Virtual Box
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto PowerOffVirtualBox(VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Assign Ip Addresses To Guest
        /// </summary>
        /// <param name="virtualizationServerPDto"></param>
        /// <param name="guestOS"></param>
        /// <param name="serverDto"></param>
        /// <param name="ipAddresses"></param>
        /// <returns></returns>
        private StatusDto AssignIpAddressesToGuest(
            VirtualizationServerPDto virtualizationServerPDto,
            VirtualMachineGuestOS guestOS,
            ServerDto serverDto,
            List<VMIPAddressDto> ipAddresses)
        {
            return null;
        }

        /// <summary>
        /// Unassign Ip Addresses From Guest
        /// </summary>
        /// <param name="virtualizationServerPDto"></param>
        /// <param name="guestOS"></param>
        /// <param name="serverDto"></param>
        /// <param name="ipAddresses"></param>
        /// <returns></returns>
        private StatusDto UnassignIpAddressesFromGuest(
            VirtualizationServerPDto virtualizationServerPDto,
            VirtualMachineGuestOS guestOS,
            ServerDto serverDto,
            List<VMIPAddressDto> ipAddresses)
        {
            return null;
        }

        /// <summary>
        /// Update VM Stats In DB
        /// </summary>
        /// <param name="rPVirtualMachine"></param>
        /// <param name="rVmConfigDto"></param>
        /// <returns></returns>
        private StatusDto UpdateVMSettingsInDB(
            VirtualMachinePDto rPVirtualMachine,
            ServerDto rVmConfigDto)
        {
            return null;
        }

        /// <summary>
        /// Always returns null for any machine and server.
        /// </summary>
        private VirtualMachineSnapshotDto GetVmSnapshots(
            VirtualMachinePDto virtualMachinePDto,
            ServerDto serverDto)
        {
            return null;
        }

        /// <summary>
        /// Serve Role To VirtualMachineOperationsStatusDto
        /// </summary>
        /// <param name="virtualMachineSnapShot"></param>
        /// <returns></returns>
        private VirtualMachineOperationsStatusDto TransferSnapShotToVMOperationsStatus(
            SnapShotDetailDto virtualMachineSnapShot)
        {
            return null;
        }

        /// <summary>
        /// Add / Update VM Snapshots In DB
        /// </summary>
        /// <param name="rPVirtualMachine"></param>
        /// <param name="rVmConfigDto"></param>
        /// <returns></returns>
        private StatusDto UpdateVMSnapshotsInDB(
            VirtualMachinePDto rPVirtualMachine,
            ServerDto rVmConfigDto)
        {
            return null;
        }

        /// <summary>
        /// Get Vm Snapshots
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        private VirtualMachineSnapshotsListDto GetVMSnapshotsList(int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Assign Read Only General
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        private StatusDto AssignReadOnlyGeneral(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Assign Read Only Snapshot
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        private StatusDto AssignReadOnlySnapshot(
           ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Assign Read Only VM Login
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        private StatusDto AssignReadOnlyVMLogin(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Assign Read Only Ip Addresses
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        private StatusDto AssignReadOnlyIpAddresses(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Assign Read Only VM Details
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto AssignReadOnlyVMDetails(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Check VM Details
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto CheckVMDetails(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Check VM Power State
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto CheckVMPowerState(
            VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Change VM Password In DB
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private StatusDto ChangeVmPasswordInDB(int virtualMachineId,
            string password)
        {
            return null;
        }

        /// <summary>
        /// Assign IP Address 
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <param name="snapshot"></param>
        /// <param name="changeVmPassword"></param>
        /// <param name="assignVmIpAddress"></param>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        private StatusDto ValidateAssignIpAddresses(
            ref VirtualMachineDto virtualMachineDto,
            SnapShotDetailDto snapshot = null,
            ChangeVmPasswordDto changeVmPassword = null,
            AssignVmIpAddressesDto assignVmIpAddress = null,
            int virtualMachineId = 0)
        {
            return null;
        }

        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// The getter always returns null and the setter discards the value, so a value assigned
        /// here is never read back, and _licenseTransaction is not set by it.
        /// </summary>
        public ILicenseTransaction License
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value; _serversTransaction is
        /// not touched.
        /// </summary>
        public IServersTransaction ServersTransaction
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value;
        /// _clusterConfigurationsTransaction is not touched.
        /// </summary>
        public IClusterConfigurationsTransaction ClusterConfigurationsTransaction
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value;
        /// _emailHelperTransaction is not touched.
        /// </summary>
        public IEmailHelperTransaction EmailHelperTransaction
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        /// <summary>
        /// The getter always returns null and the setter discards the value; _endpointsTransaction
        /// is not touched.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        #endregion

        #region Check Server Connection

        /// <summary>
        /// Check Connection
        /// </summary>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        public StatusDto CheckConnection(VirtualizationServerDto serverDto)
        {
            return null;
        }

        /// <summary>
        /// Virtual Switch List
        /// </summary>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        public VirtualSwitchListDto ListVirtualSwitches(
            VirtualizationServerDto serverDto)
        {
            return null;
        }

        /// <summary>
        /// List Data Stores
        /// </summary>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        public DataStoreListDto ListDataStores(
            VirtualizationServerDto serverDto)
        {
            return null;
        }

        #region VM Creation Methods

        /// <summary>
        /// Get VM Configurations From Database
        /// </summary>
        /// <param name="serverRoleId"></param>
        /// <param name="vmPDto"></param>
        /// <param name="networkSettings"></param>
        /// <returns></returns>
        public bool GetVmSeverSettings(
            int serverRoleId,
            ref VirtualMachinePDto vmPDto,
            bool networkSettings = false)
        {
            return true;
        }

        /// <summary>
        /// Check Failover Cluster Connection
        /// </summary>
        /// <param name="clusterIp"></param>
        /// <param name="adminUser"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public StatusDto CheckFailoverClusterConnection(string clusterIp,
            string adminUser,
            string password)
        {
            return null;
        }

        /// <summary>
        /// Add Machine To Failover Cluster
        /// </summary>
        /// <param name="ownerId"></param>
        /// <param name="serverRoleId"></param>
        /// <param name="machineName"></param>
        /// <param name="vmId"></param>
        /// <returns></returns>
        public StatusDto AddMachineToFailoverCluster(
            int ownerId,
            int serverRoleId,
            string machineName,
            int vmId)
        {
            return null;
        }

        /// <summary>
        /// Check FailOver Cluster Machine Name 
        /// </summary>
        /// <param name="vmDto"></param>
        /// <returns></returns>
        private StatusDto VmPdtoToWhmcsCreated(ref VirtualMachineDto vmDto)
        {
            return null;
        }

        /// <summary>
        /// Check Machine Name If not Create Machine Name
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto CheckAndUpdateVMNameToDB(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        /// <summary>
        /// Check And Update VM Specification In DB
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        private StatusDto CheckAndUpdateVMSpecificationInDB(
            ref VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        #endregion

        /// <summary>
        /// Get VM Thumbnail Image
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        public VirtualMachineThumbnailDto GetVmThumbnailImage(
            VirtualMachineDto virtualMachineDto,
            int height,
            int width)
        {
            return null;
        }
        #endregion

        #region Get VM Details

        /// <summary>
        /// Get Inspect Disk
        /// </summary>
        /// <param name="osTemplateId"></param>
        /// <param name="vhdPath"></param>
        /// <returns></returns>
        public VHDDetailsDto GetInspectDisk(
            int osTemplateId,
            string vhdPath = "")
        {
            return null;
        }

        /// <summary>
        /// Transfer Virtual Machine
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        public VirtualMachineDto TransferVirtualMachine(
            VirtualMachineDto virtualMachineDto)
        {
            return null;
        }

        #endregion

        #region Create VM

        /// <summary>
        /// Add Virtual Machine
        /// </summary>
        /// <param name="vmDetails"></param>
        /// <param name="serverRoleSettings"></param>
        /// <param name="onPremises"></param>
        /// <param name="internalNetworkEnabled"></param>
        /// <returns></returns>
        public VmAddUpdateResultDto AddVirtualMachine(
            AddVmDto vmDetails,
            ServerRoleDto serverRoleSettings,
            bool onPremises,
            bool internalNetworkEnabled)
        {
            return null;
        }

        /// <summary>
        ///  Reinstall VM
        /// </summary>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public VmAddUpdateResultDto ReinstallVirtualMachine(
            ReinstallVmDto vmDetails)
        {
            return null;
        }

        /// <summary>
        /// Import Virtual Machine
        /// </summary>
        /// <param name="vmDetails"></param>
        /// <param name="serverRoleSettings"></param>
        /// <param name="onPremises"></param>
        /// <param name="internalNetworkEnabled"></param>
        /// <returns></returns>
        public VmAddUpdateResultDto ImportVirtualMachine(
            ImportVmDto vmDetails,
            ServerRoleDto serverRoleSettings,
            bool onPremises,
            bool internalNetworkEnabled)
        {
            return null;
        }

        #endregion

        #region Update vm

        /// <summary>
        /// Update Virtual Machine
        /// </summary>
        /// <param name="serverRoleSettings"></param>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        public VmAddUpdateResultDto UpdateVirtualMachine(
            ServerRoleDto serverRoleSettings,
            UpdateVmDto virtualMachineDto)
        {
            return null;
        }

        #endregion

        #region Get Virtual Machine Details

        /// <summary>
        /// Get VM Details After Validations in Database
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <param name="thumbnail"></param>
        public VirtualMachineDto GetVirtualMachineDetails(
            int virtualMachineId,
            bool thumbnail = false)
        {
            return null;
        }

        #endregion

        #region Virtual Machine Delete

        /// <summary>
        /// Delete Virtual Machine
        /// </summary>
        /// <param name="serverRoleSettings"></param>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public StatusDto DeleteVirtualMachine(
            ServerRoleDto serverRoleSettings,
            VirtualMachineDto vmDetails)
        {
            return null;
        }

        #endregion

        #region Basic Operations

        /// <summary>
        /// Get All Virtual Machines
        /// </summary>
        /// <param name="searchDetails"></param>
        /// <returns></returns>
        public VirtualMachinesDto GetAllVirtualMachines(
            VirtualMachineSearchDto searchDetails)
        {
            return null;
        }

        /// <summary>
        /// Check Virtual Machine exists by name
        /// </summary>
        /// <param name="vmName"></param>
        /// <param name="serverId"></param>
        /// <returns></returns>
        public bool CheckVirtualMachineExists(
            string vmName,
            int serverId)
        {
           return true;
        }


        /// <summary>
        /// Get All System Virtual Machines
        /// </summary>
        /// <param name="virtualizationServerDto"></param>
        /// <returns></returns>
        public SystemVirtualMachinesDto ListSystemVirtualMachines(
            VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

        /// <summary>
        /// Get System Virtual Machine Details
        /// </summary>
        /// <param name="virtualMachineGuid"></param>
        /// <param name="virtualizationServerDto"></param>
        /// <returns></returns>
        public VirtualMachineDto GetSystemVirtualMachineDetails(
            string virtualMachineGuid,
            VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

        /// <summary>
        /// List All Ip Addresses - IpVersion
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public VmIpAddressesDto ListAllVmIpAddress(int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// List System Vm Ip Addresses
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public VmIpAddressesDto ListSystemVmIpAddress(VirtualMachineDto virtualMachineDto,
            string virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Delete Vm Assigned Ip Address
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <param name="ipAddressId"></param>
        /// <returns></returns>
        public StatusDto DeleteVmAssignedIpAddress(
            int virtualMachineId, int ipAddressId)
        {
            return null;
        }

        /// <summary>
        /// Assign Vm Ip Addresses
        /// </summary>
        /// <param name="assignVmIpAddressesModel"></param>
        /// <param name="internalNetworkEnabled"></param>
        /// <returns></returns>
        public StatusDto AssignVmIpAddresses(
             AssignVmIpAddressesDto assignVmIpAddressesModel,
             bool internalNetworkEnabled)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any VLAN input, including null.
        /// </summary>
        public StatusDto UpdateVLanId(
            UpdateVLanDto vLanDto)
        {
            return null;
        }

        #endregion 

        #region Snapshots

        /// <summary>
        /// Get Snapshot Detail
        /// </summary>
        /// <param name="snapshotId"></param>
        /// <returns></returns>
        public SnapShotDetailDto GetSnapShotDetail(
            int snapshotId)
        {
            return null;
        }

        /// <summary>
        /// Apply VM Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public StatusDto ApplySnapShot(
            SnapShotDetailDto snapshot)
        {
            return null;
        }

        /// <summary>
        /// Take VM Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public SnapShotDetailDto TakeSnapShot(
            SnapShotDetailDto snapshot)
        {
            return null;
        }

        /// <summary>
        /// Delete VM Snapshot
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <param name="snapShotId"></param>
        /// <param name="apiUserId"></param>
        /// <returns></returns>
        public StatusDto DeleteSnapShot(
            int virtualMachineId,
            int snapShotId,
            int apiUserId)
        {
            return null;
        }

        /// <summary>
        /// Get Snap Shot
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public SnapShotsDto ListSnapShots(
            int virtualMachineId)
        {
            return null;
        }

        #endregion

        #region Start Virtual Machine

        /// <summary>
        /// Takes no arguments and always returns null.
        /// </summary>
        public StatusDto StartSechduledVirtualMachine()
        {
            return null;
        }

        /// <summary>
        /// Start Vm
        /// </summary>
        /// <param name="serverRoleSettings"></param>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public StatusDto StartVirtualMachine(
            ServerRoleDto serverRoleSettings,
            VirtualMachineDto vmDetails)
        {
            return null;
        }

        /// <summary>
        /// Pause Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto PauseVirtualMachine(
            int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Power Off Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto PowerOffVirtualMachine(
            int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Resume Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto ResumeVirtualMachine(
            int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Shut Down Vm
        /// </summary>
        /// <param name="serverRoleSettings"></param>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public StatusDto ShutDownVirtualMachine(
            ServerRoleDto serverRoleSettings,
            VirtualMachineDto vmDetails)
        {
            return null;
        }

        /// <summary>
        /// Takes no arguments and always returns null.
        /// </summary>
        public StatusDto ShutDownSechduledVirtualMachine()
        {
            return null;
        }

        /// <summary>
        /// Takes no arguments and always returns null.
        /// </summary>
        public StatusDto RestartSechduledVirtualMachine()
        {
            return null;
        }

        /// <summary>
        /// Restart Vm
        /// </summary>
        /// <param name="serverRoleSettings"></param>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public StatusDto RestartVirtualMachine(
            ServerRoleDto serverRoleSettings,
            VirtualMachineDto vmDetails)
        {
            return null;
        }

        /// <summary>
        /// Change VM Password
        /// </summary>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        public StatusDto ChangeVmPassword(
            ChangeVmPasswordDto inputDto)
        {
            return null;
        }
        #endregion

        #region Resource Metering

        /// <summary>
        /// Enable Resource Metering On All Vms
        /// </summary>
        /// <param name="serverRole"></param>
        /// <returns></returns>
        public StatusDto EnableResourceMeteringOnAllVms(
            ServerRoleDto serverRole)
        {
            return null;
        }

        /// <summary>
        /// Disable Resource Metering On All Vms
        /// </summary>
        /// <param name="serverRole"></param>
        /// <returns></returns>
        public StatusDto DisableResourceMeteringOnAllVms(
            ServerRoleDto serverRole)
        {
            return null;
        }

        /// <summary>
        /// Enable Vm Resource Metering
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto EnableVmResourceMetering(
            int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Returns null for any machine id.
        /// </summary>
        public StatusDto ResetVmResourceMetering(
            int virtualMachineId)
        {
            return null;
        }
        /// <summary>
        /// Calculate Vm Resource Metering
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public VmResourceStatsDto CalculateVmResourceMetering(
            int virtualMachineId)
        {
            return null;
        }

        /// <summary>
        /// Vm Bandwidth Usage Report
        /// </summary>
        /// <param name="vmResStatSearchDto"></param>
        /// <returns></returns>
        public VmResourceStatsListDto VmBandwidthUsageReport(
            VmResourceStatsSearchDto vmResStatSearchDto)
        {
            return null;
        }

        #endregion

        #region XenOw VirtualBox Bandwidth Fetch

        /// <summary>
        /// Get all Instances Bandwidth Usage
        /// </summary>
        /// <param name="serverId"></param>
        /// <param name="virtualizationServerRole"></param>
        /// <returns></returns>
        public VpsBandwidthUsageReocordsListDto GetVirtualizationBandwidthUsage(
            int serverId,
            VirtualizationServerRole virtualizationServerRole)
        {
            return null;
        }

        #endregion
    }
}
