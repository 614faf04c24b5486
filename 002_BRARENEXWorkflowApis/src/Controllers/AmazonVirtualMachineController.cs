/*
 * Exposes Amazon virtual machine operations over HTTP under the amazon/virtual-machines prefix.
 * Most per-machine actions follow one path. Machine loads the stored details and drops them unless
 * the caller may view the owner's records, and a null result becomes a "Virtual machine not found"
 * response. Otherwise AccountOf reads the machine's server role settings into an AmazonServerRole,
 * and its access key, secret and region go to the Amazon transaction, usually with the machine's
 * guid. RespondWithCode turns the transaction's result into the HTTP response.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.CloudAccount;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.ServerPackage;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Transactions.Implementations;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;


namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action inherits these class-level attributes, so each route below is relative to
    /// amazon/virtual-machines and passes the rights filter before its body runs.
    /// </summary>
    [RoutePrefix("amazon/virtual-machines")]
    [ValidateRights]
    public class AmazonVirtualMachineController : BaseController
    {
        /// <summary>
        /// Dependencies are injected once through the constructor and never reassigned, because
        /// they are readonly.
        /// </summary>
        private readonly IUserPermissionsTransaction userPermissionsTransaction;
        private readonly IAmazonVirtualMachinesTransaction amazonVirtualMachinesTransaction;
        private readonly IServersTransaction serversTransaction;
        private readonly ICloudOsTemplatesTransaction osCloudTemplatesTransaction;
        private readonly IUserTransaction userTransaction;
        private readonly IEmailHelperTransaction emailHelperTransaction;
        private readonly IServerResourcesReportTransaction serverResourceTransaction;
        private readonly IProviderTransaction providerTransaction;
        private readonly ICResourceTransaction cResourceTransaction;

        /// <summary>
        /// Parameter order differs from field order, and userPermTransaction is stored as
        /// userPermissionsTransaction. Assignment is by name, so reordering parameters changes
        /// nothing here.
        /// </summary>
        public AmazonVirtualMachineController(IAmazonVirtualMachinesTransaction amazonVirtualMachinesTransaction, 
                                              IUserPermissionsTransaction userPermTransaction,
                                              IServersTransaction serversTransaction,
                                              ICloudOsTemplatesTransaction osCloudTemplatesTransaction,
                                              IUserTransaction userTransaction,
                                              IEmailHelperTransaction emailHelperTransaction,
                                              IServerResourcesReportTransaction serverResourceTransaction,
                                              IProviderTransaction providerTransaction,
                                              ICResourceTransaction cResourceTransaction)
        {
            this.amazonVirtualMachinesTransaction = amazonVirtualMachinesTransaction;
            this.userPermissionsTransaction = userPermTransaction;
            this.serversTransaction = serversTransaction;
            this.osCloudTemplatesTransaction = osCloudTemplatesTransaction;
            this.userTransaction = userTransaction;
            this.emailHelperTransaction = emailHelperTransaction;
            this.serverResourceTransaction = serverResourceTransaction;
            this.providerTransaction = providerTransaction;
            this.cResourceTransaction = cResourceTransaction;
        }

        /// <summary>
        /// The same message serves both a machine that does not exist and one the caller may not
        /// view, so a response never reveals which case applied.
        /// </summary>
        private const string VmNotFound = "Virtual machine not found";

        /// <summary>The machine when the caller may see its owner's records, else null.</summary>
        private CloudVirtualMachineDto Machine(int virtualMachineId)
        {
            var vm = amazonVirtualMachinesTransaction.GetAmazonVmDetails(virtualMachineId);
            // The null test must come first, because reading OwnerId on a missing machine would
            // throw. Both failures collapse to null, and every caller treats null as not found.
            return vm != null && Authorise(vm.OwnerId, SecurityActions.ViewUserRecord) ? vm : null;
        }

        /// <summary>The Amazon account of the machine's server role.</summary>
        private AmazonServerRole AccountOf(CloudVirtualMachineDto vm) => AmazonServerRole.Read(serversTransaction.GetServerRoleDetails(vm.ServerRoleId).Settings);

        /// <summary>
        /// Creates a machine for a user under a given server role. Unlike the other actions, it
        /// validates the role itself rather than an existing machine.
        /// </summary>
        [ValidateModel]
        [Audit("AmazonVirtualMachines", "AddAmazonVirtualMachine", "", "input.DisplayName")]
        [Route("")]
        [HttpPost]
        public HttpResponseMessage AddAmazonVirtualMachine(CloudAddVmDto input)
        {
            // A UserId of 0 means the caller, so a body with UserId 0 sent by API user 42 is
            // processed for user 42.
            input.UserId = input.UserId == 0 ? ApiUserId : input.UserId;
            // An unauthorised target user gets a bare 404 with no message, the same status as a
            // missing user.
            if (!Authorise(input.UserId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);
            var serverRole = serversTransaction.GetServerRoleDetails(input.ServerRoleId);
            // A failed role lookup is returned as it is, so the caller sees the role's own error
            // code instead of a transaction call.
            if (!serverRole.Success)
                return RespondWithCode(serverRole);
            // The whole role result is passed on, not just its credentials, so the transaction
            // reads the account settings itself.
            return RespondWithCode(amazonVirtualMachinesTransaction.AddAmazonVirtualMachine(input, serverRole));
        }

        [HttpPut]
        [ValidateModel]
        [Route("{virtualMachineId:int:min(1)}")]
        [Audit("AmazonVirtualMachines", "UpdateAmazonVirtualMachine", "virtualMachineId", "input.DisplayName")]
        public HttpResponseMessage UpdateAmazonVirtualMachine(int virtualMachineId, CloudAddVmDto input)
        {
            // Access is checked against the stored owner, not against anything in the body, so a
            // request body cannot widen access.
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            // Credentials come from the role of the existing machine, not from input.ServerRoleId.
            var account = AccountOf(vm);
            // The route id overwrites any id in the body, so the machine checked above is the one
            // updated.
            input.VirtualMachineId = virtualMachineId;
            return RespondWithCode(amazonVirtualMachinesTransaction.UpdateAmazonVirtualMachine(account.AccessKeyId, account.SecretAccessKey, account.Region, input));
        }
        

        [Route("{virtualMachineId:int:min(1)}", Name = "GetAmazonVirtualMachineDetails")]
        [HttpGet]
        public HttpResponseMessage GetAmazonVmDetails(int virtualMachineId)
        {
            var vm = Machine(virtualMachineId);
            // Returns the stored details fetched by Machine without calling Amazon, so no
            // credentials are read.
            return vm == null ? SendNotFoundResponse(VmNotFound) : Request.CreateResponse(HttpStatusCode.OK, vm);
        }

        [Audit("AmazonVirtualMachines", "DeleteAmazonVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteAmazonVirtualMachine(int virtualMachineId)
        {            
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The whole machine record goes to the transaction, not just its guid.
            return RespondWithCode(amazonVirtualMachinesTransaction.DeleteAmazonVirtualMachine(account.AccessKeyId, account.SecretAccessKey, account.Region, vm));
        }

        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage ListAmazonVirtualMachines([FromUri] CloudVirtualMachineSearchDto searchDto)
        {
            // A request with no query parameters can bind to null, so a default search object is
            // created before the owner filter is applied.
            searchDto = searchDto ?? new CloudVirtualMachineSearchDto();
            // A customer sees their own machines; a host or reseller names the customer, or sees all of theirs.
            if (!IsHost && (searchDto.OwnerId == 0 || !Authorise(searchDto.OwnerId, SecurityActions.ViewUserRecord)))
                searchDto.OwnerId = ApiUserId;
            return RespondWithCode(amazonVirtualMachinesTransaction.GetAllAmazonVirtualMachines(searchDto));
        }        

        [Route("{virtualMachineId:int:min(1)}/snapshots")]
        [HttpGet]
        public HttpResponseMessage ListAmazonSnapShots(int virtualMachineId)
        {
            // Only access is checked here. Listing needs no credentials, so the role is never
            // read.
            if (Machine(virtualMachineId) == null)
                return SendNotFoundResponse(VmNotFound);
            return RespondWithCode(amazonVirtualMachinesTransaction.ListAmazonSnapShots(virtualMachineId));
        }

        [Audit("AmazonVirtualMachines", "TakeAmazonSnapShot", "virtualMachineId", "input.VirtualMachineName")]
        [ValidateModel]
        [HttpPut]
        [Route("{virtualMachineId:int:min(1)}/snapshots")]
        public HttpResponseMessage TakeAmazonSnapShot(int virtualMachineId, CloudSnapShotDetailDto snapshot)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The route id replaces any machine id in the body, so the snapshot is taken of the
            // machine whose access was checked.
            snapshot.VirtualMachineId = virtualMachineId;
            return RespondWithCode(amazonVirtualMachinesTransaction.TakeAmazonSnapShot(snapshot, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid));
        }

        /// <summary>
        /// The snapshot id segment has no int constraint and is not a method parameter, so it is
        /// read from route data further down.
        /// </summary>
        [Audit("AmazonVirtualMachines", "ApplyAmazonSnapShot", "virtualMachineId", "input.VirtualMachineName")]
        [ValidateModel]
        [HttpPut]
        [Route("{virtualMachineId:int:min(1)}/snapshots/{snapShotId}")]
        public HttpResponseMessage ApplyAmazonSnapShot(int virtualMachineId, CloudSnapShotDetailDto snapshot)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            snapshot.VirtualMachineId = virtualMachineId;
            // A segment that does not parse, such as "abc", leaves the SnapShotId from the body
            // unchanged. A numeric segment overrides it.
            if (int.TryParse(ControllerContext.RouteData.Values["snapShotId"] as string, out var snapShotId))
                snapshot.SnapShotId = snapShotId;
            return RespondWithCode(amazonVirtualMachinesTransaction.ApplyAmazonSnapShot(snapshot, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid));
        }

        [HttpGet]
        [Route("snapshots/{snapShotId:int:min(1)}")]
        [Audit("AmazonVirtualMachines", "GetAmazonSnapShotDetail", "", "input.VirtualMachineName")]
        [ValidateModel]
        public HttpResponseMessage GetAmazonSnapShotDetail(int snapShotId)
        {
            // The snapshot is looked up by its own id alone. Access is then checked through the
            // machine it records.
            var snapshot = amazonVirtualMachinesTransaction.GetAmazonSnapShotDetail(snapShotId);
            // A missing snapshot and a snapshot on a machine the caller may not view give the same
            // not-found response.
            if (snapshot == null || Machine(snapshot.VirtualMachineId) == null)
                return SendNotFoundResponse("Snapshot not found");
            return Request.CreateResponse(HttpStatusCode.OK, snapshot);
        }

        [Route("{virtualMachineId:int:min(1)}/snapshots/{snapshotId:int:min(1)}")]
        [Audit("AmazonVirtualMachines", "DeleteAmazonSnapShot", "virtualMachineId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteAmazonSnapShot(int virtualMachineId, int snapshotId)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The snapshot id from the route goes straight to the transaction with the caller's
            // ApiUserId. The machine is used only for its access check and credentials.
            return RespondWithCode(amazonVirtualMachinesTransaction.DeleteAmazonSnapShot(account.AccessKeyId, account.SecretAccessKey, account.Region, snapshotId, ApiUserId));
        }

        [Route("{virtualMachineId:int:min(1)}/start")]
        [Audit("AmazonVirtualMachines", "StartAmazonVirtualMachine", "virtualMachineId", "")]
        [HttpPut]
        public HttpResponseMessage StartAmazonVirtualMachine(int virtualMachineId)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The stored status is passed along with the Amazon guid, so the transaction receives
            // the machine's last recorded state.
            return RespondWithCode(amazonVirtualMachinesTransaction.StartAmazonVirtualMachine(virtualMachineId, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid, vm.Status));
        }

        [Route("{virtualMachineId:int:min(1)}/reboot")]
        [HttpPut]
        [Audit("AmazonVirtualMachines", "RebootAmazonVirtualMachine", "virtualMachineId", "")]
        public HttpResponseMessage RebootAmazonVirtualMachine(int virtualMachineId)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The reboot route maps to RestartAmazonVirtualMachine, with the same arguments as
            // start and shutdown.
            return RespondWithCode(amazonVirtualMachinesTransaction.RestartAmazonVirtualMachine(virtualMachineId, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid, vm.Status));
        }

        [Audit("AmazonVirtualMachines", "ShutdownAmazonVirtualMachine", "virtualMachineId", "")]
        [Route("{virtualMachineId:int:min(1)}/shutdown")]
        [HttpPut]
        public HttpResponseMessage ShutdownAmazonVirtualMachine(int virtualMachineId)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // Shares the same argument shape as start and reboot, including the stored status.
            return RespondWithCode(amazonVirtualMachinesTransaction.ShutDownAmazonVirtualMachine(virtualMachineId, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid, vm.Status));
        }

        [ValidateModel]
        [Route("{virtualMachineId:int:min(1)}/transfer")]
        [Audit("AmazonVirtualMachines", "TransferAmazonVirtualMachine", "virtualMachineId", "")]
        [HttpPut]
        public HttpResponseMessage TransferAmazonVirtualMachine(int virtualMachineId, TransferCloudVmDto input)
        {
            // Both the source machine and the target user must be visible to the caller. Either
            // failure returns the machine message, so a hidden target user is not revealed.
            if (Machine(virtualMachineId) == null || !Authorise(input.TargetUserId, SecurityActions.ViewUserRecord))
                return SendNotFoundResponse(VmNotFound);
            input.VirtualMachineId = virtualMachineId;
            // Transfer uses no Amazon credentials; only the route id is written onto the input
            // before the call.
            return RespondWithCode(amazonVirtualMachinesTransaction.TransferAmazonVirtualMachine(input));
        }

        [Route("{virtualMachineId:int:min(1)}/state", Name = "GetAmazonVirtualMachineCurrentState")]
        [HttpGet]
        public HttpResponseMessage GetAmazonVirtualMachineCurrentState(int virtualMachineId)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // Unlike GetAmazonVmDetails, this action reads credentials and the guid so the
            // transaction can ask for the current state rather than the stored one.
            return RespondWithCode(amazonVirtualMachinesTransaction.GetAmazonVmCurrentState(virtualMachineId, account.AccessKeyId, account.SecretAccessKey, account.Region, vm.VirtualMachineGuid));
        }

        /// <summary>
        /// This action is a PUT but carries neither an Audit nor a ValidateModel attribute, unlike
        /// the other PUT actions here.
        /// </summary>
        [Route("{virtualMachineId:int:min(1)}/fetchpassword", Name = "FetchAmazonMachinePassword")]
        [HttpPut]
        public HttpResponseMessage FetchAmazonMachinePassword(int virtualMachineId, FetchCloudMachinePasswordDto input)
        {
            var vm = Machine(virtualMachineId);
            if (vm == null)
                return SendNotFoundResponse(VmNotFound);
            var account = AccountOf(vm);
            // The body input is passed through unmodified, after the machine id and guid and
            // before nothing else, in this transaction's own argument order.
            return RespondWithCode(amazonVirtualMachinesTransaction.FetchMachinePassword(virtualMachineId, vm.VirtualMachineGuid, account.AccessKeyId, account.SecretAccessKey, account.Region, input));
        }

    }

}
