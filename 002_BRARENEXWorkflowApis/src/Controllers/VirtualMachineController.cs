using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.UI;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.DAL.Repositories;
using BRARENEX.Workflow.Amazon.Interfaces;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.MapperConfigurations;
using BRARENEX.Workflow.Apis.Models.CResource;
using BRARENEX.Workflow.Apis.Models.IO.VirtualizationIO;
using BRARENEX.Workflow.Apis.Models.Ldap;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Rbac;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.Server;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;
using BRARENEX.Workflow.Apis.ThumbnailGenerator;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BRARENEX.Workflow.Apis.Controllers
{
    #region Controller Summary

    /// <Summary>
    /// The Application Controller class  contains methods that can be executed by the HTTP request.
    /// This class is used to List all Virtual machine details for All servers, Update VM settings for Hyper-V and VmWare,
    /// Get virtual machine details based on the server type, 
    /// Change Operation states (Start, Stop, Reboot,Pause, ShutDown, PowerOff, Resume ) for Hyper-V and VmWare.
    /// Note: This class is inherited from the BaseController class those in turn is inherited from the ApiController
    /// </Summary>

    #endregion

    [ValidateRights]
    [RoutePrefix("virtualization/virtual-machines")]
    public class VirtualMachineController : BaseController
    {
        #region Private Variables
        /// <summary>
        /// Every dependency is assigned once in the constructor and never reassigned, so one
        /// controller instance keeps the same set of transactions for the whole request.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IOsTemplatesTransaction _osTemplatesTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        private readonly IClusterConfigurationsTransaction _clusterConfigurationTransaction;
        private readonly IProviderTransaction _providerTransaction;
        private readonly ICResourceTransaction _cResourceTransaction;
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IVLANTransaction _vLANTransaction;
        private readonly IFailoverClusterTransaction _failoverClusterTransaction;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor with parameters to initialize repository instances
        /// </summary>
        /// <param name="virtualizationServerTransaction"></param>
        /// <param name="clusterConfigurationTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="serversTransaction"></param>
        /// <param name="osTemplatesTransaction"></param>
        /// <param name="userTransaction"></param>
        /// <param name="emailHelperTransaction"></param>
        /// <param name="serverResourceTransaction"></param>
        /// <param name="queuedOperationTransaction"></param>
        /// <param name="providerTransaction"></param>
        /// <param name="cResourceTransaction"></param>
        /// <param name="customerSettingTransaction"></param>
        /// <param name="vLANTransaction"></param>
        /// <param name="failoverClusterTransaction"></param>
        public VirtualMachineController(IVirtualizationServerTransaction virtualizationServerTransaction,
            IClusterConfigurationsTransaction clusterConfigurationTransaction, IUserPermissionsTransaction userPermTransaction, IServersTransaction serversTransaction,
            IOsTemplatesTransaction osTemplatesTransaction, IUserTransaction userTransaction, IEmailHelperTransaction emailHelperTransaction,
            IServerResourcesReportTransaction serverResourceTransaction, IQueuedOperationTransaction queuedOperationTransaction, IProviderTransaction providerTransaction, ICResourceTransaction cResourceTransaction, ICustomerSettingTransaction customerSettingTransaction, IVLANTransaction vLANTransaction, IFailoverClusterTransaction failoverClusterTransaction)
        {
            // The container supplies all fourteen transactions. The constructor order differs from
            // the field order, so match them by name when adding or removing a dependency.
            _virtualizationServerTransaction = virtualizationServerTransaction;
            _userPermTransaction = userPermTransaction;
            _serversTransaction = serversTransaction;
            _osTemplatesTransaction = osTemplatesTransaction;
            _userTransaction = userTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _queuedOperationTransaction = queuedOperationTransaction;
            _clusterConfigurationTransaction = clusterConfigurationTransaction;
            _providerTransaction = providerTransaction;
            _cResourceTransaction = cResourceTransaction;
            _customerSettingTransaction = customerSettingTransaction;
            _vLANTransaction = vLANTransaction;
            _failoverClusterTransaction = failoverClusterTransaction;
        }
        #endregion

        /// <summary>The machine when the caller may see its owner's records, else null.</summary>
        private VirtualMachineDto Machine(int virtualMachineId)
        {
            var vm = _virtualizationServerTransaction.GetVirtualMachineDetails(virtualMachineId);
            return vm != null && Authorise(vm.OwnerId, SecurityActions.ViewUserRecord) ? vm : null;
        }

        /// <summary>
        ///     Gets the list of Resource entities
        /// </summary>
        /// <param name="input">input for create VM</param>
        /// <returns>Returns Resource list</returns>
        [Audit("VirtualMachines", "AddVirtualMachine", "", "input.DisplayName")]
        [HttpPost]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddVirtualMachine(AddVmDto input)
        {
            // The route is the bare prefix, so this POST shares "virtualization/virtual-machines"
            // with ListVirtualMachines and is told apart only by the HTTP verb. ValidateModel runs
            // before this body.
            input.UserId = input.UserId == 0 ? ApiUserId : input.UserId;
            if (!Authorise(input.UserId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);
            var serverRole = _serversTransaction.GetServerRoleDetails(input.ServerRoleId);
            if (!serverRole.Success)
                return RespondWithCode(serverRole);
            return RespondWithCode(_virtualizationServerTransaction.AddVirtualMachine(input, serverRole, true, false));
        }

        /// <summary>
        ///     Gets the list of Resource entities
        /// </summary>
        /// <param name="input">input for create VM</param>
        /// <returns>Returns Resource list</returns>
        [Audit("VirtualMachines", "ReinstallVirtualMachine", "", "input.DisplayName")]
        [HttpPost]
        [Route("re-install")]
        [ValidateModel]
        public HttpResponseMessage ReinstallVirtualMachine(ReinstallVmDto input)
        {
            // The literal "re-install" segment cannot clash with the id routes, because those only
            // match integers of at least 1.
            if (Machine(input.VirtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.ReinstallVirtualMachine(input));
        }

        /// <summary>
        ///     Update the virtual machine settings
        /// </summary>
        /// <param name="input">input for create VM</param>
        /// <param name="virtualMachineId">Virtual Machine Id for update VM</param>
        /// <returns>Returns HTTP response </returns>
        [Audit("VirtualMachines", "UpdateVirtualMachine", "", "")]
        [HttpPut]
        [Route("{virtualMachineId:int:min(1)}")]
        [ValidateModel]
        public HttpResponseMessage UpdateVirtualMachine(int virtualMachineId, UpdateVmDto input)
        {
            // The min(1) constraint means ids of 0 or below never reach this action and fall
            // through to no route at all. The audit entry records neither the id nor a name.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            input.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.UpdateVirtualMachine(_serversTransaction.GetServerRoleDetails(vm.ServerRoleId), input));
        }

        /// <summary>
        /// Reset VM Vlan
        /// </summary>
        /// <param name="virtualMachineId">VM Id to be updated</param>
        /// <param name="vLanDto">new Vlan</param>
        /// <returns>HTTP response</returns>

        [Audit("VirtualMachines", "UpdateVLan", "virtualMachineId", "")]
        [HttpPut]
        [Route("{virtualMachineId:int:min(1)}/vlan")]
        [ValidateModel]
        public HttpResponseMessage UpdateVLan(int virtualMachineId, UpdateVLanDto vLanDto)
        {
            // The audit attribute refers to the parameter "virtualMachineId" by name, so renaming
            // that parameter would leave the audit string pointing at nothing.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            vLanDto.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.UpdateVLanId(vLanDto));
        }

        /// <summary>
        ///     Gets 'virtual machine' List based on the specified platform type and Hyper-V / VMWare, ISCSI/LocalStorage,Cores and
        ///     Harddisk
        /// </summary>
        /// <param name="virtualMachineId">Unique identifier of the 'Operating systems' type data</param>
        /// <param name="thumbnail">Thumbnail image is required?</param>
        /// <returns>Return instance of the virtual machine </returns>
        [Route("{virtualMachineId:int:min(1)}", Name = "GetVirtualMachineDetails")]
        [HttpGet]
        public HttpResponseMessage GetVirtualMachineDetails(int virtualMachineId, bool thumbnail = false)
        {
            // Thumbnail defaults to false when the query string omits it. The route name
            // "GetVirtualMachineDetails" can be used to build links, so renaming it affects any
            // link generation that uses that name.
            var vm = Machine(virtualMachineId);
            return vm == null ? SendNotFoundResponse("Virtual machine not found") : Request.CreateResponse(HttpStatusCode.OK, vm);
        }

        /// <summary>
        /// Gets the list of unmanaged vms from conductor
        /// </summary>
        /// <param name="serverId">server id</param>
        /// <returns>returns the list of virtual machines</returns>
        [Route("~/virtualization-server/{serverId:int:min(1)}/virtual-machines", Name = "SystemVirtualMachinesList")]
        [HttpGet]
        public HttpResponseMessage SystemVirtualMachinesList(int serverId /*Server entity primary key*/)
        {
            // The leading "~/" makes this route ignore the class prefix. The full path is
            // "virtualization-server/{serverId}/virtual-machines".
            return RespondWithCode(_virtualizationServerTransaction.ListSystemVirtualMachines(new VirtualizationServerDto { ServerId = serverId }));
        }

        /// <summary>
        /// Gets the vm settings of unmanaged vms
        /// </summary>
        /// <param name="serverId">server id</param>
        /// <param name="virtualMachineGuid">vm guid</param>
        /// <returns>returns the vm details from the conductor</returns>
        [Route("~/virtualization-server/{serverId:int:min(1)}/virtual-machines/{virtualMachineGuid}", Name = "GetSystemVirtualMachineSettings")]
        [HttpGet]
        public HttpResponseMessage GetSystemVirtualMachineSettings(int serverId, string virtualMachineGuid)

        {
            // The guid segment has no constraint, so any non-empty text matches and reaches this
            // action unchecked.
            return RespondWithCode(_virtualizationServerTransaction.GetSystemVirtualMachineDetails(virtualMachineGuid, new VirtualizationServerDto { ServerId = serverId }));
        }

        /// <summary>
        ///     delete the virtual machine settings
        /// </summary>
        /// <param name="virtualMachineId">Virtual Machine Id</param>
        /// <returns>Returns HTTP response </returns>
        [Audit("VirtualMachines", "DeleteVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteVirtualMachine(int virtualMachineId)
        {
            // DELETE on the same template as the GET and PUT for one machine; only the verb
            // selects this action.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.DeleteVirtualMachine(_serversTransaction.GetServerRoleDetails(vm.ServerRoleId), vm));
        }

        /// <summary>
        ///     Gets the list of virtual machine machine  entities
        /// </summary>
        /// <param name="searchDto"> search parameters</param>
        /// <returns>Returns list of virtul machine With More Details and Statistics</returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage ListVirtualMachines([FromUri] VirtualMachineSearchDto searchDto)
        {
            // FromUri binds the query-string values into the search DTO, and ValidateModel then
            // checks that DTO. With no query string the binder still has to produce a model for
            // validation.
            searchDto = searchDto ?? new VirtualMachineSearchDto();
            // A customer sees their own machines; a host or reseller names the customer, or sees all of theirs.
            if (!IsHost && (searchDto.OwnerId == 0 || !Authorise(searchDto.OwnerId, SecurityActions.ViewUserRecord)))
                searchDto.OwnerId = ApiUserId;
            return RespondWithCode(_virtualizationServerTransaction.GetAllVirtualMachines(searchDto));
        }

        /// <summary>
        /// list ipAssignment detail of VM
        /// </summary>
        /// <param name="virtualMachineId">Virtual Machine Id in db</param>
        /// <returns>Return list of ipAssignment</returns>
        [Route("{virtualMachineId:int:min(1)}/ip-addresses")]
        [HttpGet]
        public HttpResponseMessage GetVirtualMachineIpAddresses(int virtualMachineId)
        {
            // A GET on the same path as the PUT in AssignVmIpAddresses, distinguished only by
            // verb.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.ListAllVmIpAddress(virtualMachineId));
        }

        /// <summary>
        /// Remove ip address from VM
        /// </summary>
        /// <param name="virtualMachineId">Virtual Machine Id in db</param>
        /// <param name="ipAddressId">ip Id</param>
        /// <returns>HttpResponseMessage</returns>
        [Audit("VirtualMachines", "DeleteVmAssignedIpAddress", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/ip-addresses/{ipAddressId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteVmAssignedIpAddress(int virtualMachineId, int ipAddressId)
        {
            // Both ids must be integers of at least 1 for the route to match. Only the machine id
            // is written to the audit record.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.DeleteVmAssignedIpAddress(virtualMachineId, ipAddressId));
        }


        /// <summary>
        /// GET all snap shots
        /// </summary>
        /// <param name="virtualMachineId">Virtual Machine Id</param>
        /// <returns>returns the list of snapshots</returns>

        [Route("{virtualMachineId:int:min(1)}/snapshots")]
        [HttpGet]
        public HttpResponseMessage GetAllSnapShots(int virtualMachineId)
        {
            // Shares its path with the PUT in TakeSnapShot; the verb decides which runs.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.ListSnapShots(virtualMachineId));
        }

        /// <summary>
        /// Take a Snap Shot
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine id</param>
        /// <param name="snapshot">Snap shot data</param>
        /// <returns>Returns the result</returns>
        [Audit("VirtualMachines", "TakeSnapShot", "virtualMachineId", "snapshot.VirtualMachineName")]
        [HttpPut]
        [Route("{virtualMachineId:int:min(1)}/snapshots")]
        [ValidateModel]
        public HttpResponseMessage TakeSnapShot(int virtualMachineId, SnapShotDetailDto snapshot)
        {
            // The audit attribute reads "snapshot.VirtualMachineName" from the body parameter
            // named "snapshot", so that parameter name has to stay as it is.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            snapshot.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.TakeSnapShot(snapshot));
        }

        /// <summary>
        /// Restore from saved snap vm version
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine id</param>
        /// <param name="snapshot">Snap shot details</param>
        /// <returns>Returns Result</returns>
        [Route("{virtualMachineId:int:min(1)}/snapshots/{snapShotId}")]
        [Audit("VirtualMachines", "ApplySnapShot", "virtualMachineId", "snapshot.VirtualMachineName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage ApplySnapShot(int virtualMachineId, SnapShotDetailDto snapshot)
        {
            // The {snapShotId} segment has no int constraint, unlike the DELETE route for the same
            // path. Since the verbs differ, the two routes never compete for the same request.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            snapshot.VirtualMachineId = virtualMachineId;
            if (int.TryParse(ControllerContext.RouteData.Values["snapShotId"] as string, out var snapShotId))
                snapshot.SnapShotId = snapShotId;
            return RespondWithCode(_virtualizationServerTransaction.ApplySnapShot(snapshot));
        }

        /// <summary>
        /// Save the snapshot version of VM
        /// </summary>
        /// <param name="snapShotId">Snap shot database id</param>
        /// <returns>Returns the result</returns>
        [HttpGet]
        [Audit("VirtualMachines", "ApplySnapShot", "", "input.VirtualMachineName")]
        [Route("snapshots/{snapShotId:int:min(1)}")]
        [ValidateModel]
        public HttpResponseMessage GetSnapShotDetail(int snapShotId)
        {
            // This path starts with the literal "snapshots", so it cannot match the
            // "{virtualMachineId:int}" templates. The audit attribute's last argument names
            // "input", which is not a parameter of this action.
            var snapshot = _virtualizationServerTransaction.GetSnapShotDetail(snapShotId);
            if (snapshot == null || Machine(snapshot.VirtualMachineId) == null)
                return SendNotFoundResponse("Snapshot not found");
            return Request.CreateResponse(HttpStatusCode.OK, snapshot);
        }

        /// <summary>
        /// Delete the snapshot version of VM
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine id</param>
        /// <param name="snapshotId">Snap shot id</param>
        /// <returns>Returns the Snap shot details</returns>
        [Audit("VirtualMachines", "DeleteVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/snapshots/{snapshotId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteSnapShot(int virtualMachineId, int snapshotId)
        {
            // The audit action name here is "DeleteVirtualMachine", the same as the whole-machine
            // delete, so audit records alone do not tell the two apart.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.DeleteSnapShot(virtualMachineId, snapshotId, ApiUserId));
        }

        /// <summary>
        /// Add/Reassign ip addresses to VM
        /// </summary>
        /// <param name="virtualMachineId">Id of VM</param>
        /// <param name="assignVmIpAddressesDto">List of ipassignment detail</param>
        /// <returns>returns list of ip address</returns>
        [Audit("VirtualMachines", "AssignVmIpAddresses", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/ip-addresses")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage AssignVmIpAddresses(int virtualMachineId, AssignVmIpAddressesDto assignVmIpAddressesDto)
        {
            // PUT replaces or reassigns addresses rather than adding one at a time, which is why
            // it takes a list DTO. ValidateModel rejects an invalid list before this body.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            assignVmIpAddressesDto.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.AssignVmIpAddresses(assignVmIpAddressesDto, false));
        }

        /// <summary>
        /// Change the vm password
        /// </summary>
        /// <param name="virtualMachineId">VM Id</param>
        /// <param name="changeVmPassword">New password</param>
        /// <returns>HTTP response</returns>
        [Audit("VirtualMachines", "ChangePassword", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/password")]
        [HttpPut]
        public HttpResponseMessage ChangePassword(int virtualMachineId, ChangeVmPasswordDto changeVmPassword)
        {
            // Unlike most body-taking actions here, this one has no ValidateModel attribute, so a
            // malformed password DTO is not rejected by that filter.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            changeVmPassword.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.ChangeVmPassword(changeVmPassword));
        }

        #region Change Operation State (Start, Stop, Reboot, ShutDown, Pause, PowerOff, Resume)
        /// <summary>
        /// Change Operation State, Such as Start VM, Stop VM, Reboot VM or others like, ShutDown VM, Pause VM, PowerOff VM, Resume VM
        /// </summary>
        /// <param name="virtualMachineId">Payload for Virtual Machine Data</param>
        /// <returns>Success message returned of Operation State changed successfully</returns>
        [Audit("VirtualMachines", "StartVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/start")]
        [HttpPut]
        public HttpResponseMessage StartVirtualMachine(int virtualMachineId)
        {
            // Each power action has its own path segment and audit name, and all of them take only
            // the id. Any extra state arrives through the route, not a body.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.StartVirtualMachine(null, vm));
        }

        /// <summary>
        /// Pause the VM
        /// </summary>
        /// <param name="virtualMachineId">VM Id</param>
        /// <returns>Http Response</returns>
        [Audit("VirtualMachines", "PauseVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/pause")]
        [HttpPut]
        public HttpResponseMessage PauseVirtualMachine(int virtualMachineId)
        {
            // Pause and Resume use separate routes, so calling one does not imply the other.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.PauseVirtualMachine(virtualMachineId));
        }


        /// <summary>
        /// Perform Power off operation on VM
        /// </summary>
        /// <param name="virtualMachineId">VM Id</param>
        /// <returns>Http Response</returns>
        [Audit("VirtualMachines", "PowerOffVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/poweroff")]
        [HttpPut]
        public HttpResponseMessage PowerOffVirtualMachine(int virtualMachineId)
        {
            // Poweroff and shutdown are distinct routes with distinct audit names, so the two are
            // recorded separately.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.PowerOffVirtualMachine(virtualMachineId));
        }

        /// <summary>
        /// RESUME VM
        /// </summary>
        /// <param name="virtualMachineId">VM id</param>
        /// <returns>HTTP response</returns>
        [Audit("VirtualMachines", "ResumeVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/resume")]
        [HttpPut]
        public HttpResponseMessage ResumeVirtualMachine(int virtualMachineId)
        {
            // Resume takes no body; the id in the route is the whole input.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.ResumeVirtualMachine(virtualMachineId));
        }

        /// <summary>
        ///To perform the reboot operation on VM's
        /// </summary>
        /// <param name="virtualMachineId">VM Id</param>
        /// <returns>Http response</returns>
        [Audit("VirtualMachines", "RebootVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/reboot")]
        [HttpPut]
        public HttpResponseMessage RebootVirtualMachine(int virtualMachineId)
        {
            // Reboot is audited under its own name like the other power actions.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.RestartVirtualMachine(null, vm));
        }


        /// <summary>
        /// Shutdowns the vm
        /// </summary>
        /// <param name="virtualMachineId">VM Id</param>
        /// <returns>Http Response</returns>
        [Audit("VirtualMachines", "ShutdownVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/shutdown")]
        [HttpPut]
        public HttpResponseMessage ShutdownVirtualMachine(int virtualMachineId)
        {
            // Shutdown is the last action in the power-state region; any new power action belongs
            // in the same region and should follow the same route shape.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.ShutDownVirtualMachine(null, vm));
        }

        #endregion

        /// <summary>
        /// Import a managed VM from conductor
        /// </summary>
        /// <param name="input">server and vmName and vmToken</param>
        /// <returns>returns the status of the operation</returns>

        [Audit("VirtualMachines", "ImportVirtualMachine", "", "input.VirtualMachineGuid")]
        [HttpPost]
        [Route("importvm")]
        [ValidateModel]
        public HttpResponseMessage ImportVirtualMachine(ImportVmDto input)
        {
            // The audit attribute reads "input.VirtualMachineGuid", which ties the parameter name
            // "input" to the audit record.
            input.UserId = input.UserId == 0 ? ApiUserId : input.UserId;
            if (!Authorise(input.UserId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);
            var serverRole = _serversTransaction.GetServerRoleDetails(input.ServerRoleId);
            if (!serverRole.Success)
                return RespondWithCode(serverRole);
            return RespondWithCode(_virtualizationServerTransaction.ImportVirtualMachine(input, serverRole, true, false));

        }

        /// <summary>
        /// Transfer VM to other customer
        /// </summary>
        /// <param name="virtualMachineId">Id of VM to fetch runnign virtual machine</param>
        /// <param name="input">TransferObject containing TargetCustomer and Flags and sourceCustomer and TargetVlanAddress if not provided set try </param>
        /// <returns>HTTP Response</returns>
        [Audit("VirtualMachines", "TransferVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/transfer")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage TransferVirtualMachine(int virtualMachineId, TransferVmDto input)
        {
            // ValidateModel checks the transfer DTO before this body runs, while the machine id
            // comes only from the route.
            var vm = Machine(virtualMachineId);
            if (vm == null || !Authorise(input.TargetUserId, SecurityActions.ViewUserRecord))
                return SendNotFoundResponse(vm == null ? "Virtual machine not found" : "Customer not found");
            vm.OwnerId = input.TargetUserId;
            return RespondWithCode(_virtualizationServerTransaction.TransferVirtualMachine(vm));
        }

        /// <summary>
        /// Fetching the stats of the vm
        /// </summary>
        /// <param name="virtualMachineId"></param>
        /// <returns>http response</returns>
        [Route("{virtualMachineId:int:min(1)}/state", Name = "GetVirtualMachineCurrentState")]
        [HttpGet]
        public HttpResponseMessage GetVirtualMachineCurrentState(int virtualMachineId)
        {
            // The route name "GetVirtualMachineCurrentState" can be used for link generation, so
            // renaming it changes any link that refers to it.
            var vm = Machine(virtualMachineId);
            return vm == null ? SendNotFoundResponse("Virtual machine not found") : RespondWithCode(_virtualizationServerTransaction.GetVmCurrentState(vm));
        }

        /// <summary>
        /// Fetch password of virtual machine
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine id</param>
        /// <param name="input"> Url of public key</param>
        /// <returns>HTTP response</returns>
        [Route("{virtualMachineId:int:min(1)}/fetchpassword", Name = "FetchMachinePassword")]
        [HttpPut]
        public HttpResponseMessage FetchMachinePassword(int virtualMachineId, FetchMachinePasswordDto input)
        {
            // This action uses PUT, so the body DTO is bound from the request body. It carries no
            // audit or ValidateModel attribute.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.FetchMachinePassword(_serversTransaction.GetServerRoleDetails(vm.ServerRoleId), vm, input));
        }

        /// <summary>
        /// Get the thumbnail image of the vm
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine id</param>
        /// <param name="height">Image height in pixles</param>
        /// <param name="width">Imaeg width in pixel</param>
        /// <returns>Thumbnail image</returns>
        [Route("{virtualMachineId:int:min(1)}/thumbnail", Name = "GetVirtualMachineThumbnail")]
        [HttpGet]
        public HttpResponseMessage GetVirtualMachineThumbnail(int virtualMachineId, int height = 170, int width = 270)
        {
            // With no query values the image is 170 pixels high and 270 wide. Callers may pass
            // other sizes, including zero or negative values, since no constraint limits them.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.GetVmThumbnailImage(vm, height, width));
        }


        /// <summary>
        /// Change the vm server in fail over cluster 
        /// </summary>
        /// <param name="virtualMachineId">virtual machine for which server to be changed</param>
        /// <param name="vmSearchDto">search parameters having server of vm</param>
        /// <returns>Return the pushing status as okResponse else error response</returns>
        [Route("{virtualMachineId:int:min(1)}/fail-over-server")]
        [HttpPut]
        public HttpResponseMessage ChangeVmNodeInFOC(int virtualMachineId, ChangeVmServerDto vmSearchDto)
        {
            // This action has no audit attribute, so node changes are not recorded through one.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            vmSearchDto.VirtualMachineId = virtualMachineId;
            return RespondWithCode(_virtualizationServerTransaction.ChangeVmServer(vmSearchDto, true));
        }

        /// <summary>
        ///  Vm resource statistics report
        /// </summary>
        /// <param name="vmBandwidthSearchDto">input params to get vms bandwidth stats</param>
        /// <returns>report data</returns>
        [Route("resource-usage-report", Name = "VmResourceUsageReport")]
        [HttpGet]
        public HttpResponseMessage VmResourceUsageReport([FromUri] VmResourceStatsSearchDto vmBandwidthSearchDto)
        {
            // The literal "resource-usage-report" segment keeps this GET apart from
            // "{virtualMachineId:int}". FromUri fills the search DTO from the query string.
            vmBandwidthSearchDto = vmBandwidthSearchDto ?? new VmResourceStatsSearchDto();
            if (vmBandwidthSearchDto.VirtualMachineId != 0 && Machine(vmBandwidthSearchDto.VirtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.VmBandwidthUsageReport(vmBandwidthSearchDto));
        }

        /// <summary>
        /// Gets the Ip list of the server
        /// </summary>
        /// <param name="serverRoleId">server Role such as RemoteDesktop, SharePoint etc</param>
        /// <param name="vmGuid">virtual machine unique Id</param>
        /// <returns>HttpResponseMessage</returns>
        [Route("systemvm-ipaddresses")]
        [HttpGet]
        public HttpResponseMessage ListSystemVmIpAddresses(int serverRoleId, string vmGuid)
        {
            // Both arguments come from the query string. Without them, the int one cannot bind and
            // the action is not selected.
            var serverRole = _serversTransaction.GetServerRoleDetails(serverRoleId);
            if (!serverRole.Success)
                return RespondWithCode(serverRole);
            return RespondWithCode(_virtualizationServerTransaction.ListSystemVmIpAddress(new VirtualMachineDto { ServerRoleId = serverRoleId, ServerId = serverRole.ServerId }, vmGuid));
        }

        /// <summary>
        /// Get VM web console token
        /// </summary>
        /// <param name="virtualMachineId">Virtual machine Id</param>
        /// <returns>Http response</returns>
        [Audit("VirtualMachines", "GetVMWebConsoleToken", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/WMKSToken")]
        [HttpGet]
        public HttpResponseMessage GetVMWebConsoleToken(int virtualMachineId)
        {
            // Requesting the console token is audited per machine id even though it is a GET.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse("Virtual machine not found");
            return RespondWithCode(_virtualizationServerTransaction.GetVMWebConsoleToken(virtualMachineId));
        }
    }
}
