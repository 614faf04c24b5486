/*
 * Keeps customers' virtual machines as database rows (VirtualMachine, SnapShots, IpAddress) in
 * step with the agent of each machine's server, reached through Endpoints. Every host call goes
 * through OnHost, which opens an endpoint for one call and turns a fault, or a failed StatusPDto,
 * into an InvalidOperationException. OnServer, OnVirtualMachine and OnMachine wrap OnHost: they
 * look up the server or machine first and turn a missing record into NotFound and a host refusal
 * into BadRequest through OrganizationDirectory. OnMachine also stores the power state the host
 * answers, so power, VLAN, password and snapshot operations save the row only after the host call
 * returns. Creating and deleting call the host before any row is written, and machine rows are
 * soft-deleted through IsDeleted, which the machine lookups filter out. IP addresses are pool rows
 * per server, where VirtualMachineId 0 marks a free address.
 */
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using BRARENEX.Workflow.Apis.Models.IO.VirtualizationIO;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.BandWidthUsage;
using BRARENEX.Workflow.Apis.Models.IO;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The virtual machines of the customers (VirtualMachine rows, their snapshots in SnapShots),
    /// made and run on the Hyper-V server of their server role through its agent.
    /// </summary>
    public partial class VirtualizationServerTransaction : TransactionBase, IVirtualizationServerTransaction
    {
        /// <summary>
        /// Message of the not-found answers for a machine row: either no row has the id or the row
        /// is soft-deleted.
        /// </summary>
        private const string VmNotFound = "Virtual machine not found";

        /// <summary>
        /// Passes the error logger and the transaction's name straight to TransactionBase; the
        /// collaborators are not given here but are set afterwards through the public properties.
        /// </summary>
        public VirtualizationServerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Machines on their host

        /// <summary>
        /// Maps a machine row to its API shape. The template's display name is looked up with a
        /// fresh UnitOfWork on each call, matching only the id, so a deleted template still gives
        /// its name, and OsTemplate stays null when no template has that id. The stored int state
        /// is cast to VirtualMachineStateDto, so the row's State must hold a value of that enum.
        /// Because it queries, list callers run it only after their rows are materialised.
        /// </summary>
        private static VirtualMachineDto ToDto(VirtualMachine row) => new VirtualMachineDto
        {
            VirtualMachineId = row.Id,
            DisplayName = row.DisplayName,
            VirtualMachineName = row.VirtualMachineName,
            VirtualMachineGuid = row.VirtualMachineGuid,
            ServerRoleId = row.ServerRoleId,
            ServerId = row.ServerId,
            OwnerId = row.OwnerId,
            OsTemplateId = row.OsTemplateId,
            OsTemplate = new UnitOfWork().Repository<VmOsTemplate>().FirstOrDefault(x => x.Id == row.OsTemplateId)?.DisplayName,
            Cores = row.Cores,
            Ram = row.Ram,
            HardDisk = row.HardDisk,
            VLanId = row.VLanId,
            VirtualMachineState = (VirtualMachineStateDto)row.State,
            ClusterNodeId = row.ClusterNodeId
        };

        /// <summary>
        /// Copies a snapshot row into its API shape; its GUID and created date are those
        /// TakeSnapShot stored from the host's reply.
        /// </summary>
        private static SnapShotDetailDto ToDto(SnapShots row) => new SnapShotDetailDto
        {
            SnapShotId = row.Id,
            VirtualMachineId = row.VirtualMachineId,
            SnapShotName = row.SnapShotName,
            SnapShotGuid = row.SnapShotGuid,
            CreatedDate = row.CreatedDate
        };

        /// <summary>The machine as its host knows it; with a template (and password) to make it from.</summary>
        internal static VirtualMachinePDto ToPDto(VirtualMachine row, VmOsTemplate template = null, string adminPassword = null) => new VirtualMachinePDto
        {
            VirtualMachineName = row.VirtualMachineName,
            VirtualMachineGuid = row.VirtualMachineGuid,
            OsTemplateName = template?.OsTemplateName,
            OsTemplateHardDiskPath = template?.OsTemplateHardDiskPath,
            Cores = row.Cores,
            Ram = row.Ram,
            HardDisk = row.HardDisk,
            VLanId = row.VLanId,
            AdminPassword = adminPassword
        };

        /// <summary>The template of the server role, null when it is not one of the role's.</summary>
        private static VmOsTemplate OsTemplate(int osTemplateId, int serverRoleId) =>
            new UnitOfWork().Repository<VmOsTemplate>().FirstOrDefault(x => x.Id == osTemplateId && x.ServerRoleId == serverRoleId && !x.IsDeleted);

        /// <summary>Runs the operation on the server's agent; a failed status or a fault throws with its message.</summary>
        private T OnHost<T>(int serverId, Func<IVirtualizationEndpoint, T> operation)
        {
            // A new endpoint is fetched for the server id on each call and disposed by the using
            // block whether the operation returns or throws. Endpoints must already be assigned,
            // or this line throws NullReferenceException.
            using (var host = Endpoints.GetVirtualizationEndpoint(serverId))
            {
                T result;
                try
                {
                    // Only FaultException is translated below. Other exceptions from the endpoint,
                    // such as a communication failure, leave unchanged, and the wrappers that
                    // catch only InvalidOperationException let them through.
                    result = operation(host);
                }
                catch (FaultException e)
                {
                    // The fault becomes an InvalidOperationException carrying only its message,
                    // the one exception type the wrappers and AddVirtualMachine catch and turn
                    // into BadRequest.
                    throw new InvalidOperationException(e.Message);
                }
                // The success check applies only when T itself is a StatusPDto, that is when the
                // operation returns a status reply unmapped. When the operation maps the reply to
                // another type, such as the int state OnMachine expects, only faults are
                // translated. Errors are joined with "; ", so ["disk full", "rollback done"] gives
                // "disk full; rollback done".
                if (result is StatusPDto status && !status.IsSucceed)
                    throw new InvalidOperationException(string.Join("; ", status.Errors));
                return result;
            }
        }

        /// <summary>
        /// Runs the operation on the machine's host and keeps the power state it answers; an unknown
        /// machine is not found, a refusal of the host a bad request with its message.
        /// </summary>
        private StatusDto OnMachine(int virtualMachineId, Func<IVirtualizationEndpoint, VirtualMachinePDto, VirtualMachine, int> operation)
        {
            // One scope spans reading the row, the host call and the update, so the new state and
            // any column the operation changes on the row are written together.
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // Soft-deleted rows count as missing, so a machine removed by DeleteVirtualMachine
                // answers NotFound here.
                var row = repository.FirstOrDefault(x => x.Id == virtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new VirtualMachineStatusDto(), HttpStatusCode.NotFound, VmNotFound);
                try
                {
                    // The PDto is built from the row before the operation runs, so it carries the
                    // stored name, GUID, sizes and VLAN. The operation also gets the row to change
                    // other columns (UpdateVLanId sets VLanId) and returns the int state to keep,
                    // which is simply row.State when the power state does not change.
                    row.State = OnHost(row.ServerId, host => operation(host, ToPDto(row), row));
                }
                catch (InvalidOperationException e)
                {
                    // Returns before repository.Update and scope.Complete, so neither a new state
                    // nor the operation's changes to the row are passed to the repository; the
                    // failed DTO still names the machine.
                    return OrganizationDirectory.Fail(new VirtualMachineStatusDto { VirtualMachineId = row.Id }, HttpStatusCode.BadRequest, e.Message);
                }
                repository.Update(row);
                scope.Complete();
                // The answered state is the one just stored, cast back from int to the DTO enum.
                return OrganizationDirectory.Ok(new VirtualMachineStatusDto { VirtualMachineId = row.Id, VirtualMachineState = (VirtualMachineStateDto)row.State });
            }
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Backing fields of the public properties below; nothing in this class assigns them except
        /// those setters.
        /// </summary>
        private ILicenseTransaction _licenseTransaction;
        private IServersTransaction _serversTransaction;
        private IClusterConfigurationsTransaction _clusterConfigurationsTransaction;
        private IEmailHelperTransaction _emailHelperTransaction;
        private IEndpointsTransaction _endpointsTransaction;

        #endregion

        #region Private Methods

        #region Other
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

        private string ChangeWindowsPassword(VirtualMachineDto vmDto)
        {
            return null;
        }
        #endregion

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

        private SystemVirtualMachinesDto XenowVmListToVMList(VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

        private VirtualMachineDto XenowVMToVM(
            string virtualMachineGuid,
            VirtualizationServerDto virtualizationServerDto)
        {
            return null;
        }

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

        public ILicenseTransaction License
        {
            get
            {
                return _licenseTransaction;
            }

            set
            {
                _licenseTransaction = value;
            }
        }

        public IServersTransaction ServersTransaction
        {
            get
            {
                return _serversTransaction;
            }

            set
            {
                _serversTransaction = value;
            }
        }

        public IClusterConfigurationsTransaction ClusterConfigurationsTransaction
        {
            get
            {
                return _clusterConfigurationsTransaction;
            }
            set
            {
                _clusterConfigurationsTransaction = value;
            }
        }

        public IEmailHelperTransaction EmailHelperTransaction
        {
            get
            {
                return _emailHelperTransaction;
            }

            set
            {
                _emailHelperTransaction = value;
            }
        }

        /// <summary>
        /// Gives the agent endpoint for a server id. OnHost and CheckConnection call it, so it must
        /// be assigned before any operation that reaches a host, or those calls throw
        /// NullReferenceException.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                return _endpointsTransaction;
            }

            set
            {
                _endpointsTransaction = value;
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
            // Unlike the other host calls, this one does not go through OnHost or OnServer: the
            // server id needs no Server row, and a FaultException from the agent leaves the method
            // unconverted.
            using (var host = Endpoints.GetVirtualizationEndpoint(serverDto.ServerId))
            {
                // The host name and account tested are the DTO's own values, not anything read
                // from the database.
                var status = host.CheckConnection(new VirtualizationServerPDto { HostName = serverDto.ServerIp, UserName = serverDto.UserName, Password = serverDto.Password });
                // A refusal becomes BadRequest with the agent's errors joined by "; "; success
                // returns an empty StatusDto marked Ok.
                return status.IsSucceed ? OrganizationDirectory.Ok(new StatusDto()) : OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.BadRequest, string.Join("; ", status.Errors));
            }
        }

        /// <summary>
        /// Virtual Switch List
        /// </summary>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        public VirtualSwitchListDto ListVirtualSwitches(
            VirtualizationServerDto serverDto)
        {
            // The fresh VirtualSwitchListDto is the object OnServer fills on failure; on success
            // only the switch list is copied from the agent's reply into a new DTO.
            return OnServer(new VirtualSwitchListDto(), serverDto, (host, server) => new VirtualSwitchListDto { VirtualSwitches = host.ListVirtualSwitches(server).VirtualSwitches });
        }

        /// <summary>
        /// List Data Stores
        /// </summary>
        /// <param name="serverDto"></param>
        /// <returns></returns>
        public DataStoreListDto ListDataStores(
            VirtualizationServerDto serverDto)
        {
            // Same pattern as the switch list: the DataStores of the reply are copied into a new
            // DTO, which OnServer marks Ok.
            return OnServer(new DataStoreListDto(), serverDto, (host, server) => new DataStoreListDto { DataStores = host.ListDataStores(server).DataStores });
        }

        /// <summary>Asks the agent of the server; a server not recorded is not found, a refusal of its agent a bad request.</summary>
        private T OnServer<T>(T failed, VirtualizationServerDto serverDto, Func<IVirtualizationEndpoint, VirtualizationServerPDto, T> operation) where T : StatusDto
        {
            // A Server row must exist for the id, but the DTO's address and credentials are not
            // compared with it. A missing row answers NotFound before any endpoint is opened.
            if (new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == serverDto.ServerId) == null)
                return OrganizationDirectory.Fail(failed, HttpStatusCode.NotFound, "Server not found");
            try
            {
                // The PDto sent to the agent is built from the caller's DTO, so a DTO carrying
                // only ServerId, as GetInspectDisk builds, sends a null host name and null
                // credentials. The mapped result is marked Ok.
                return OrganizationDirectory.Ok(OnHost(serverDto.ServerId, host => operation(host, new VirtualizationServerPDto { HostName = serverDto.ServerIp, UserName = serverDto.UserName, Password = serverDto.Password })));
            }
            catch (InvalidOperationException e)
            {
                // The caller's failed instance is returned filled with BadRequest and the
                // translated message; exceptions other than InvalidOperationException propagate.
                return OrganizationDirectory.Fail(failed, HttpStatusCode.BadRequest, e.Message);
            }
        }

        /// <summary>Asks the host of the machine about it; a refusal of the host is a bad request with its message.</summary>
        private T OnVirtualMachine<T>(T failed, int virtualMachineId, Func<IVirtualizationEndpoint, VirtualMachinePDto, T> operation) where T : StatusDto
        {
            // Read-only: no UnitOfWorkScope is opened and the row is never updated, so nothing the
            // host reports is stored, unlike in OnMachine.
            var row = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.Id == virtualMachineId && !x.IsDeleted);
            if (row == null)
                return OrganizationDirectory.Fail(failed, HttpStatusCode.NotFound, VmNotFound);
            try
            {
                // The PDto carries the row's name, GUID, sizes and VLAN but no template and no
                // password.
                return OrganizationDirectory.Ok(OnHost(row.ServerId, host => operation(host, ToPDto(row))));
            }
            catch (InvalidOperationException e)
            {
                // Same translation as OnServer: the caller's failed instance, BadRequest and the
                // agent's message.
                return OrganizationDirectory.Fail(failed, HttpStatusCode.BadRequest, e.Message);
            }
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
            // Only VirtualMachineId of the given DTO is used; everything else about the machine
            // comes from its stored row. Height and width go to the agent unchanged, and only the
            // Image of its reply is kept.
            return OnVirtualMachine(new VirtualMachineThumbnailDto(), virtualMachineDto.VirtualMachineId, (host, vm) =>
                new VirtualMachineThumbnailDto { Image = host.GetVmThumbnailImage(new VirtualMachineThumbnailInputPDto { VirtualMachine = vm, Height = height, Width = width }).Image });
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
            // A deleted template counts as not found. The role is then read through the template's
            // ServerRoleId to learn which server holds the disk.
            var template = new UnitOfWork().Repository<VmOsTemplate>().FirstOrDefault(x => x.Id == osTemplateId && !x.IsDeleted);
            var role = template == null ? null : new UnitOfWork().Repository<ServerRoleSetting>().FirstOrDefault(x => x.Id == template.ServerRoleId);
            // A missing template and a template whose role row is gone both answer the same
            // NotFound.
            if (role == null)
                return OrganizationDirectory.Fail(new VHDDetailsDto(), HttpStatusCode.NotFound, "OS template not found");
            // Only ServerId is set on this DTO, so OnServer checks that server's row and the agent
            // gets no host name or credentials from here.
            return OnServer(new VHDDetailsDto(), new VirtualizationServerDto { ServerId = role.ServerId }, (host, server) =>
            {
                // An empty or null vhdPath falls back to the template's own disk path:
                // GetInspectDisk(7) inspects template 7's disk, while GetInspectDisk(7, somePath)
                // inspects somePath under template 7's name.
                var disk = host.GetVhdDetails(new VirtualMachinePDto { VirtualizationServer = server, OsTemplateName = template.OsTemplateName, OsTemplateHardDiskPath = string.IsNullOrEmpty(vhdPath) ? template.OsTemplateHardDiskPath : vhdPath });
                // Only the path, the format and the machines the agent lists for the disk are
                // copied into the answer.
                return new VHDDetailsDto { Path = disk.Path, VhdFormat = disk.VhdFormat, VirtualMachines = disk.VirtualMachines };
            });
        }

        /// <summary>
        /// Transfer Virtual Machine
        /// </summary>
        /// <param name="virtualMachineDto"></param>
        /// <returns></returns>
        public VirtualMachineDto TransferVirtualMachine(
            VirtualMachineDto virtualMachineDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // Only live rows can be transferred; a soft-deleted id answers NotFound.
                var row = repository.FirstOrDefault(x => x.Id == virtualMachineDto.VirtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new VirtualMachineDto(), HttpStatusCode.NotFound, VmNotFound);
                // Ownership is a database change alone: no host is contacted, and every other
                // column stays as stored.
                row.OwnerId = virtualMachineDto.OwnerId;
                repository.Update(row);
                scope.Complete();
                // The answer is the whole updated row, including the template name that ToDto
                // looks up.
                return OrganizationDirectory.Ok(ToDto(row));
            }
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
            // The template must be live and belong to the role the machine goes on; a template of
            // another role answers BadRequest before anything is created.
            var template = OsTemplate(vmDetails.OsTemplateId, serverRoleSettings.Id);
            if (template == null)
                return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.BadRequest, "The OS template is not one of the server role's");
            // The row is filled in memory but not yet added; it is written only after the host has
            // created the machine and answered its GUID and state.
            var row = new VirtualMachine
            {
                DisplayName = vmDetails.DisplayName,
                VirtualMachineName = "vm-" + Guid.NewGuid().ToString("N"),
                ServerRoleId = serverRoleSettings.Id,
                ServerId = serverRoleSettings.ServerId,
                OwnerId = vmDetails.UserId,
                OsTemplateId = template.Id,
                Cores = vmDetails.Cores,
                Ram = vmDetails.Ram,
                HardDisk = vmDetails.HardDisk,
                VLanId = vmDetails.VLanId
            };
            VirtualMachineOperationsStatusPDto created;
            try
            {
                // The template's name and disk path and the guest administrator password go only
                // to the host; the password is not stored on the row.
                created = OnHost(row.ServerId, host => host.CreateVirtualMachine(ToPDto(row, template, vmDetails.OsAdminPassword)));
            }
            catch (InvalidOperationException e)
            {
                // A host refusal returns before any row is written, so the database gets no row
                // for a machine the host did not create.
                return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.BadRequest, e.Message);
            }
            // The GUID and the state come from the host's reply; the state enum is stored as its
            // int value.
            row.VirtualMachineGuid = created.VirtualMachineGuid;
            row.State = (int)created.State;
            using (var scope = new UnitOfWorkScope())
            {
                // Add returns the stored entity, whose Id is read for the answer after the scope
                // completes.
                row = new UnitOfWork().Repository<VirtualMachine>().Add(row);
                scope.Complete();
            }
            return OrganizationDirectory.Ok(new VmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid });
        }

        /// <summary>
        ///  Reinstall VM
        /// </summary>
        /// <param name="vmDetails"></param>
        /// <returns></returns>
        public VmAddUpdateResultDto ReinstallVirtualMachine(
            ReinstallVmDto vmDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // Reinstall works on live rows only.
                var row = repository.FirstOrDefault(x => x.Id == vmDetails.VirtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.NotFound, VmNotFound);
                // The template is checked against the row's ServerRoleId, so a machine can be
                // reinstalled only from a template of the role it is on.
                var template = OsTemplate(vmDetails.OsTemplateId, row.ServerRoleId);
                if (template == null)
                    return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.BadRequest, "The OS template is not one of the server role's");
                // The machine is made again from the template under its name: its disk and snapshots go.
                OnHost(row.ServerId, host => host.DeleteVirtualMachine(ToPDto(row)));
                // The id is set so the saved row names the new template; the host is told the
                // template through ToPDto's template argument, not through this column.
                row.OsTemplateId = template.Id;
                // Neither host call here is caught: a fault leaves the method as
                // InvalidOperationException before Update and scope.Complete. The delete above ran
                // with the row's old GUID, before it is overwritten below.
                var created = OnHost(row.ServerId, host => host.CreateVirtualMachine(ToPDto(row, template, vmDetails.OsAdminPassword)));
                // The GUID changes with the new machine, so callers must use the GUID answered
                // here, not one they kept.
                row.VirtualMachineGuid = created.VirtualMachineGuid;
                row.State = (int)created.State;
                repository.Update(row);
                // ToList reads all the machine's live snapshot rows before the loop marks each one
                // deleted, so ListSnapShots returns none after a reinstall.
                foreach (var snapshot in new UnitOfWork().Repository<SnapShots>().Where(x => x.VirtualMachineId == row.Id && !x.IsDeleted).ToList())
                {
                    snapshot.IsDeleted = true;
                    new UnitOfWork().Repository<SnapShots>().Update(snapshot);
                }
                scope.Complete();
                return OrganizationDirectory.Ok(new VmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid });
            }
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
            // The machine must be one the server's agent lists now, matched by GUID alone.
            // ListSystemVirtualMachines calls the host without catching, so an agent failure
            // throws out of this method.
            var machine = ListSystemVirtualMachines(new VirtualizationServerDto { ServerId = serverRoleSettings.ServerId }).VirtualMachines.FirstOrDefault(x => x.VirtualMachineGuid == vmDetails.VirtualMachineGuid);
            if (machine == null)
                return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.NotFound, "The server has no virtual machine " + vmDetails.VirtualMachineGuid);
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // A live row with that GUID makes the import a Conflict; a soft-deleted row does
                // not block importing the same machine again.
                if (repository.Any(x => x.VirtualMachineGuid == vmDetails.VirtualMachineGuid && !x.IsDeleted))
                    return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.Conflict, "The virtual machine is already managed");
                // Name, sizes, VLAN and state are copied from what the host reported, and the
                // display name starts as the host's machine name.
                var row = repository.Add(new VirtualMachine
                {
                    DisplayName = machine.VirtualMachineName,
                    VirtualMachineName = machine.VirtualMachineName,
                    VirtualMachineGuid = machine.VirtualMachineGuid,
                    ServerRoleId = serverRoleSettings.Id,
                    ServerId = serverRoleSettings.ServerId,
                    OwnerId = vmDetails.UserId,
                    Cores = machine.Cores,
                    Ram = machine.Ram,
                    HardDisk = machine.HardDisk,
                    VLanId = machine.VLanId,
                    State = (int)machine.VirtualMachineState
                });
                scope.Complete();
                return OrganizationDirectory.Ok(new VmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid });
            }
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
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // Only live rows can be updated; a soft-deleted id answers NotFound.
                var row = repository.FirstOrDefault(x => x.Id == virtualMachineDto.VirtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new VmAddUpdateResultDto(), HttpStatusCode.NotFound, VmNotFound);
                // A null DisplayName keeps the stored one, but Cores, Ram and HardDisk are always
                // taken from the input, so a caller must send all three even when changing one; a
                // 0 is sent to the host as 0.
                row.DisplayName = virtualMachineDto.DisplayName ?? row.DisplayName;
                row.Cores = virtualMachineDto.Cores;
                row.Ram = virtualMachineDto.Ram;
                row.HardDisk = virtualMachineDto.HardDisk;
                try
                {
                    // The host receives the row's new values before anything is saved. DisplayName
                    // is a column but not part of the PDto, so only the sizes reach the host.
                    OnHost(row.ServerId, host => host.UpdateVirtualMachine(ToPDto(row)));
                }
                catch (InvalidOperationException e)
                {
                    // On refusal the in-memory changes never reach repository.Update, and the
                    // scope is left without Complete.
                    return OrganizationDirectory.Fail(new VmAddUpdateResultDto { VirtualMachineId = row.Id }, HttpStatusCode.BadRequest, e.Message);
                }
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new VmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid });
            }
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
            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.Id == virtualMachineId && !x.IsDeleted);
                scope.Complete();
                // A missing or soft-deleted machine gives null rather than a failed DTO, so
                // callers test for null instead of a status.
                return row == null ? null : ToDto(row);
            }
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
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                var row = repository.FirstOrDefault(x => x.Id == vmDetails.VirtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, VmNotFound);
                // The host deletes first and is not caught: if it refuses,
                // InvalidOperationException leaves the method and the row stays live.
                OnHost(row.ServerId, host => host.DeleteVirtualMachine(ToPDto(row)));
                // The row is kept with IsDeleted set; the lookups here skip it, so later calls
                // with this id answer NotFound.
                row.IsDeleted = true;
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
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
            // A null search lists every live machine, since the 0 and null values below mean no
            // filter.
            searchDetails = searchDetails ?? new VirtualMachineSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                // OwnerId 0, ServerRoleId 0 and a null DisplayName each turn their filter off;
                // DisplayName matches as a substring. Ordering by Id gives the pages a fixed
                // order.
                var query = new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted
                    && (searchDetails.OwnerId == 0 || x.OwnerId == searchDetails.OwnerId)
                    && (searchDetails.ServerRoleId == 0 || x.ServerRoleId == searchDetails.ServerRoleId)
                    && (searchDetails.DisplayName == null || x.DisplayName.Contains(searchDetails.DisplayName))).OrderBy(x => x.Id);
                // Page is applied to the query and materialised before ToDto runs, because ToDto
                // opens its own UnitOfWork per row. TotalRecords counts the whole filtered query:
                // if 45 machines match and Page yields 20, the answer holds 20 machines and
                // TotalRecords 45.
                var result = new VirtualMachinesDto { VirtualMachines = Page(query, searchDetails).ToList().Select(ToDto).ToList(), TotalRecords = query.Count() };
                scope.Complete();
                return OrganizationDirectory.Ok(result);
            }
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
            using (var scope = new UnitOfWorkScope())
            {
                // Compares DisplayName exactly, not VirtualMachineName, and only among live rows
                // on that server; the same display name on another server does not count.
                var exists = new UnitOfWork().Repository<VirtualMachine>().Any(x => x.ServerId == serverId && x.DisplayName == vmName && !x.IsDeleted);
                scope.Complete();
                return exists;
            }
        }


        /// <summary>
        /// Get All System Virtual Machines
        /// </summary>
        /// <param name="virtualizationServerDto"></param>
        /// <returns></returns>
        public SystemVirtualMachinesDto ListSystemVirtualMachines(
            VirtualizationServerDto virtualizationServerDto)
        {
            // An empty VirtualizationServerPDto is sent, so the endpoint chosen by ServerId
            // answers for its own host. The call is not caught, so a fault throws
            // InvalidOperationException to the caller.
            var listed = OnHost(virtualizationServerDto.ServerId, host => host.ListVirtualMachines(new VirtualizationServerPDto()));
            // These DTOs describe what the host runs, managed or not: they carry no
            // VirtualMachineId, owner or role, only the server id given.
            return OrganizationDirectory.Ok(new SystemVirtualMachinesDto
            {
                VirtualMachines = listed.VirtualMachines.Select(x => new VirtualMachineDto
                {
                    VirtualMachineName = x.VirtualMachineName,
                    VirtualMachineGuid = x.VirtualMachineGuid,
                    ServerId = virtualizationServerDto.ServerId,
                    Cores = x.Cores,
                    Ram = x.Ram,
                    HardDisk = x.HardDisk,
                    VLanId = x.VLanId,
                    VirtualMachineState = (VirtualMachineStateDto)x.State
                }).ToList()
            });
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
            // Lists the whole server and picks by exact GUID; an agent failure throws from
            // ListSystemVirtualMachines instead of returning a failed DTO.
            var machine = ListSystemVirtualMachines(virtualizationServerDto).VirtualMachines.FirstOrDefault(x => x.VirtualMachineGuid == virtualMachineGuid);
            return machine == null ? OrganizationDirectory.Fail(new VirtualMachineDto(), HttpStatusCode.NotFound, "The server has no virtual machine " + virtualMachineGuid) : OrganizationDirectory.Ok(machine);
        }

        /// <summary>
        /// List All Ip Addresses - IpVersion
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public VmIpAddressesDto ListAllVmIpAddress(int virtualMachineId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Addresses assigned to a machine are pool rows whose VirtualMachineId holds its
                // id. The machine row is not checked, so an id with no assigned addresses gives an
                // empty list rather than NotFound.
                var rows = new UnitOfWork().Repository<IpAddress>().Where(x => x.VirtualMachineId == virtualMachineId && !x.IsDeleted).OrderBy(x => x.Id).ToList();
                scope.Complete();
                // The addresses are ordered by row Id, and only the id and the address text are
                // returned.
                return OrganizationDirectory.Ok(new VmIpAddressesDto { IpAddresses = rows.Select(x => new VMIPAddressDto { IpAddressId = x.Id, IpAddress = x.Address }).ToList() });
            }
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
            // The pool's addresses of the managed machine of that id on the server; an unmanaged one holds none.
            var managed = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.VirtualMachineGuid == virtualMachineId && x.ServerId == virtualMachineDto.ServerId && !x.IsDeleted);
            // The string parameter is matched against VirtualMachineGuid, and the server against
            // virtualMachineDto.ServerId; the managed row's int Id then selects the pool rows.
            return managed == null ? OrganizationDirectory.Ok(new VmIpAddressesDto { IpAddresses = new List<VMIPAddressDto>() }) : ListAllVmIpAddress(managed.Id);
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
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IpAddress>();
                // The address must be assigned to this very machine; an address assigned to
                // another machine answers NotFound as well.
                var row = repository.FirstOrDefault(x => x.Id == ipAddressId && x.VirtualMachineId == virtualMachineId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "The virtual machine has no such IP address");
                // 0 marks the address free again, which is exactly what AssignVmIpAddresses looks
                // for; the pool row itself stays.
                row.VirtualMachineId = 0;
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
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
            using (var scope = new UnitOfWorkScope())
            {
                // One UnitOfWork serves both the machine lookup and the address repository for the
                // whole request.
                var uow = new UnitOfWork();
                var vm = uow.Repository<VirtualMachine>().FirstOrDefault(x => x.Id == assignVmIpAddressesModel.VirtualMachineId && !x.IsDeleted);
                if (vm == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, VmNotFound);
                var repository = uow.Repository<IpAddress>();
                // A null list assigns nothing and still answers Ok.
                foreach (var wanted in assignVmIpAddressesModel.IpAddresses ?? new List<VMIPAddressDto>())
                {
                    // A free address of the pool of the machine's server, named by its id or its address.
                    var row = repository.FirstOrDefault(x => !x.IsDeleted && x.ServerId == vm.ServerId && x.VirtualMachineId == 0
                        && (x.Id == wanted.IpAddressId || x.Address == wanted.IpAddress));
                    // The first address that is not free stops the loop and returns before
                    // scope.Complete, so the scope is not completed for any address of the
                    // request, including those updated before it.
                    if (row == null)
                        return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.BadRequest, "IP address " + (wanted.IpAddress ?? wanted.IpAddressId.ToString()) + " is not free in the server's pool");
                    // Assigning writes the machine's id into the pool row;
                    // DeleteVmAssignedIpAddress sets it back to 0.
                    row.VirtualMachineId = vm.Id;
                    repository.Update(row);
                }
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        public StatusDto UpdateVLanId(
            UpdateVLanDto vLanDto)
        {
            return OnMachine(vLanDto.VirtualMachineId, (host, vm, row) =>
            {
                // The new VLAN is set on the PDto first so the host receives it, and it is copied
                // to the row only after SetVLanId returns; a fault skips the row change.
                vm.VLanId = vLanDto.VLanId;
                host.SetVLanId(vm);
                row.VLanId = vLanDto.VLanId;
                // A VLAN change leaves the power state as stored, so OnMachine writes back the
                // same state.
                return row.State;
            });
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
            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<SnapShots>().FirstOrDefault(x => x.Id == snapshotId && !x.IsDeleted);
                scope.Complete();
                // Null for a missing or soft-deleted snapshot; ApplySnapShot and DeleteSnapShot
                // rely on that to answer NotFound.
                return row == null ? null : ToDto(row);
            }
        }

        /// <summary>
        /// Apply VM Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public StatusDto ApplySnapShot(
            SnapShotDetailDto snapshot)
        {
            // The caller's DTO is kept only for its ids; the snapshot is reloaded from the
            // database so the GUID sent to the host is the stored one.
            var input = snapshot;
            snapshot = GetSnapShotDetail(input.SnapShotId);
            // A snapshot of another machine is treated as missing, so a machine cannot be rolled
            // back to another machine's snapshot.
            if (snapshot == null || snapshot.VirtualMachineId != input.VirtualMachineId)
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "Snapshot not found");
            return OnMachine(snapshot.VirtualMachineId, (host, vm, row) =>
            {
                // The host applies the snapshot by GUID and answers the resulting power state,
                // which OnMachine stores.
                vm.SnapshotGuid = snapshot.SnapShotGuid;
                return (int)host.ApplyVirtualMachineSnapshot(vm).State;
            });
        }

        /// <summary>
        /// Take VM Snapshot
        /// </summary>
        /// <param name="snapshot"></param>
        /// <returns></returns>
        public SnapShotDetailDto TakeSnapShot(
            SnapShotDetailDto snapshot)
        {
            // Captured by the lambda; it stays null unless the host created the snapshot and the
            // row was added, which is how the outcome is told below.
            SnapShots row = null;
            var status = OnMachine(snapshot.VirtualMachineId, (host, vm, machine) =>
            {
                // The requested name goes to the host, but the stored name, GUID and date are
                // taken from the host's reply.
                vm.SnapshotName = snapshot.SnapShotName;
                var taken = host.CreateVirtualMachineSnapshot(vm);
                // The row is added inside OnMachine's scope, so it is saved together with the
                // machine row's update when that scope completes.
                row = new UnitOfWork().Repository<SnapShots>().Add(new SnapShots { VirtualMachineId = machine.Id, SnapShotName = taken.SnapshotName, SnapShotGuid = taken.SnapshotGuid, CreatedDate = taken.CreatedTime });
                // Taking a snapshot does not change the power state, so the stored state is
                // returned.
                return machine.State;
            });
            // On failure the snapshot answer copies OnMachine's status code and message, NotFound
            // or BadRequest.
            return row == null ? OrganizationDirectory.Fail(new SnapShotDetailDto(), status.HttpStatus, status.Message) : OrganizationDirectory.Ok(ToDto(row));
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
            var snapshot = GetSnapShotDetail(snapShotId);
            // The snapshot must exist, be live and belong to the given machine; otherwise the
            // answer is NotFound before any host call.
            if (snapshot == null || snapshot.VirtualMachineId != virtualMachineId)
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "Snapshot not found");
            return OnMachine(virtualMachineId, (host, vm, row) =>
            {
                // The host deletes by GUID, and the row is marked only after that call returns,
                // inside OnMachine's scope.
                vm.SnapshotGuid = snapshot.SnapShotGuid;
                host.DeleteVirtualMachineSnapshot(vm);
                var repository = new UnitOfWork().Repository<SnapShots>();
                // Read by id alone; the checks above already found this snapshot live and owned by
                // the machine.
                var snapshotRow = repository.FirstOrDefault(x => x.Id == snapShotId);
                snapshotRow.IsDeleted = true;
                repository.Update(snapshotRow);
                // Deleting a snapshot keeps the stored power state.
                return row.State;
            });
        }

        /// <summary>
        /// Get Snap Shot
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public SnapShotsDto ListSnapShots(
            int virtualMachineId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The machine id is not checked: the answer is the machine's live snapshots in
                // row-id order, or an empty list when there are none.
                var rows = new UnitOfWork().Repository<SnapShots>().Where(x => x.VirtualMachineId == virtualMachineId && !x.IsDeleted).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return OrganizationDirectory.Ok(new SnapShotsDto { SnapShots = rows.Select(ToDto).ToList() });
            }
        }

        #endregion

        #region Start Virtual Machine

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
            // The state the host answers after starting is stored on the row and returned; pause,
            // power-off, resume, shutdown and restart below work the same way.
            return OnMachine(vmDetails.VirtualMachineId, (host, vm, row) => (int)host.StartVirtualMachine(vm).State);
        }

        /// <summary>
        /// Pause Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto PauseVirtualMachine(
            int virtualMachineId)
        {
            return OnMachine(virtualMachineId, (host, vm, row) => (int)host.PauseVirtualMachine(vm).State);
        }

        /// <summary>
        /// Power Off Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto PowerOffVirtualMachine(
            int virtualMachineId)
        {
            // Power-off and shutdown are separate agent calls; each answers the state the host
            // reports once it returns.
            return OnMachine(virtualMachineId, (host, vm, row) => (int)host.PowerOffVirtualMachine(vm).State);
        }

        /// <summary>
        /// Resume Vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns></returns>
        public StatusDto ResumeVirtualMachine(
            int virtualMachineId)
        {
            return OnMachine(virtualMachineId, (host, vm, row) => (int)host.ResumeVirtualMachine(vm).State);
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
            return OnMachine(vmDetails.VirtualMachineId, (host, vm, row) => (int)host.ShutDownVirtualMachine(vm).State);
        }

        public StatusDto ShutDownSechduledVirtualMachine()
        {
            return null;
        }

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
            // Restart likewise stores whatever state the host answers once the call returns.
            return OnMachine(vmDetails.VirtualMachineId, (host, vm, row) => (int)host.RestartVirtualMachine(vm).State);
        }

        /// <summary>
        /// Change VM Password
        /// </summary>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        public StatusDto ChangeVmPassword(
            ChangeVmPasswordDto inputDto)
        {
            return OnMachine(inputDto.VirtualMachineId, (host, vm, row) =>
            {
                // The new password is put on the PDto only: it reaches the host's ChangePassword
                // but is not written to the database, and the stored state is kept.
                vm.AdminPassword = inputDto.Password;
                host.ChangePassword(vm);
                return row.State;
            });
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
            // VirtualMachineId 0 reports every live machine, any other value just that one; the
            // query runs without a UnitOfWorkScope.
            var machines = new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted && (vmResStatSearchDto.VirtualMachineId == 0 || x.Id == vmResStatSearchDto.VirtualMachineId));
            var stats = new List<VmResourceStatsDto>();
            // Rows are ordered by Id and paged with the search DTO before any host is asked, so
            // each machine on the page costs one agent call.
            foreach (var row in Page(machines.OrderBy(x => x.Id), vmResStatSearchDto).ToList())
            {
                // A machine its host no longer knows is left out of the whole report; asked for alone, its host's refusal answers.
                var usage = OnVirtualMachine(new VmResourceStatsDto(), row.Id, (host, vm) =>
                {
                    // OnVirtualMachine looks each row up again and reads its metering from its own
                    // host; the machine name in the report comes from the host's reply, not from
                    // the row.
                    var metered = host.CalculateResourceMetering(new VmMeteringPDto { VirtualMachine = vm });
                    return new VmResourceStatsDto { VirtualMachineId = row.Id, VirtualMachineName = metered.VirtualMachineName, MeteringDurationMinutes = metered.MeteringDurationMinutes, RunningMinutes = metered.RunningMinutes, AverageRam = metered.AverageRam, TotalDisk = metered.TotalDisk };
                });
                // Example: with VirtualMachineId 0 and three machines on the page, if the second
                // host refuses, the report holds two entries; with VirtualMachineId set, that
                // single failure turns the whole report into BadRequest with its message.
                if (!usage.Success && vmResStatSearchDto.VirtualMachineId != 0)
                    return OrganizationDirectory.Fail(new VmResourceStatsListDto(), HttpStatusCode.BadRequest, usage.Message);
                if (usage.Success)
                    stats.Add(usage);
            }
            // If VirtualMachineId names no live machine the loop never runs, and an empty report
            // is answered Ok.
            return OrganizationDirectory.Ok(new VmResourceStatsListDto { VmResourceStats = stats });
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
    
        #region State, console and cluster

        public VirtualMachineStatusDto GetVmCurrentState(VirtualMachineDto virtualMachineDto)
        {
            // Read without a scope; unlike OnMachine, the state the host answers is returned but
            // not stored on the row.
            var row = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.Id == virtualMachineDto.VirtualMachineId && !x.IsDeleted);
            if (row == null)
                return OrganizationDirectory.Fail(new VirtualMachineStatusDto(), HttpStatusCode.NotFound, VmNotFound);
            // Not caught: a fault from the agent leaves this method as InvalidOperationException
            // instead of a failed DTO.
            var state = OnHost(row.ServerId, host => host.GetVirtualMachineCurrentState(ToPDto(row)));
            return OrganizationDirectory.Ok(new VirtualMachineStatusDto { VirtualMachineId = row.Id, VirtualMachineState = (VirtualMachineStateDto)state });
        }

        // The agent's contract has no operation for these: the stand-in runs no guest, console or cluster.
        public VmWebConsoleTokenDto GetVMWebConsoleToken(int virtualMachineId) =>
            OnVirtualMachine(new VmWebConsoleTokenDto(), virtualMachineId, (host, vm) => new VmWebConsoleTokenDto { Token = host.GetVmWebConsoleToken(vm).Token });

        /// <summary>The guest administrator's password as the machine's host keeps it in its settings.</summary>
        public FetchMachinePasswordDto FetchMachinePassword(ServerRoleDto serverRoleSettings, VirtualMachineDto vmDetails, FetchMachinePasswordDto passwordDto) =>
            OnVirtualMachine(new FetchMachinePasswordDto(), vmDetails.VirtualMachineId, (host, vm) => new FetchMachinePasswordDto { PublicKeyUrl = passwordDto?.PublicKeyUrl, Password = host.GetVMSettings(vm).AdminPassword });

        /// <summary>The failover clusters' records (FailoverClusterTransaction), set by the container.</summary>
        public IFailoverClusterTransaction FailoverClusterTransaction { get; set; }

        /// <summary>
        /// Moves the machine to the server of another server role through its host (the cluster); in a failover
        /// cluster the move is recorded on the cluster's node of that server, which the server must be.
        /// </summary>
        public StatusDto ChangeVmServer(ChangeVmServerDto vmSearch, bool isFailover = false)
        {
            // Only live machine rows can be moved. The target is named by server role, whose
            // ServerId gives the server the machine goes to.
            var row = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.Id == vmSearch.VirtualMachineId && !x.IsDeleted);
            if (row == null)
                return Status(HttpStatusCode.NotFound, VmNotFound);
            var role = new UnitOfWork().Repository<ServerRoleSetting>().FirstOrDefault(x => x.Id == vmSearch.ServerRoleId);
            var target = role == null ? null : new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == role.ServerId);
            // A missing role and a role whose server row is gone both answer the same NotFound.
            if (target == null)
                return Status(HttpStatusCode.NotFound, "Server role not found");
            // The node is looked up whether or not isFailover is set, but only a failover move
            // requires one.
            var node = new UnitOfWork().Repository<ClusterNode>().FirstOrDefault(x => x.ServerId == target.Id);
            if (isFailover && node == null)
                return Status(HttpStatusCode.BadRequest, "The server of the server role is not a node of a failover cluster");
            try
            {
                // The move is asked of the host the machine is on now (row.ServerId), naming the
                // target by its server Name; nothing is written if that host refuses.
                OnHost(row.ServerId, host => host.ChangeVmNodeManually(new VirtualMachineNodeMovePDto { VirtualMachine = ToPDto(row), TargetNode = target.Name }));
            }
            catch (InvalidOperationException e)
            {
                return Status(HttpStatusCode.BadRequest, e.Message);
            }
            // With isFailover the cluster record is written through FailoverClusterTransaction,
            // which must then be set; its ClusterNodeId is the node found above.
            if (isFailover)
                FailoverClusterTransaction.ChangeVmNodeManually(new ChangeVmServerDto { VirtualMachineId = row.Id, ServerId = target.Id, ClusterNodeId = node.ClusterNodeId, VmServerRoleId = row.VmServerRoleId });
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<VirtualMachine>();
                // The row is read again inside this scope, by id alone, before its role and server
                // are changed to the target's.
                row = repository.FirstOrDefault(x => x.Id == vmSearch.VirtualMachineId);
                row.ServerRoleId = vmSearch.ServerRoleId;
                row.ServerId = target.Id;
                repository.Update(row);
                scope.Complete();
            }
            // Success carries no message.
            return Status(HttpStatusCode.OK, null);
        }

        /// <summary>
        /// Each of these members throws NotSupportedException from NoOperation when called and
        /// never returns a value, so callers get an exception instead of a failed StatusDto.
        /// </summary>
        public StatusDto DoTransactionEx(string operationName, int virtualMachineId, VirtualizationServerRole virtualizationServerRoleSettings) => throw NoOperation(nameof(DoTransactionEx));

        public StatusDto RemoveMachineFromFOC(FailoverCluster foc, int vmId) => throw NoOperation(nameof(RemoveMachineFromFOC));

        public double GetVmDiskUsage(string virtualizationServerType, string vmName, string vmRootPath, string vhdPath, string serverIp, VirtualizationServerRole virServerRoleSettings = null) => throw NoOperation(nameof(GetVmDiskUsage));

        public FileFoldersDto GetSubFoldersStructure(int serverRoleId, FileFolderSearchDto fileFolderDto) => throw NoOperation(nameof(GetSubFoldersStructure));

        public FileFoldersDto GetRootDatastores(string serverIp, int serverRoleId, int serverId = 0) => throw NoOperation(nameof(GetRootDatastores));

        public ServerDto GetFailOverClusterEndpointSettings(FailoverCluster failoverClusterSetting) => throw NoOperation(nameof(GetFailOverClusterEndpointSettings));

        public StatusDto CalculateVmResourceStats() => throw NoOperation(nameof(CalculateVmResourceStats));

        /// <summary>
        /// Removes the finished queued operations (completed, failed, reverted or cancelled) queued more than
        /// CleanUpOperationsAfterDays ago (0 when unset), with their jobs.
        /// </summary>
        public StatusDto CleanUpOperations()
        {
            // A missing or unparsable setting gives 0 days, and the cutoff is then now, so every
            // finished operation queued up to this moment is removed; with 30 the cutoff is 30
            // days before now, in UTC.
            var days = int.TryParse(System.Configuration.ConfigurationManager.AppSettings["CleanUpOperationsAfterDays"], out var value) ? value : 0;
            var before = DateTime.UtcNow.AddDays(-days);
            // The status enum values are turned into ints so the list can be compared with the int
            // StatusId column in the query.
            var finished = new[] { BRARENEX.Common.Constants.QueuedOperationStatus.Completed, BRARENEX.Common.Constants.QueuedOperationStatus.Failed, BRARENEX.Common.Constants.QueuedOperationStatus.Reverted, BRARENEX.Common.Constants.QueuedOperationStatus.Cancelled }.Select(x => (int)x).ToList();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Queued operations in other statuses are never touched, whatever their age;
                // ToList reads every match before any delete.
                var operations = uow.Repository<QueuedOperation>().Where(x => finished.Contains(x.StatusId) && x.DateQueuedUtc <= before).ToList();
                foreach (var operation in operations)
                {
                    // Each operation's jobs are deleted before the operation itself, so no job row
                    // is left pointing at a removed operation.
                    foreach (var job in uow.Repository<OperationJobs>().Where(j => j.QueuedOperationId == operation.Id).ToList())
                        uow.Repository<OperationJobs>().Delete(job);
                    uow.Repository<QueuedOperation>().Delete(operation);
                }
                scope.Complete();
                // The message counts operations only, not their jobs; three removed gives "3
                // finished queued operation(s) removed".
                return Status(HttpStatusCode.OK, operations.Count + " finished queued operation(s) removed");
            }
        }

        /// <summary>
        /// Builds the message from the member's name, so GetVmDiskUsage gives "GetVmDiskUsage has
        /// no operation in the virtualization agent's contract".
        /// </summary>
        private static NotSupportedException NoOperation(string name) => new NotSupportedException(name + " has no operation in the virtualization agent's contract");

        #endregion
}
}
