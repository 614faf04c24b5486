// The Hyper-V agent's service contract, written as the other agents' contracts are: the operations
// that WinVirtualizationEndpoint calls, synchronous, at http://tempuri.org/.
namespace BRARENEX.Provisioning.Endpoints.VirtualizationService {

    /// <summary>
    /// ConfigurationName is the name a config file uses to refer to this contract. No Namespace is
    /// set here, so the contract uses the WCF default namespace, which is the same prefix every
    /// Action string below starts with. VirtualizationServiceClient implements this interface by
    /// forwarding each call. The agent must expose matching contract names and actions, or its
    /// dispatcher cannot route the messages.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="VirtualizationService.IVirtualizationService")]
    public interface IVirtualizationService {

        /// <summary>
        /// Each operation is request-reply because IsOneWay is left at false, so the caller blocks
        /// until a reply, a fault or the binding's timeout. The service picks the operation by the
        /// explicit Action string, so a mismatch with the agent's own contract fails with an
        /// action-not-supported fault. CheckConnection takes the server DTO rather than a machine
        /// DTO and answers with the plain StatusPDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/CheckConnection", ReplyAction="http://tempuri.org/IVirtualizationService/CheckConnectionResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckConnection(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto);

        /// <summary>
        /// Create sends the whole VirtualMachinePDto as the request body. Its reply uses
        /// VirtualMachineOperationsStatusPDto, which is shared with Delete, the six power
        /// operations, ApplyVirtualMachineSnapshot and UpdateVirtualMachine.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/CreateVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/CreateVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto CreateVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// There is no separate identifier parameter, so whatever selects the machine to delete
        /// travels inside the same DTO type that Create uses.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/DeleteVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/DeleteVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto DeleteVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The operation is scoped to a server and takes the server DTO, like CheckConnection,
        /// ListVirtualSwitches and ListDataStores. Its result is a dedicated list DTO, not a
        /// status.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ListVirtualMachines", ReplyAction="http://tempuri.org/IVirtualizationService/ListVirtualMachinesResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineListPDto ListVirtualMachines(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto);

        /// <summary>
        /// Start, ShutDown, Restart, Pause, Resume and PowerOff have identical parameter and return
        /// types, so the compiler cannot tell them apart. Only each Action string decides which
        /// remote operation the agent runs.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/StartVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/StartVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto StartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Same shape as StartVirtualMachine, and it is dispatched only by its own Action and
        /// ReplyAction pair.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ShutDownVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/ShutDownVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ShutDownVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Same shape as the other power operations. The reply is a
        /// VirtualMachineOperationsStatusPDto deserialized from the agent's response message.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/RestartVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/RestartVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto RestartVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Same shape as the other power operations. Pause and Resume are separate contract
        /// operations with distinct actions.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/PauseVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/PauseVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto PauseVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Same shape as PauseVirtualMachine, and it is dispatched only by its own Action string.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ResumeVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/ResumeVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ResumeVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// PowerOff is a contract operation distinct from ShutDownVirtualMachine, with its own
        /// Action, although both take and return the same types.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/PowerOffVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/PowerOffVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto PowerOffVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Unlike the other snapshot calls, this returns a VirtualMachineSnapshot object directly
        /// instead of a status DTO. The caller therefore gets snapshot data back rather than an
        /// operation status.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/CreateVirtualMachineSnapshot", ReplyAction="http://tempuri.org/IVirtualizationService/CreateVirtualMachineSnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineSnapshot CreateVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Applying a snapshot reports back with the same operation-status type as the power and
        /// lifecycle calls. The snapshot to apply is carried inside the VirtualMachinePDto.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ApplyVirtualMachineSnapshot", ReplyAction="http://tempuri.org/IVirtualizationService/ApplyVirtualMachineSnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto ApplyVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Deleting a snapshot answers with the plain StatusPDto, unlike DeleteVirtualMachine,
        /// which returns VirtualMachineOperationsStatusPDto. Callers must handle the two reply
        /// types separately.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/DeleteVirtualMachineSnapshot", ReplyAction="http://tempuri.org/IVirtualizationService/DeleteVirtualMachineSnapshotResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto DeleteVirtualMachineSnapshot(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The input is a single machine DTO, so the list is scoped to one machine rather than to a
        /// server.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ListVirtualMachineSnapshots", ReplyAction="http://tempuri.org/IVirtualizationService/ListVirtualMachineSnapshotsResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineSnapshotsListPDto ListVirtualMachineSnapshots(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The reply is the VirtualMachineState type itself, not a status wrapper around it.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetVirtualMachineCurrentState", ReplyAction="http://tempuri.org/IVirtualizationService/GetVirtualMachineCurrentStateResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineState GetVirtualMachineCurrentState(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The same DTO type goes in and comes out. The reply is a new instance built from the
        /// response message, so the caller's argument object is not updated in place.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetVMSettings", ReplyAction="http://tempuri.org/IVirtualizationService/GetVMSettingsResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto GetVMSettings(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The request is a VirtualMachinePDto and the reply is the plain StatusPDto, so no machine
        /// data comes back with the result.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ChangePassword", ReplyAction="http://tempuri.org/IVirtualizationService/ChangePasswordResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto ChangePassword(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Update shares its input type with Create and its reply type with the lifecycle
        /// operations.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/UpdateVirtualMachine", ReplyAction="http://tempuri.org/IVirtualizationService/UpdateVirtualMachineResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto UpdateVirtualMachine(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Setting the VLAN id uses the machine DTO and a plain StatusPDto reply, like
        /// ChangePassword.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/SetVLanId", ReplyAction="http://tempuri.org/IVirtualizationService/SetVLanIdResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto SetVLanId(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// This is the only operation that takes a ServiceDetailDto, so its input is not tied to a
        /// server or machine DTO.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/CheckFailoverConnectivity", ReplyAction="http://tempuri.org/IVirtualizationService/CheckFailoverConnectivityResponse")]
        BRARENEX.Common.Provisioning.Dtos.StatusPDto CheckFailoverConnectivity(BRARENEX.Common.Provisioning.Dtos.ServiceDetailDto serviceDetail);

        /// <summary>
        /// The operation is server-scoped and returns a list DTO, following the same pattern as
        /// ListVirtualMachines.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ListVirtualSwitches", ReplyAction="http://tempuri.org/IVirtualizationService/ListVirtualSwitchesResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualSwitchListPDto ListVirtualSwitches(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto);

        /// <summary>
        /// The operation is server-scoped and returns a list DTO, following the same pattern as
        /// ListVirtualSwitches.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ListDataStores", ReplyAction="http://tempuri.org/IVirtualizationService/ListDataStoresResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.DataStoreListPDto ListDataStores(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualizationServerPDto serverPDto);

        /// <summary>
        /// The thumbnail request has its own input type, VirtualMachineThumbnailInputPDto, instead
        /// of the machine DTO used by most operations.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetVmThumbnailImage", ReplyAction="http://tempuri.org/IVirtualizationService/GetVmThumbnailImageResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineThumbnailPDto GetVmThumbnailImage(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineThumbnailInputPDto thumbnailDto);

        /// <summary>
        /// The machine DTO goes in and a VmWebConsoleTokenPDto comes back. No other operation
        /// returns that type.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetVmWebConsoleToken", ReplyAction="http://tempuri.org/IVirtualizationService/GetVmWebConsoleTokenResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VmWebConsoleTokenPDto GetVmWebConsoleToken(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// Both the input and the result types come from different namespaces than the other
        /// operations. The result type lives under the IO.VirtualizationIO namespace.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/CalculateResourceMetering", ReplyAction="http://tempuri.org/IVirtualizationService/CalculateResourceMeteringResponse")]
        BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO.VmResourceStatsPDto CalculateResourceMetering(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VmMeteringPDto vmMeteringPDto);

        /// <summary>
        /// The machine DTO goes in and a VHDDetails object comes back directly, without a status
        /// wrapper.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetVhdDetails", ReplyAction="http://tempuri.org/IVirtualizationService/GetVhdDetailsResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VHDDetails GetVhdDetails(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);

        /// <summary>
        /// The same VirtualMachineNodeMovePDto type is both the request and the reply. As with
        /// GetVMSettings, the reply is a fresh deserialized instance.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/ChangeVmNodeManually", ReplyAction="http://tempuri.org/IVirtualizationService/ChangeVmNodeManuallyResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineNodeMovePDto ChangeVmNodeManually(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineNodeMovePDto virtualMachinePDto);

        /// <summary>
        /// The return type name starts with a lowercase letter. It is used exactly as declared, and
        /// any rename must match the DTO assembly.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IVirtualizationService/GetMachineOwner", ReplyAction="http://tempuri.org/IVirtualizationService/GetMachineOwnerResponse")]
        BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.virtualMachineOwnerPDto GetMachineOwner(BRARENEX.Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto virtualMachinePDto);
    }
}
