/*
 * Forwards virtualization requests (VM lifecycle, snapshots, switches, data stores, metering,
 * failover and console tokens) to the agent through one VirtualizationServiceClient held in
 * _client. ConnectTo must run before any forwarding method, because _client starts null and every
 * forwarding method dereferences it. The methods that throw NotSupportedException never touch the
 * client, so they fail the same way whether connected or not. Each forwarding call passes its
 * argument unchanged and returns the client's reply, with no retry, caching or catching, so
 * transport and service exceptions reach the caller. Dispose hands the current client to
 * AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.VirtualizationService;
using VirtualizationIO = BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Virtualization endpoint for a Hyper-V server: each operation the agent's IVirtualizationService holds calls it;
    /// the others have no operation there and are refused.
    /// </summary>
    public class WinVirtualizationEndpoint : IVirtualizationEndpoint, IDisposable
    {
        /// <summary>
        /// The one client every forwarding method uses. It is null until ConnectTo builds it and is
        /// replaced only when AgentConnection.NeedsNew says so, so one instance serves many calls.
        /// </summary>
        VirtualizationServiceClient _client;
        /// <summary>
        /// Holds the detail passed to the most recent ConnectTo. Only CheckFailoverConnectivity
        /// reads it, and it sends the detail to the agent as its argument.
        /// </summary>
        ServiceDetailDto _serviceDetail;

        /// <summary>Opens the client to the agent at the address in serviceDetail, replacing a faulted or closed one.</summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // Stored before the client check, so it is updated on every call even when the
            // existing client is kept.
            _serviceDetail = serviceDetail;
            // When NeedsNew returns false the current client stays, so a serviceDetail with a
            // different address does not move the connection, although _serviceDetail above has
            // already changed. The string "VirtualizationService" goes to Address together with
            // serviceDetail to form the new client's address.
            if (AgentConnection.NeedsNew(_client))
                _client = new VirtualizationServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "VirtualizationService"));
        }

        /// <summary>
        /// Like the other forwarding methods, this passes the DTO as it is and returns the agent's
        /// status object. If ConnectTo was never called, _client is null and this raises
        /// NullReferenceException.
        /// </summary>
        public VirtualMachineOperationsStatusPDto CreateVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.CreateVirtualMachine(virtualMachinePDto);
        }

        public VirtualMachineOperationsStatusPDto DeleteVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.DeleteVirtualMachine(virtualMachinePDto);
        }

        /// <summary>
        /// The server checked is the one described in serverPDto; nothing here ties it to the
        /// serviceDetail given to ConnectTo.
        /// </summary>
        public StatusPDto CheckConnection(VirtualizationServerPDto serverPDto)
        {
            return _client.CheckConnection(serverPDto);
        }

        public VirtualMachineListPDto ListVirtualMachines(VirtualizationServerPDto serverPDto)
        {
            return _client.ListVirtualMachines(serverPDto);
        }

        public VirtualSwitchListPDto ListVirtualSwitches(VirtualizationServerPDto serverPDto)
        {
            return _client.ListVirtualSwitches(serverPDto);
        }

        public VHDDetails GetVhdDetails(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.GetVhdDetails(virtualMachinePDto);
        }

        /// <summary>
        /// Throws for every input, including null, before reading _client. Callers get no status
        /// object and must handle NotSupportedException.
        /// </summary>
        public VirtualMachineOperationsStatusPDto CopyVhd(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("CopyVhd has no operation in the agent's VirtualizationService contract");
        }

        public VirtualMachineOperationsStatusPDto ExpandVirtualHardDisk(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("ExpandVirtualHardDisk has no operation in the agent's VirtualizationService contract");
        }

        public VirtualMachineOperationsStatusPDto StartVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.StartVirtualMachine(virtualMachinePDto);
        }

        /// <summary>
        /// Throws NotSupportedException, so this endpoint does no start-up waiting; only
        /// StartVirtualMachine and GetVirtualMachineCurrentState reach the agent for start-related
        /// work.
        /// </summary>
        public StatusPDto WaitForMachineStart(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("WaitForMachineStart has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto ConfirmCommunication(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("ConfirmCommunication has no operation in the agent's VirtualizationService contract");
        }

        public VirtualMachineOperationsStatusPDto UpdateVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.UpdateVirtualMachine(virtualMachinePDto);
        }

        public StatusPDto SetupVirtualMachineConfigurations(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("SetupVirtualMachineConfigurations has no operation in the agent's VirtualizationService contract");
        }

        public VirtualMachineOperationsStatusPDto PauseVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.PauseVirtualMachine(virtualMachinePDto);
        }

        public VirtualMachineOperationsStatusPDto ResumeVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.ResumeVirtualMachine(virtualMachinePDto);
        }

        public VirtualMachineOperationsStatusPDto ShutDownVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.ShutDownVirtualMachine(virtualMachinePDto);
        }

        public VirtualMachineOperationsStatusPDto RestartVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.RestartVirtualMachine(virtualMachinePDto);
        }

        public VirtualMachineOperationsStatusPDto ApplyVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.ApplyVirtualMachineSnapshot(virtualMachinePDto);
        }

        public VirtualMachineSnapshot CreateVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.CreateVirtualMachineSnapshot(virtualMachinePDto);
        }

        public StatusPDto DeleteVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.DeleteVirtualMachineSnapshot(virtualMachinePDto);
        }

        public VirtualMachineSnapshotsListPDto ListVirtualMachineSnapshots(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.ListVirtualMachineSnapshots(virtualMachinePDto);
        }

        /// <summary>
        /// The three IP-address operations all throw before using their arguments, so none of the
        /// server, address or guest-OS values are checked or sent.
        /// </summary>
        public StatusPDto AddIpAddress(VirtualizationServerPDto virtualizationServerPDto, VmIpAddressesPDto ipAddressesPDto, VirtualMachineGuestOS guestOsInfo)
        {
            throw new NotSupportedException("AddIpAddress has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto DeleteIpAddress(VirtualizationServerPDto virtualizationServerPDto, VmIpAddressesPDto ipAddressesPDto, VirtualMachineGuestOS guestOsInfo)
        {
            throw new NotSupportedException("DeleteIpAddress has no operation in the agent's VirtualizationService contract");
        }

        public VmIpAddressesPDto GetIpAddresses(VirtualizationServerPDto virtualizationServerPDto, string virtualMachineId)
        {
            throw new NotSupportedException("GetIpAddresses has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto CheckJobStatus(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("CheckJobStatus has no operation in the agent's VirtualizationService contract");
        }

        /// <summary>
        /// Returns the state value the client produces; nothing here maps or validates it.
        /// </summary>
        public VirtualMachineState GetVirtualMachineCurrentState(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.GetVirtualMachineCurrentState(virtualMachinePDto);
        }

        public StatusPDto ChangePassword(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.ChangePassword(virtualMachinePDto);
        }

        public StatusPDto SetVLanId(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.SetVLanId(virtualMachinePDto);
        }

        public VirtualMachinePDto GetVMSettings(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.GetVMSettings(virtualMachinePDto);
        }

        public VirtualMachinePDto GetVMSettingsByMachineName(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("GetVMSettingsByMachineName has no operation in the agent's VirtualizationService contract");
        }

        public DataStoreListPDto ListDataStores(VirtualizationServerPDto serverPDto)
        {
            return _client.ListDataStores(serverPDto);
        }

        public FileFoldersPDto GetSubFolderStructure(VirtualMachinePDto virtualMachinePDto, FileFolderPDto fileFolderPDto)
        {
            throw new NotSupportedException("GetSubFolderStructure has no operation in the agent's VirtualizationService contract");
        }

        public FileFoldersPDto GetRootFolders(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("GetRootFolders has no operation in the agent's VirtualizationService contract");
        }

        public DataStoreFolderPDto GetFolderSize(DataStoreFolderPDto dataStoreFolderPDto)
        {
            throw new NotSupportedException("GetFolderSize has no operation in the agent's VirtualizationService contract");
        }

        /// <summary>
        /// Takes its own input DTO rather than a VirtualMachinePDto and forwards it unchanged.
        /// </summary>
        public VirtualMachineThumbnailPDto GetVmThumbnailImage(VirtualMachineThumbnailInputPDto thumbnailDto)
        {
            return _client.GetVmThumbnailImage(thumbnailDto);
        }

        public VirtualMachineOperationsStatusPDto UploadTemplate(UploadOsTemplatePDto input)
        {
            throw new NotSupportedException("UploadTemplate has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto EnableResourceMetering(VmMeteringPDto vmMeteringPDto)
        {
            throw new NotSupportedException("EnableResourceMetering has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto DisableResourceMetering(VmMeteringPDto vmMeteringPDto)
        {
            throw new NotSupportedException("DisableResourceMetering has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto ResetResourceMetering(VmMeteringPDto vmMeteringPDto)
        {
            throw new NotSupportedException("ResetResourceMetering has no operation in the agent's VirtualizationService contract");
        }

        /// <summary>
        /// The return type is reached through the VirtualizationIO alias. Metering can be read
        /// here, but enabling, disabling and resetting it throw NotSupportedException, so whatever
        /// the agent reports is not started or cleared through this class.
        /// </summary>
        public VirtualizationIO.VmResourceStatsPDto CalculateResourceMetering(VmMeteringPDto vmMeteringPDto)
        {
            return _client.CalculateResourceMetering(vmMeteringPDto);
        }

        public StatusPDto ChangeVmMacAddress(VmMacAddressPDto vmMacAddressPDto)
        {
            throw new NotSupportedException("ChangeVmMacAddress has no operation in the agent's VirtualizationService contract");
        }

        public VirtualMachineOperationsStatusPDto PowerOffVirtualMachine(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.PowerOffVirtualMachine(virtualMachinePDto);
        }

        /// <summary>
        /// The only operation with no parameter: it sends the _serviceDetail stored by the last
        /// ConnectTo. If ConnectTo was never called, _client is null and the call throws
        /// NullReferenceException.
        /// </summary>
        public StatusPDto CheckFailoverConnectivity()
        {
            return _client.CheckFailoverConnectivity(_serviceDetail);
        }

        public virtualMachineOwnerPDto GetMachineOwner(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.GetMachineOwner(virtualMachinePDto);
        }

        /// <summary>
        /// Joining and leaving the cluster are refused, while ChangeVmNodeManually and
        /// GetMachineOwner are forwarded.
        /// </summary>
        public StatusPDto AddVirtualMachineToFailover(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("AddVirtualMachineToFailover has no operation in the agent's VirtualizationService contract");
        }

        public StatusPDto RemoveMachineFromCluster(VirtualMachinePDto virtualMachinePDto)
        {
            throw new NotSupportedException("RemoveMachineFromCluster has no operation in the agent's VirtualizationService contract");
        }

        /// <summary>
        /// The result is the client's return value; this method neither changes the argument nor
        /// returns it itself.
        /// </summary>
        public VirtualMachineNodeMovePDto ChangeVmNodeManually(VirtualMachineNodeMovePDto virtualMachinePDto)
        {
            return _client.ChangeVmNodeManually(virtualMachinePDto);
        }

        public ActiveNodePDto GetActiveNode(ActiveNodePDto activeNodePDto)
        {
            throw new NotSupportedException("GetActiveNode has no operation in the agent's VirtualizationService contract");
        }

        public VmWebConsoleTokenPDto GetVmWebConsoleToken(VirtualMachinePDto virtualMachinePDto)
        {
            return _client.GetVmWebConsoleToken(virtualMachinePDto);
        }

        /// <summary>
        /// Passes _client to AgentConnection.Release without clearing the field, so the endpoint
        /// still holds the reference afterwards. A later ConnectTo asks NeedsNew whether to build
        /// another.
        /// </summary>
        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
