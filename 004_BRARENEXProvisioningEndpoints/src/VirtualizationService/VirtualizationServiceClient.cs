/*
 * VirtualizationServiceClient lets the provisioning side call the Hyper-V agent by forwarding
 * every operation of the contract to a WCF channel. ClientBase builds that channel from the
 * binding and endpoint address given to the constructor. Each method hands its argument unchanged
 * to base.Channel and returns the deserialized reply unchanged. None of them catch anything, so
 * communication, timeout and fault exceptions reach the caller as thrown. One instance holds one
 * channel, and the caller owns closing or aborting it.
 */
namespace BRARENEX.Provisioning.Endpoints.VirtualizationService {

    /// <summary>
    /// The class implements the same interface it wraps, so code typed against
    /// IVirtualizationService can take this client or any other implementation. A channel that has
    /// faulted cannot be reused, so the caller must replace the whole client.
    /// </summary>
    public class VirtualizationServiceClient : System.ServiceModel.ClientBase<IVirtualizationService>, IVirtualizationService {

        /// <summary>
        /// This is the only constructor, so every instance needs an explicit binding and address
        /// from its caller. No endpoint is looked up by configuration name from a config file.
        /// </summary>
        public VirtualizationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnection(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto) {
            // The first access to Channel opens the channel factory and creates the channel. Later
            // calls on the same instance reuse that channel.
            return base.Channel.CheckConnection(serverPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto CreateVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // The call blocks until the agent replies or the binding's send timeout expires. Any
            // exception propagates as thrown.
            return base.Channel.CreateVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto DeleteVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a plain pass-through. Whether the machine is found and deleted is decided by
            // the agent and reported only in the returned status.
            return base.Channel.DeleteVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineListPDto ListVirtualMachines(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto) {
            // An empty or null list comes back exactly as the agent sent it, with no substitution
            // here.
            return base.Channel.ListVirtualMachines(serverPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto StartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This and the five power methods that follow differ only in which channel operation
            // they invoke.
            return base.Channel.StartVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ShutDownVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // Like every method here, this forwards to the channel with the same argument and
            // returns its reply.
            return base.Channel.ShutDownVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto RestartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through. It adds no retry, so one failed restart surfaces once
            // to the caller.
            return base.Channel.RestartVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto PauseVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's PauseVirtualMachine.
            return base.Channel.PauseVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ResumeVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's ResumeVirtualMachine.
            return base.Channel.ResumeVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto PowerOffVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's PowerOffVirtualMachine.
            return base.Channel.PowerOffVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineSnapshot CreateVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // The snapshot object is returned exactly as deserialized from the reply.
            return base.Channel.CreateVirtualMachineSnapshot(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ApplyVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through. The outcome of applying the snapshot is read from the
            // returned status object.
            return base.Channel.ApplyVirtualMachineSnapshot(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's DeleteVirtualMachineSnapshot.
            return base.Channel.DeleteVirtualMachineSnapshot(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineSnapshotsListPDto ListVirtualMachineSnapshots(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's ListVirtualMachineSnapshots.
            return base.Channel.ListVirtualMachineSnapshots(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineState GetVirtualMachineCurrentState(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's GetVirtualMachineCurrentState.
            return base.Channel.GetVirtualMachineCurrentState(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto GetVMSettings(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // The returned settings DTO is a separate object from the argument passed in.
            return base.Channel.GetVMSettings(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangePassword(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // The DTO is serialized as-is into the request. Nothing here inspects or alters its
            // contents.
            return base.Channel.ChangePassword(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto UpdateVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's UpdateVirtualMachine.
            return base.Channel.UpdateVirtualMachine(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto SetVLanId(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's SetVLanId.
            return base.Channel.SetVLanId(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckFailoverConnectivity(BRARENEX.Common.Provisioning.Dtos.ServiceDetailDto serviceDetail) {
            // This is a pure pass-through to the channel's CheckFailoverConnectivity.
            return base.Channel.CheckFailoverConnectivity(serviceDetail);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualSwitchListPDto ListVirtualSwitches(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto) {
            // This is a pure pass-through to the channel's ListVirtualSwitches.
            return base.Channel.ListVirtualSwitches(serverPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.DataStoreListPDto ListDataStores(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto) {
            // This is a pure pass-through to the channel's ListDataStores.
            return base.Channel.ListDataStores(serverPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineThumbnailPDto GetVmThumbnailImage(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineThumbnailInputPDto thumbnailDto) {
            // This is a pure pass-through to the channel's GetVmThumbnailImage.
            return base.Channel.GetVmThumbnailImage(thumbnailDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VmWebConsoleTokenPDto GetVmWebConsoleToken(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's GetVmWebConsoleToken.
            return base.Channel.GetVmWebConsoleToken(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO.VmResourceStatsPDto CalculateResourceMetering(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VmMeteringPDto vmMeteringPDto) {
            // This is a pure pass-through to the channel's CalculateResourceMetering.
            return base.Channel.CalculateResourceMetering(vmMeteringPDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VHDDetails GetVhdDetails(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's GetVhdDetails.
            return base.Channel.GetVhdDetails(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineNodeMovePDto ChangeVmNodeManually(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineNodeMovePDto virtualMachinePDto) {
            // This is a pure pass-through. The reply object replaces the argument's type-equal
            // instance and does not modify it.
            return base.Channel.ChangeVmNodeManually(virtualMachinePDto);
        }

        public BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.virtualMachineOwnerPDto GetMachineOwner(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto) {
            // This is a pure pass-through to the channel's GetMachineOwner.
            return base.Channel.GetMachineOwner(virtualMachinePDto);
        }
    }
}
