/*
 * Calls the API's virtual-machine and OS-template routes and maps their JSON onto the
 * Virtualization page models. Reads go through CallApi<JObject> and are converted by ToModel.
 * Writes go through CallOperation, and Response reduces their result to success, validation error
 * or failure. The per-owner list, the name lookup and the free-text list are all built on the
 * paged search. Reading settings from the host first needs the stored record's server id and GUID.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Availablity;
using BRARENEX.Web.Models.Virtualization;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The client of the API's virtual machines (virtualization/virtual-machines routes) and of the
    /// OS templates of their server roles (virtualization/os-templates).
    /// </summary>
    public class VmServiceClient : ServiceClientBase
    {
        /// <summary>
        /// Base route shared by every machine call below.
        /// </summary>
        private const string Vms = "virtualization/virtual-machines";

        /// <summary>The API's machine as the pages name its members.</summary>
        private static VmModel ToModel(JToken vm) => new VmModel
        {
            VirtualMachineId = (int?)vm["VirtualMachineId"] ?? 0,
            DisplayName = (string)vm["DisplayName"],
            VirtualMachineName = (string)vm["VirtualMachineName"],
            VirtualMachineGuid = (string)vm["VirtualMachineGuid"],
            ServerRoleId = (int?)vm["ServerRoleId"] ?? 0,
            ServerId = (int?)vm["ServerId"] ?? 0,
            OwnerId = (int?)vm["OwnerId"] ?? 0,
            OsTemplateId = (int?)vm["OsTemplateId"] ?? 0,
            OsTemplate = (string)vm["OsTemplate"],
            ProcessorCount = (int?)vm["Cores"] ?? 0,
            RamSize = (int?)vm["Ram"] ?? 0,
            Hdd = (int?)vm["HardDisk"] ?? 0,
            VLanId = (int?)vm["VLanId"] ?? 0,
            VirtualMachineState = (VirtualMachineStateModel)((int?)vm["VirtualMachineState"] ?? 0)
        };

        /// <summary>
        /// A failed 400 maps to ValidationError and any other failure to Failure. Message is the
        /// first error's text when there is one.
        /// </summary>
        private static OperationResponse Response(Models.Common.APIOperationResult result) => new OperationResponse
        {
            Result = result.OperationFailed() ? (result.StatusCode == 400 ? OperationResult.ValidationError : OperationResult.Failure) : OperationResult.Success,
            Message = result.ErrorList.FirstOrDefault()?.Message ?? ""
        };

        public VmModel GetVirtualMachineById(int virtualMachineId, bool thumbnail = false)
        {
            // The thumbnail flag is sent as request input alongside the id in the route.
            return ToModel(CallApi<JObject>("GET " + Vms + "/{0}", new { thumbnail }, virtualMachineId));
        }

        /// <summary>A page of the machines whose name holds the search's.</summary>
        public VmListModel SearchVirtualMachines(VmSearchModel search)
        {
            // A null search is replaced by a default one, so the call always has paging values.
            search = search ?? new VmSearchModel();
            var body = CallApi<JObject>("GET " + Vms, new { Page = search.CurrentPage, search.PageSize, search.DisplayName, search.OwnerId, search.ServerRoleId });
            // TotalRowCount is 0 when the API gives no TotalRecords.
            return new VmListModel { Items = body["VirtualMachines"].Select(ToModel).ToList(), TotalRowCount = (int?)body["TotalRecords"] ?? 0 };
        }

        /// <summary>
        /// Lists the first page of machines owned by that user.
        /// </summary>
        public VmListModel GetListUserVms(int userId) => SearchVirtualMachines(new VmSearchModel { OwnerId = userId });

        /// <summary>
        /// Searches by display name only.
        /// </summary>
        public List<VmModel> GetAllVms(string term, int userId, string userName) => SearchVirtualMachines(new VmSearchModel { DisplayName = term }).Items;

        /// <summary>The machine of that name; throws when there is none.</summary>
        public VmModel GetVirtualMachineByName(string displayName) =>
            SearchVirtualMachines(new VmSearchModel { DisplayName = displayName }).Items.FirstOrDefault(x => x.DisplayName == displayName) ?? throw new KeyNotFoundException(displayName);

        /// <summary>The OS templates of a server role (of every role when 0): the value is the template's name as a machine names it, the group its OS type.</summary>
        public IEnumerable<VmOsTemplateModel> GetAllOsTemplates(int userId, string userName, int serverRoleId)
        {
            // Value and Text both carry the template's display name, and GroupName carries its OS
            // type.
            var body = CallApi<JObject>("GET virtualization/os-templates", new { ServerRoleId = serverRoleId });
            return body["VmOsTemplates"].Select(x => new VmOsTemplateModel { Id = (int)x["OsTemplateId"], Value = (string)x["DisplayName"], Text = (string)x["DisplayName"], GroupName = (string)x["OsType"] }).ToList();
        }

        public OperationResponse AddVirtualMachine(VmModel model)
        {
            // Renames the fields for the API: OwnerId is sent as UserId, ProcessorCount, RamSize
            // and Hdd as Cores, Ram and HardDisk, and AdminPassword as OsAdminPassword.
            return Response(CallOperation("POST " + Vms, new
            {
                model.DisplayName,
                model.ServerRoleId,
                model.OsTemplateId,
                UserId = model.OwnerId,
                Cores = model.ProcessorCount,
                Ram = model.RamSize,
                HardDisk = model.Hdd,
                model.VLanId,
                OsAdminPassword = model.AdminPassword
            }));
        }

        public OperationResponse ReinstallVm(ReinstallVmModel model)
        {
            // OsAdminPassword is preferred, and AdminPassword is used when it is null.
            return Response(CallOperation("POST " + Vms + "/re-install", new { model.VirtualMachineId, model.OsTemplateId, OsAdminPassword = model.OsAdminPassword ?? model.AdminPassword, model.DisplayName }));
        }

        /// <summary>Changes the machine's name, processors, memory and disk; a refusal throws with its message.</summary>
        public void UpdateVirtualMachine(UpdateVmModel model)
        {
            // Sends the machine id in the route and the new values in the body.
            var result = CallOperation("PUT " + Vms + "/{0}", new { model.DisplayName, Cores = model.ProcessorCount, Ram = model.RamSize, HardDisk = model.Hdd }, model.VirtualMachineId);
            // The refusal becomes an InvalidOperationException carrying the first error message,
            // so callers must catch it.
            if (result.OperationFailed())
                throw new System.InvalidOperationException(result.ErrorList.FirstOrDefault()?.Message);
        }

        public bool TransferVm(TransferVmModel model)
        {
            // True only when the operation did not fail.
            return !CallOperation("PUT " + Vms + "/{0}/transfer", new { model.TargetUserId }, model.VirtualMachineId).OperationFailed();
        }

        /// <summary>The machine as its host knows it.</summary>
        public VmModel GetVirtualMachineSettings(int virtualMachineId)
        {
            // Takes two calls: the stored record supplies ServerId and VirtualMachineGuid, which
            // the host route needs.
            var vm = GetVirtualMachineById(virtualMachineId);
            return ToModel(CallApi<JObject>("GET virtualization-server/{0}/virtual-machines/{1}", null, vm.ServerId, vm.VirtualMachineGuid));
        }

        public VirtualMachineStateModel GetVirtualMachineCurrentState(int virtualMachineId)
        {
            // The response must carry VirtualMachineState, because its integer is cast straight to
            // the enum.
            return (VirtualMachineStateModel)(int)CallApi<JObject>("GET " + Vms + "/{0}/state", null, virtualMachineId)["VirtualMachineState"];
        }

        public byte[] GetThumbnail(int virtualMachineId, bool isDefault)
        {
            // Json.NET's byte[] conversion decodes the Base64 text in Image into bytes.
            return (byte[])CallApi<JObject>("GET " + Vms + "/{0}/thumbnail", null, virtualMachineId)["Image"];
        }

        /// <summary>The settings of a remote desktop file of the machine: its first address; null when it has none.</summary>
        public Dictionary<string, string> GetRdpFile(int virtualMachineId)
        {
            // Takes the first listed address, or null when the list is empty.
            var address = (string)CallApi<JObject>("GET " + Vms + "/{0}/ip-addresses", null, virtualMachineId)["IpAddresses"].FirstOrDefault()?["IpAddress"];
            // Appends the standard remote desktop port 3389 under both the "full address" and
            // "address" keys.
            return address == null ? null : new Dictionary<string, string> { { "full address", address + ":3389" }, { "address", address + ":3389" } };
        }

        public FetchMachinePasswordModel VirtualMachinePassword(int machineId, string publicKeyUrl)
        {
            // PUT with the public-key URL; the answer's Password is returned as text together with
            // the machine id.
            var body = CallApi<JObject>("PUT " + Vms + "/{0}/fetchpassword", new { PublicKeyUrl = publicKeyUrl }, machineId);
            return new FetchMachinePasswordModel { MachineId = machineId, RetrievedPassword = (string)body["Password"] };
        }

        /// <summary>The API keeps no provisioned-resource records of a machine: none.</summary>
        public ProvisionedResourcesModel GetResourceByLinkedId(int virtualMachineId) => new ProvisionedResourcesModel();

        /// <summary>The machine's usage of the search's kind; none when the host reports no usage.</summary>
        public VmResourceStatsModel GetVmResouceUsageStats(VmResourceStatsSearchModel search)
        {
            // Only the machine id is sent.
            var result = CallOperation("GET " + Vms + "/resource-usage-report", new { search.VirtualMachineId });
            // A failed call or a missing VmResourceStats array gives an empty list instead of an
            // error.
            return new VmResourceStatsModel
            {
                Items = result.OperationFailed() || result.Data?["VmResourceStats"] == null ? new List<VmResourceStatModel>() : result.Data["VmResourceStats"].ToObject<List<VmResourceStatModel>>()
            };
        }

        /// <summary>
        /// Returns the same resource-usage report as GetVmResouceUsageStats.
        /// </summary>
        public VmResourceStatsModel GetVmBandwidthStats(VmResourceStatsSearchModel search) => GetVmResouceUsageStats(search);
    }
}
