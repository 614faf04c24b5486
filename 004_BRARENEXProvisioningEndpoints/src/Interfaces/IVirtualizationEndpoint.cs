/*
 * Declares the operations a caller uses to manage a virtualization host and its virtual machines.
 * These cover connecting, checking the host and listing its machines, switches and data stores,
 * and creating, configuring, powering, snapshotting and deleting machines. Further calls handle
 * disk images, IP and MAC addresses, resource metering, failover membership and node placement.
 * Host-wide calls take a VirtualizationServerPDto and per-machine calls take a VirtualMachinePDto.
 * Calls that change a machine mostly answer with StatusPDto or VirtualMachineOperationsStatusPDto.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using VirtualizationIO = BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Extends IDisposable, so whoever obtains an implementation is responsible for disposing it
    /// once the calls are done.
    /// </summary>
    public interface IVirtualizationEndpoint : IDisposable
    {
        /// <summary>
        /// Returns nothing, so any connection made from the service details can only live inside
        /// the implementing instance, not in a value handed back to the caller.
        /// </summary>
        void ConnectTo(ServiceDetailDto serviceDetail);
        VirtualMachineOperationsStatusPDto CreateVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto DeleteVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// Takes a server DTO rather than ServiceDetailDto and reports the outcome as a StatusPDto.
        /// </summary>
        StatusPDto CheckConnection(VirtualizationServerPDto serverPDto);
        VirtualMachineListPDto ListVirtualMachines(VirtualizationServerPDto serverPDto);
        VirtualSwitchListPDto ListVirtualSwitches(VirtualizationServerPDto serverPDto);
        VHDDetails GetVhdDetails(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto CopyVhd(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto ExpandVirtualHardDisk(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto StartVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// This call and ConfirmCommunication report a plain StatusPDto, unlike the power
        /// operations around them, which return VirtualMachineOperationsStatusPDto.
        /// </summary>
        StatusPDto WaitForMachineStart(VirtualMachinePDto virtualMachinePDto);
        StatusPDto ConfirmCommunication(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto UpdateVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        StatusPDto SetupVirtualMachineConfigurations(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto PauseVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto ResumeVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto ShutDownVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto RestartVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineOperationsStatusPDto ApplyVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// Returns the snapshot object itself, while applying and deleting a snapshot return only a
        /// status.
        /// </summary>
        VirtualMachineSnapshot CreateVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto);
        StatusPDto DeleteVirtualMachineSnapshot(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineSnapshotsListPDto ListVirtualMachineSnapshots(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// The guest OS information is passed as its own argument next to the server and the
        /// address set, and DeleteIpAddress takes the same three inputs.
        /// </summary>
        StatusPDto AddIpAddress(VirtualizationServerPDto virtualizationServerPDto, VmIpAddressesPDto ipAddressesPDto, VirtualMachineGuestOS guestOsInfo);
        StatusPDto DeleteIpAddress(VirtualizationServerPDto virtualizationServerPDto, VmIpAddressesPDto ipAddressesPDto, VirtualMachineGuestOS guestOsInfo);
        /// <summary>
        /// Identifies the machine by a plain string id instead of a VirtualMachinePDto.
        /// </summary>
        VmIpAddressesPDto GetIpAddresses(VirtualizationServerPDto virtualizationServerPDto, string virtualMachineId);
        StatusPDto CheckJobStatus(VirtualMachinePDto virtualMachinePDto);
        VirtualMachineState GetVirtualMachineCurrentState(VirtualMachinePDto virtualMachinePDto);
        StatusPDto ChangePassword(VirtualMachinePDto virtualMachinePDto);
        StatusPDto SetVLanId(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// Both settings lookups take and return a VirtualMachinePDto, so the result comes back as
        /// the same type that was sent.
        /// </summary>
        VirtualMachinePDto GetVMSettings(VirtualMachinePDto virtualMachinePDto);
        VirtualMachinePDto GetVMSettingsByMachineName(VirtualMachinePDto virtualMachinePDto);
        DataStoreListPDto ListDataStores(VirtualizationServerPDto serverPDto);
        FileFoldersPDto GetSubFolderStructure(VirtualMachinePDto virtualMachinePDto, FileFolderPDto fileFolderPDto);
        FileFoldersPDto GetRootFolders(VirtualMachinePDto virtualMachinePDto);
        DataStoreFolderPDto GetFolderSize(DataStoreFolderPDto dataStoreFolderPDto);
        VirtualMachineThumbnailPDto GetVmThumbnailImage(VirtualMachineThumbnailInputPDto thumbnailDto);
        VirtualMachineOperationsStatusPDto UploadTemplate(UploadOsTemplatePDto input);
        StatusPDto EnableResourceMetering(VmMeteringPDto vmMeteringPDto);
        StatusPDto DisableResourceMetering(VmMeteringPDto vmMeteringPDto);
        StatusPDto ResetResourceMetering(VmMeteringPDto vmMeteringPDto);
        /// <summary>
        /// The VirtualizationIO alias names the namespace of the returned stats type explicitly.
        /// </summary>
        VirtualizationIO.VmResourceStatsPDto CalculateResourceMetering(VmMeteringPDto vmMeteringPDto);
        StatusPDto ChangeVmMacAddress(VmMacAddressPDto vmMacAddressPDto);
        VirtualMachineOperationsStatusPDto PowerOffVirtualMachine(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// Takes no arguments, so whatever failover target it checks is not supplied per call.
        /// </summary>
        StatusPDto CheckFailoverConnectivity();
        virtualMachineOwnerPDto GetMachineOwner(VirtualMachinePDto virtualMachinePDto);
        StatusPDto AddVirtualMachineToFailover(VirtualMachinePDto virtualMachinePDto);
        StatusPDto RemoveMachineFromCluster(VirtualMachinePDto virtualMachinePDto);
        /// <summary>
        /// Takes and returns a VirtualMachineNodeMovePDto, so the move result comes back in the
        /// same type as the request.
        /// </summary>
        VirtualMachineNodeMovePDto ChangeVmNodeManually(VirtualMachineNodeMovePDto virtualMachinePDto);
        ActiveNodePDto GetActiveNode(ActiveNodePDto activeNodePDto);
        VmWebConsoleTokenPDto GetVmWebConsoleToken(VirtualMachinePDto virtualMachinePDto);
    }
}
