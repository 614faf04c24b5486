/*
 * Serves the virtual machine pages of the web panel. Each action fetches data through a set of
 * service clients, shapes it into a view model or an anonymous JSON payload, and returns a view,
 * partial view, file or JSON for client-side dialogs. Creation and reinstall look up the failover
 * cluster setting first: with no cluster id they go to the VM service, otherwise to the failover
 * client. POST actions catch exceptions and turn them into the same JSON shape the dialogs read.
 * Report actions size a chart from the session, query stats for a date window, then render a
 * partial view.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Attributes.CustomAttributes;
using BRARENEX.Web.Common.Constants;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Availablity;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Models.Services;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.SnapShot;
using BRARENEX.Web.Models.Virtualization;

#endregion

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets requests from one session run at the same time without waiting
    /// on the session write lock. The cost is that actions here can only read session values, which
    /// is all the report actions do through SessionHelper.Get.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class VmController : BaseController
    {
        /// <summary>
        /// Service clients used by the actions. Each one is created once in the constructor, and
        /// MVC builds a new controller for every request, so none of them is shared across
        /// requests.
        /// </summary>
        private readonly VmServiceClient vmServiceClient;
        private readonly ServersServiceClient serverServiceClient;
        private readonly DisplaySettingsServiceClient displaySettingsServiceClient;
        private readonly IpAddressServiceClient ipAddressServiceClient;
        private readonly ClusterSettingsServiceClient clusterSettingsServiceClient;
        private readonly ProvidersServiceClient providerServiceClient;
        private readonly KeyValuesPairServiceClient keyValuesPairServiceClient;
        private readonly PanelConfigurationServiceClient panelConfigurationServiceClient;
        private readonly ResourceServiceClient resourceServiceClient;
	    /// <summary>
	    /// Failover cluster client. CreateVm and ReinstallVm send work through it instead of
	    /// vmServiceClient when a cluster setting with a nonzero FocId exists; ChangeVmNodeInFOC
	    /// always uses it.
	    /// </summary>
	    private readonly FailoverClusterClient failoverClient;

		#region Constructors

		/// <summary>
		/// Creates every client up front with no arguments, so each action can use any field
		/// without a null check.
		/// </summary>
		public VmController()
        {
            vmServiceClient = new VmServiceClient();
            serverServiceClient = new ServersServiceClient();
            displaySettingsServiceClient = new DisplaySettingsServiceClient();
            ipAddressServiceClient = new IpAddressServiceClient();
            clusterSettingsServiceClient = new ClusterSettingsServiceClient();
            providerServiceClient = new ProvidersServiceClient();
            keyValuesPairServiceClient = new KeyValuesPairServiceClient();
            panelConfigurationServiceClient = new PanelConfigurationServiceClient();
            resourceServiceClient = new ResourceServiceClient();
	        failoverClient = new FailoverClusterClient();
        }

        #endregion Constructors

        #region Actions

        /// <summary>
        /// Builds the per-VM dashboard. The VM itself is the view model; transaction history and an
        /// empty resource stat model are passed separately through
        /// provisionedResourceSearchCriteriaModel.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult VirtualMachineDashboard(int virtualMachineId, string providerName)
        {
            SetSelectedItem("VmWebSetting");
            var model = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            UpdateVmResourceStatModel vmResourceStatModel = new UpdateVmResourceStatModel();
            AvailablityCriteriaModel availablityCriteriaModel = new AvailablityCriteriaModel();
            TransactionFilterCriteriaModel transactionSearchModel = new TransactionFilterCriteriaModel();
            // Today's date as a short date string, so its format follows the server culture. The
            // detail query is limited to that one day.
            string filterDate = DateTime.Now.ToShortDateString();
            var transactionsDetail = resourceServiceClient.GetProvisionedResourcesDetailsForViewByVmId(virtualMachineId, filterDate);
            var fromDate = DateTime.Now;
            var toDate = DateTime.Now;
            // The criteria model was created just above. This branch only runs if its constructor
            // fills TimeRange; otherwise both dates stay at now.
            if (!string.IsNullOrEmpty(transactionSearchModel.TimeRange))
            {
                // TimeRange is read as two dates joined by '-'. The first part goes to toDate and
                // the second to fromDate.
                var dates = transactionSearchModel.TimeRange.Split('-');
                toDate = Convert.ToDateTime(dates[0]);
                fromDate = Convert.ToDateTime(dates[1]);
            }
            // Day-filtered provisioned resources for this VM's owner and this VM. Only the History
            // of the first row is kept, and only when rows exist, so an empty result leaves
            // History unset.
            var transactions = resourceServiceClient.GetProvisionedResources(ProvisionedResourcesFilterType.Day.GetHashCode(),
                                                  fromDate, toDate, model.OwnerId, 0, 0, model.VirtualMachineId, 0, -1);
            if (transactions.TotalRowCount > 0)
            {
                transactionSearchModel.History = transactions.Items.Select(x => x.History).FirstOrDefault();
            }
            if (transactionsDetail.TotalRowCount > 0)
            {
                transactionSearchModel.HistoryDetail = transactionsDetail.Items.Select(x => x.History).ToList().FirstOrDefault();
            }
            availablityCriteriaModel.TransactionSearchCriteria = transactionSearchModel;
            availablityCriteriaModel.SearchModel = vmResourceStatModel;
            // Attaches the assembled criteria for the view. The VM model alone is what View(model)
            // receives.
            provisionedResourceSearchCriteriaModel = availablityCriteriaModel;
            return View(model);
        }

        /// <summary>
        /// Streams the VM thumbnail as a JPEG. isDefault is passed straight to the service, which
        /// chooses which image to return.
        /// </summary>
        public ActionResult GetThumbnail(int virtualMachineId, bool isDefault = true)
        {
            var thumbnail = vmServiceClient.GetThumbnail(virtualMachineId, isDefault);
            return File(thumbnail, ApplicationConstants.MimetypeImageJpg);
        }

        /// <summary>
        /// Renders the empty grid shell with two toolbar links. The rows are loaded separately
        /// through ListVms.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(string userName = "")
        {
            AddActionLink(new ActionLink { Action = "AddVm", ActionText = "Add New Virtual Machine", Icon="plus" });
            AddActionLink(new ActionLink { Action = "ImportVirtualMachines", ActionText = "Import Virtual Machines", Icon = "plus" });
            SetSelectedItem("List_Vms");
            SetDisplayMode(DisplayModes.Grid);
            SetListTitle("All Virtual Machines");
            return View();
        }

        /// <summary>
        /// Loads one grid page and replaces each row's OperatingSystem with the group name of its
        /// OS template. The template list is materialized once, reusing it if it is already an
        /// array, so the per-row lookup never enumerates the source again.
        /// </summary>
        public PartialViewResult ListVms(VmSearchModel vmSearchModel)
        {
            var model = vmServiceClient.SearchVirtualMachines(vmSearchModel);
            var vmOsTemplateModel = vmServiceClient.GetAllOsTemplates(AuthenticatedUser.UserId, AuthenticatedUser.UserName, 0);
            var osTemplateViewModels = vmOsTemplateModel as VmOsTemplateModel[] ?? vmOsTemplateModel.ToArray();
            model.Items = model.Items.Select(
                i =>
                {
                    // A row whose OsTemplate matches no template gets
                    // ApplicationConstants.SelectedOsName. For example, a template value missing
                    // from the list shows that placeholder text instead of a group name.
                    var template = osTemplateViewModels.FirstOrDefault(x => x.Value == i.OsTemplate)?.GroupName;
                    i.OperatingSystem = template != null
                        ? template
                        : ApplicationConstants.SelectedOsName;
                    return i;
                })
                .ToList();
            return PartialView("Grid/VmGrid", model);
        }

        /// <summary>
        /// Grid of the given user's VMs with status columns. userName is not used in the lookup.
        /// </summary>
        public PartialViewResult ListUserVms(int userId, string userName)
        {
            var model = vmServiceClient.GetListUserVms(userId);
            return PartialView("Grid/VmStatusGrid", model);
        }

        #endregion Actions

        #region Virtual Machine Actions

        /// <summary>
        /// Shows the create form with a blank VmModel. ValidateRights raises an alert when the
        /// caller lacks the add-VM right.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
		[ValidateRights("VirtualMachine-AddVirtualMachine", PermissionActions.Alert)]
		public ActionResult AddVm()
        {
            var model = new VmModel();

            return View(model);
        }

        /// <summary>
        /// Builds the reinstall dialog from the stored VM. It fills in a fresh 7-character admin
        /// password drawn from ApplicationConstants.Alphabets and records the current user as the
        /// one reinstalling.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("VirtualMachine-AddVirtualMachine", PermissionActions.Alert)]
        public ActionResult ReinstallVm(int virtualMachineId)
        {
            var vm = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            var model = new ReinstallVmModel
            {
                AdminPassword = CommonHelper.GenerateRandomString(ApplicationConstants.Alphabets, 7),
                VirtualMachineId = virtualMachineId,
                ServerName = vm.ServerName,
                OsTemplate = vm.OsTemplate,
                OperatingSystem = vm.OperatingSystem,
                DisplayName = vm.DisplayName,
                ReinstalledById = AuthenticatedUser.UserId,
                ReinstalledByName = AuthenticatedUser.UserName
            };
            return PartialView(model);
        }

        /// <summary>
        /// Creates a VM from the posted form and always answers with JSON for the dialog script.
        /// Only ValidationError responses include RedirectUrl.
        /// </summary>
        [HttpPost]
        [LayoutInjecter(Layouts.Dialog)]
        public ActionResult CreateVm(VmModel model)
        {
            try
            {
                // Looked up before any model changes. The id list is copied onto the model so the
                // service can tell which templates take the Windows-style handling.
                var windowTemplateIds = clusterSettingsServiceClient.GetWindowTemplateIds();
	            var failOverCluster = failoverClient.GetAllFailOverClusterSetting(AuthenticatedUser.UserName);
                // VmUserRequest ends up non-null either way. It is reset to an empty request when
                // the form sent none, or when Domain is the literal "No Domain", which drops any
                // user details typed for a domain join.
                if (model.VmUserRequest != null)
                {
                    if (model.Domain == "No Domain")
                    {
                        model.VmUserRequest = new VmUserRequestModel();
                    }
                }
                else
                {
                    model.VmUserRequest = new VmUserRequestModel();
                }

                model.WindowTemplateIds = windowTemplateIds;
                // Surrounding whitespace is removed before the password is stored. A null
                // AdminPassword throws here and ends in the catch branch.
                model.AdminPassword = model.AdminPassword.Trim();
                // Runs after the password is trimmed and before the create call, so whatever it
                // does to the model is included in the request.
                UploadPemFile(model);

                var response = new OperationResponse();
                // A FocId of 0 means no failover cluster is configured. Any other value sends the
                // request through the failover client instead.
                if (failOverCluster.FocId == 0)
                    response = vmServiceClient.AddVirtualMachine(model);
                else
                    response = failoverClient.ProcessVirtualMachineAs(model);

                // Validation failures carry RedirectUrl so the client can navigate. Every other
                // result leaves it out of the payload.
                if (response.Result == OperationResult.ValidationError)
                    return Json(new
                    {
                        response.IsRedirect,
                        response.Message,
                        Title = ApplicationConstants.HyperCloud,
                        Result = response.Result.ToString(),
                        response.RedirectUrl
                    }, JsonRequestBehavior.AllowGet);
                return Json(new
                {
                    response.IsRedirect,
                    response.Message,
                    Title = ApplicationConstants.HyperCloud,
                    Result = response.Result.ToString()
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including the service calls, becomes an
                // OperationResponse. It is returned in the same shape as the validation branch.
                var response = GetProcessExceptionMessage(ex);
                return Json(new
                {
                    response.IsRedirect,
                    response.Message,
                    Title = ApplicationConstants.HyperCloud,
                    Result = response.Result.ToString(),
                    response.RedirectUrl
                }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Posts a reinstall. The stored VM is loaded first so that its RequestId, not a value from
        /// the form, travels with the request.
        /// </summary>
        [HttpPost]
        [LayoutInjecter(Layouts.Dialog)]
        public ActionResult ReinstallVm(ReinstallVmModel model)
        {
            try
            {
	            var vmDetailModel = vmServiceClient.GetVirtualMachineById(model.VirtualMachineId);
	            var failOverCluster = failoverClient.GetAllFailOverClusterSetting(AuthenticatedUser.UserName);

                model.RequestId = vmDetailModel.RequestId;

				OperationResponse vmResponse;

				// Same routing rule as CreateVm: a cluster id of 0 uses the VM service, anything
				// else uses the failover client.
				if (failOverCluster.FocId == 0)
					vmResponse = vmServiceClient.ReinstallVm(model);
				else
					vmResponse = failoverClient.ProcessVirtualMachineRp(model);

				if (vmResponse.Result == OperationResult.ValidationError)
					return Json(new
					{
						vmResponse.IsRedirect,
						vmResponse.Message,
						Title = ApplicationConstants.HyperCloud,
						Result = vmResponse.Result.ToString(),
						vmResponse.RedirectUrl
					}, JsonRequestBehavior.AllowGet);

				return Json(new
                {
                    vmResponse.IsRedirect,
                    vmResponse.Message,
                    Title = ApplicationConstants.HyperCloud,
                    Result = vmResponse.Result.ToString()
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                var response = GetProcessExceptionMessage(ex);
                return Json(new
                {
                    response.IsRedirect,
                    response.Message,
                    Title = ApplicationConstants.HyperCloud,
                    Result = response.Result.ToString(),
                    response.RedirectUrl
                }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Builds the edit form by copying the stored VM field by field. ImportedBy, ImportDate and
        /// CreationDate are set to null rather than copied.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditVm(int virtualMachineId)
        {
            var vm = vmServiceClient.GetVirtualMachineById(virtualMachineId);

            var model = new VmModel
            {
                VirtualMachineId = virtualMachineId,
                AdminName = vm.AdminName,
                DisplayName = vm.DisplayName,
                ServerId = vm.ServerId,
                ServerName = vm.ServerName,
                ProcessorCount = vm.ProcessorCount,
                RequestId = vm.RequestId,
                RamSize = vm.RamSize,
                Hdd = vm.Hdd,
                ExpiryDate = vm.ExpiryDate,
                OsTemplate = vm.OsTemplate,
                PublicIpAddressCount = vm.PublicIpAddressCount,
                ProviderName = vm.ProviderName,
                ProviderType = vm.ProviderType,
                TemplateName = vm.TemplateName,
                BandwidthInMb = vm.BandwidthInMb,
                PrivateIpAddressCount = vm.PrivateIpAddressCount,
                Provider = vm.Provider,
                OperatingSystem = vm.OperatingSystem,
                OwnerId = vm.OwnerId,
                UsageType = vm.UsageType,
                VirtualMachineName = vm.VirtualMachineName,
                ProvisionDate = vm.ProvisionDate,
                ModifiedDate = vm.ModifiedDate,
                VirtualMachineState = vm.VirtualMachineState,
                Owner = vm.Owner,
                IsPublic = vm.IsPublic,
                CreatedBy = vm.CreatedBy,
                ModifiedBy = vm.ModifiedBy,
                ImportedBy = null,
                ImportDate = null,
                CreationDate = null,
                Version = vm.Version,
                IsDefaultThumbnail = vm.IsDefaultThumbnail,
                VirtualPort = vm.VirtualPort,
                LoginUserName = vm.LoginUserName,
                IconPath = vm.IconPath,
                IsPersistent = vm.IsPersistent,
                IsMonitored = vm.IsMonitored,
                IsLinux = vm.IsLinux,
                RegionId = vm.RegionId,
                RegionName = vm.RegionName,
            };
            // Settings reach the view through ViewBag under "VmSettings", and resources linked to
            // this VM id go into provisionedResourceWithExpiryBeforeModel. The view needs both
            // along with the model.
            var settingsModel = vmServiceClient.GetVirtualMachineSettings(virtualMachineId);
            SetViewBagData("VmSettings", settingsModel);
            provisionedResourceWithExpiryBeforeModel = vmServiceClient.GetResourceByLinkedId(virtualMachineId);
            return View(model);
        }

        /// <summary>
        /// Read-only property panel. It copies only the identity, dates, state and server fields
        /// from the stored VM.
        /// </summary>
        [HttpGet]
        public ActionResult VmGeneralProperties(int virtualMachineId)
        {
            var vm = vmServiceClient.GetVirtualMachineById(virtualMachineId);

            var model = new VmModel
            {
                VirtualMachineId = virtualMachineId,
                DisplayName = vm.DisplayName,
                VirtualMachineName = vm.VirtualMachineName,
                LoginUserName = vm.LoginUserName,
                OsTemplate = vm.OsTemplate,
                ExpiryDate = vm.ExpiryDate,
                RequestId = vm.RequestId,
                ProvisionDate = vm.ProvisionDate,
                ModifiedDate = vm.ModifiedDate,
                OperatingSystem = vm.OperatingSystem,
                VirtualMachineState = vm.VirtualMachineState,
                ServerId = vm.ServerId,
                ServerName = vm.ServerName
            };
            return View("VmGeneralProperties", model);
        }

        /// <summary>
        /// Loads all VLan key/value pairs for the current user into an otherwise empty VmModel. The
        /// userId argument is not used in the lookup.
        /// </summary>
        [HttpGet]
        public ActionResult IncludeVlans(int userId)
        {
            var vLans = keyValuesPairServiceClient.GetAllKeyValuePairs(AuthenticatedUser.UserId,
                AuthenticatedUser.UserName,
                KeyValuesPairType.VLan.GetHashCode());
            var model = new VmModel {VLans = vLans};
            return PartialView("IncludeVlans", model);
        }
        /// <summary>
        /// Same VLan list as IncludeVlans, plus the VM's current public and private VLan ids, so
        /// the view can preselect them.
        /// </summary>
        [HttpGet]
        public ActionResult EditVlans(int virtualMachineId)
        {
            var vLans = keyValuesPairServiceClient.GetAllKeyValuePairs(AuthenticatedUser.UserId,
                AuthenticatedUser.UserName,
                KeyValuesPairType.VLan.GetHashCode());
            var vm = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            var model = new VmModel
            {
                VLans = vLans,
                VirtualMachineId = virtualMachineId,
                PublicVLanId = vm.PublicVLanId,
                PrivateVLanId = vm.PrivateVLanId
            };
            return View("EditVlans", model);
        }

        /// <summary>
        /// Details page. The flags say whether the page follows a create or an update, and
        /// ShowAdminFields decides whether admin-only fields appear.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ShowVmDetails(int virtualMachineId, bool creationSummary = false,
            bool updationSummary = false)
        {
            var model = vmServiceClient.GetVirtualMachineById(virtualMachineId);

            SetViewBagData("VirtualMachineId", virtualMachineId);
            SetViewBagData("CreationSummary", creationSummary);
            SetViewBagData("UpdationSummary", updationSummary);

            if (IsForPowerUser)
            {
                // Power users see admin fields unless dashboard-only mode is on and this VM is not
                // the dashboard VM. For example, mode on with another VM gives false, mode off
                // gives true, and non-power users always get true.
                var showAdminFields = !(ShowOnlyForDashboardVm && !IsDashboardVm(virtualMachineId));
                SetViewBagData("ShowAdminFields", showAdminFields);
            }
            else
            {
                SetViewBagData("ShowAdminFields", true);
            }
            return View(model);
        }

        /// <summary>
        /// Saves edits and returns a fixed success JSON with an empty message. It does not check
        /// the service's return value, so only an exception yields a different result.
        /// </summary>
        [HttpPost]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UpdateVm(UpdateVmModel model)
        {
            try
            {
                var windowTemplateIds = clusterSettingsServiceClient.GetWindowTemplateIds();
                var vm = vmServiceClient.GetVirtualMachineById(model.VirtualMachineId);
                if (model.Domain == "No Domain")
                {
                    model.VmUserRequest = new VmUserRequestModel();
                }
                // ExpiryDate is taken from the stored VM, so any expiry value posted with the form
                // is ignored.
                model.ExpiryDate = vm.ExpiryDate;
                model.WindowTemplateIds = windowTemplateIds;
                vmServiceClient.UpdateVirtualMachine(model);
                return Json(new { IsRedirect = false, Message = "", Title = ApplicationConstants.HyperCloud, Result = OperationResult.Success.ToString(), RedirectUrl = "" }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                var response = GetProcessExceptionMessage(ex);
                return Json(new
                {
                    response.IsRedirect,
                    response.Message,
                    Title = ApplicationConstants.HyperCloud,
                    Result = response.Result.ToString(),
                    response.RedirectUrl
                }, JsonRequestBehavior.AllowGet);
            }
        }
        
        /// <summary>
        /// Confirmation dialog for deletion. The title wraps the display name in quotes, so a VM
        /// named Web01 gives the title Delete "Web01".
        /// </summary>
        public ActionResult DeleteVm(int virtualmachineid)
        {
            var model = vmServiceClient.GetVirtualMachineById(virtualmachineid);
            SetListTitle(@"Delete """ + model.DisplayName + @"""");
            SetViewBagData("Entity", "Virtual Machine");
            return PartialView(model);
        }

        /// <summary>
        /// Autocomplete source. It returns the current user's VMs that match term, as JSON
        /// reachable by GET.
        /// </summary>
        public JsonResult GetAllVms(string term)
        {
            var vms = vmServiceClient.GetAllVms(term, AuthenticatedUser.UserId, AuthenticatedUser.UserName);
            return Json(vms, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Caching is disabled so every check for a name reaches the server. Looks up a VM by
        /// display name and returns it with display fields adjusted for the form.
        /// </summary>
        [OutputCache(NoStore = true, Duration = 0, VaryByParam = "None")]
        public JsonResult VarifyVmName(string displayName)
        {
            try
            {
                var response = vmServiceClient.GetVirtualMachineByName(displayName);
                // The template list depends on the VM's provider, and the OS group name is taken
                // from the template whose Value equals the VM's OsTemplate. With no match,
                // SelectedOsName is used.
                var template = serverServiceClient.GetOsTemplates(GetOsTemplateTypeById(response.ProviderId));
                response.OperatingSystem = template.Any(x => x.Value == response.OsTemplate)
                    ? template.FirstOrDefault(x => x.Value == response.OsTemplate).GroupName
                    : ApplicationConstants.SelectedOsName;
                // Compared in lower case. For templates in the Windows template id list, both
                // password fields are replaced with a mask and the admin name is fixed. For other
                // templates in that group, ConfirmPassword is copied from AdminPassword so the
                // form validates.
                if (response.OperatingSystem.ToLower() == "windows")
                {
                    var currentWindowTemplateIds = clusterSettingsServiceClient.GetWindowTemplateIds();
                    if (currentWindowTemplateIds.IndexOf(response.OsTemplate) >= 0)
                    {
                        response.ConfirmPassword = ApplicationConstants.AdminPasswordMask;
                        response.AdminPassword = ApplicationConstants.AdminPasswordMask;
                        response.AdminName = ApplicationConstants.WindowAdminName;
                    }
                    else
                    {
                        response.ConfirmPassword = response.AdminPassword;
                    }
                }

                var osTemplate = response.OsTemplate;
                bool inTemplate = template.Any(x => x.Value == response.OsTemplate);
                // IsUbuntu is set only when all three hold: the admin name equals UbuntuAdminName
                // ignoring case, the template exists in the list, and its Text is not the one
                // excluded template text.
                if (string.Equals(response.AdminName, ApplicationConstants.UbuntuAdminName,
                    StringComparison.CurrentCultureIgnoreCase) && inTemplate && !string.Equals(template.FirstOrDefault(x => x.Value == osTemplate).Text, "CentOS 6.3 64 bit",
                        StringComparison.CurrentCultureIgnoreCase))
                {
                    response.IsUbuntu = true;
                }
                 
                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                // Any failure returns an object with only an empty RedirectUrl, which the caller
                // gets instead of VM data.
                return Json(new { RedirectUrl = "" });
            }
        }

        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult TransferVm()
        {
            var model = new TransferVmModel();
            return View(model);
        }

        /// <summary>
        /// Redirects to the list when the service reports the transfer succeeded, otherwise to the
        /// Error action of the Base controller.
        /// </summary>
        [HttpPost]
        public ActionResult TransferVm(TransferVmModel model)
        {
            var hasTransfered = vmServiceClient.TransferVm(model);
            if (hasTransfered)
            {
                return RedirectToAction("Index", new { userName = string.Empty });
            }
            return RedirectToAction("Error", "Base");
        }

        /// <summary>
        /// Raw VM settings as JSON for client scripts. These are the same settings EditVm places in
        /// ViewBag.
        /// </summary>
        public JsonResult GetVmSettings(int virtualMachineId)
        {
            var model = vmServiceClient.GetVirtualMachineSettings(virtualMachineId);
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Current VM state as JSON, for callers that poll without reloading the page.
        /// </summary>
        public JsonResult GetVmCurrentState(int virtualMachineId)
        {
            var model = vmServiceClient.GetVirtualMachineCurrentState(virtualMachineId);
            return Json(model, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds a remote desktop connection file from the key/value settings for the VM. If the
        /// service returns no settings, JSON with an alert message is returned instead of a file.
        /// </summary>
        public ActionResult Rdp(int vmid = 0)
        {
            var vm = vmServiceClient.GetVirtualMachineById(vmid,false);
            var model = vmServiceClient.GetRdpFile(vm.VirtualMachineId);
            if (model != null)
            {
                // The "address" entry provides both the host used in place of @prefix and the IP
                // put into the download name.
                var node = model.FirstOrDefault(x => x.Key == "address");
                byte[] fileBytes = model.Aggregate("",
                    (current, task) =>
                        current + (task.Key + @":s:" + task.Value.Replace("@prefix", node.Value.Replace(@":3389", "") + @"\") + "\r\n")).ToByteArray();

                var vmIp = node.Value;
                if (vmIp != null && vmIp.Contains(':'))
                    vmIp = vmIp.Split(':')[0];
                return File(fileBytes, ApplicationConstants.MimeConentTypeOctetStream,
                    ApplicationConstants.DownloadFileName.Replace("{vmmachineIp}", vmIp));
            }
            else
            {
                return Json(new
                {
                     Message = "No Rdp settings found.",
                        Title= ApplicationConstants.AlertTitle
                }, JsonRequestBehavior.AllowGet);
            }

        }

        #endregion Virtual Machine Actions

        #region Panel Configuration Operations

        /// <summary>
        /// Shows the stored panel configuration entries for editing.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult VmWebSetting()
        {
            var panelConfigModel = panelConfigurationServiceClient.GetPanelConfigurations();
            return View(panelConfigModel);
        }

        /// <summary>
        /// Saves the posted name/value pairs as panel configuration. The JSON asks the client to
        /// redirect back to VmWebSetting with a success message.
        /// </summary>
        [HttpPost]
        public ActionResult SaveSettings(Dictionary<string, string> itemValues)
        {
            panelConfigurationServiceClient.SetPanelConfigurations(itemValues);
            return Json(new
            {
                RedirectUrl = Url.Action("VmWebSetting"),
                IsRedirect = true,
                Title = ApplicationConstants.HyperCloud,
                Message = MessageConstants.PanelConfigSuccess,
                Result = OperationResult.Success.ToString()
            },
                JsonRequestBehavior.AllowGet);
        }

        #endregion Panel Configuration Operations

        #region KeyValue Pair Operations
        /// <summary>
        /// Creates an SSH key pair record tied to an OS template. The new id is returned as
        /// KeyValuePairId so the form can select it.
        /// </summary>
        public JsonResult CreateKeyValuePair(string pairName, int osTemplateId)
        {
            var keyValueItem = new KeyValuePairItemModel
            {
                Name = pairName,
                Type = KeyValuesPairType.SshKey.GetHashCode(),
                OsTemplateId = osTemplateId
            };
            var response = keyValuesPairServiceClient.CreateKeyValuePair(keyValueItem);

            return Json(new
            {
                RedirectUrl = Url.Action(""),
                IsRedirect = true,
                response.Message,
                response.Result,
                KeyValuePairId = response.Id
            },
                JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Writes the stored key value into a .pem file named after the pair inside the downloads
        /// folder, then sends that file as an attachment.
        /// </summary>
        public ActionResult DownloadFile(string pairName)
        {
            var keyValues = keyValuesPairServiceClient.DownloadFile(pairName);
            // The folder path is normalized to end in exactly one separator. Without it, a sibling
            // folder whose name starts with the same text, such as DownloadsX, would also pass the
            // prefix check below.
            string downloadsFolder = Path.GetFullPath(Server.MapPath(ApplicationConstants.Downloads))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string strFilePath = Path.GetFullPath(downloadsFolder + keyValues.Name + ".pem");
            // Names that resolve outside the downloads folder get HTTP 400. For example, a name of
            // ../x resolves to the parent folder, which fails StartsWith.
            if (!strFilePath.StartsWith(downloadsFolder, StringComparison.OrdinalIgnoreCase))
            {
                return new HttpStatusCodeResult(400);
            }
            StreamWriter objStreamWriter;
            // CreateText overwrites any existing file with the same name. The file is flushed and
            // closed before ReadAllBytes reads it back.
            objStreamWriter = System.IO.File.CreateText(strFilePath);
            objStreamWriter.WriteLine(keyValues.SshPublicKeyValue);
            objStreamWriter.Flush();
            objStreamWriter.Close();
            Response.AppendHeader("content-disposition", "attachment; filename=" + keyValues.Name+".pem");
            Response.ContentType = "application/octet-stream";
            return new FileContentResult(System.IO.File.ReadAllBytes(strFilePath), "application/octet-stream");
        }

        /// <summary>
        /// Upload dialog for a .pem file. It carries the machine id that FetchPassword needs.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        [HttpGet]
        public ActionResult PemFileUpload(int machineId)
        {
            var model = new KeyValuePairItemModel { MachineId = machineId };

            return View("_PemFileUpload", model);
        }

        /// <summary>
        /// Retrieves a VM password using the uploaded key's name. Only the file name matters here,
        /// because the uploaded content is not read.
        /// </summary>
        public ActionResult FetchPassword(int machineId, IEnumerable<HttpPostedFileBase> files)
        {
            var file = files.FirstOrDefault();
            // Keeps the text after the last backslash, because some browsers send a full client
            // path. C:\keys\mykey.pem becomes mykey.pem, and the Replace then gives mykey.
            String path = file != null ? file.FileName.Substring(file.FileName.LastIndexOf('\\') + 1) : string.Empty;
            if (!string.IsNullOrEmpty(path))
            {
                path = path.Replace(".pem", "");
            }
            else
            {
                // With no file, or an empty name, an exception is thrown instead of a JSON reply.
                throw new NullReferenceException("Please select file to upload.");
            }
            string password = vmServiceClient.VirtualMachinePassword(machineId, path).RetrievedPassword;
            // The message and button texts come from the switch-provider confirmation. The
            // retrieved password is included in Password.
            return Json(new
            {
                Title = ApplicationConstants.HyperCloud,
                Message = MessageConstants.SwitchProviderConfirmation,
                CancelButtonText = "No",
                ConfirmButtonText = "Yes",
                CloseCallback = "hidePopupinModal",
                SubmitCallback = "SwitchConfirm",
                Password = password,
                Result = OperationResult.Success.ToString()
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion KeyValue Pair Operations

        #region VM Node Matrix
        /// <summary>
        /// Asks the failover client to move a VM to another cluster node. Success and failure both
        /// return the same dialog shape, and on failure Message is the exception text.
        /// </summary>
        public ActionResult ChangeVmNodeInFOC(ChangeVmServerModel searchModel)
        {
            try
            {
                failoverClient.ChangeVmNodeInFOC(searchModel);
                return Json(new
                {
                    Message = MessageConstants.SuccessVMMigrateNode,
                    Title = ApplicationConstants.NotificationTitle,
                    CancelButtonText = "Cancel",
                    ConfirmButtonText = "OK",
                    CloseCallback = "hidePopupinModal"
                }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new
                {
                    Message = ex.Message,
                    Title = ApplicationConstants.NotificationTitle,
                    CancelButtonText = "Cancel",
                    ConfirmButtonText = "OK",
                    CloseCallback = "hidePopupinModal"
                }, JsonRequestBehavior.AllowGet);
            }
        }

        #endregion

        #region Reports

        /// <summary>
        /// Bandwidth-out chart for the last VmTabDate days up to now. The VM details are attached
        /// so the partial can label the chart, and graphtype is passed on as a string.
        /// </summary>
        public PartialViewResult VmBandwidthUsageReport(int graphtype = 0, int virtualMachineId = 0)
        {
            // Chart height comes from the div size stored in the session and from the chart area
            // id. Values missing from the session reach the height calculation as whatever
            // SessionHelper.Get returns.
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);
            var chartArea = WidgetConstants.VmBandwidthUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);

            var searchModel = new VmResourceStatsSearchModel
            {
                StartDate = DateTime.Now.AddDays(-WidgetConstants.VmTabDate),
                EndDate = DateTime.Now,
                StatsType = ResourceStatsType.BandwidthOutInMBytes.ToId(),
                VirtualMachineId = virtualMachineId
            };

            var model = vmServiceClient.GetVmBandwidthStats(searchModel);
            var  vmDetailModel = vmServiceClient.GetVirtualMachineById(virtualMachineId);
			model.VmDetailModel = vmDetailModel;
            model.Height = height;
            model.GraphType = graphtype.ToString();
            return PartialView("_VmBandwidthUsageReport", model);
        }
        /// <summary>
        /// Hourly bandwidth-out for the single day usageDate, with start and end set to the same
        /// date and the interval fixed to hourly.
        /// </summary>
        public PartialViewResult VmBandwidthUsageReportHourly(DateTime usageDate, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);
            var chartArea = WidgetConstants.VmBandwidthUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);

            var searchModel = new VmResourceStatsSearchModel
            {
                GraphInterval = ResourceGraphIntervals.HourlyInterval.ToString(),
                StartDate = usageDate,
                EndDate = usageDate,
                StatsType = ResourceStatsType.BandwidthOutInMBytes.ToId(),
                VirtualMachineId = virtualMachineId
            };
            var model = vmServiceClient.GetVmBandwidthStats(searchModel);
            model.Height = height;
            return PartialView("_VmBandwidthUsageReportHourly", model);
        }

        /// <summary>
        /// Writes a bandwidth-out CSV for the chosen day and graph type into the downloads folder,
        /// then returns it as a CSV file. reportType is not used.
        /// </summary>
        public FileContentResult DownloadBandwidthReport(DateTime usageDate, string reportType, int graphType, int virtualMachineId = 0)
        {
            IEnumerable<int> bandwidthReportType = new List<int> { ResourceStatsType.BandwidthOutInMBytes.ToId()};
            var pathToCsv = DownloadBandwidthStatsReport(Server.MapPath(ApplicationConstants.Downloads), bandwidthReportType, graphType, usageDate, virtualMachineId);
            return DownloadHelper.Download(pathToCsv, ApplicationConstants.MimeConentTypeCsv);
        }

        /// <summary>
        /// Maps a resource column id, compared as a decimal string, to a report file name. Each
        /// check overwrites the previous one, so later groups win, and only the first item's name
        /// is returned. Empty Items gives null, and an id outside these groups gives an empty
        /// string.
        /// </summary>
        private string GetFileName(VmResourceStatsSearchModel resourceStatsSearchModel)
        {
            return resourceStatsSearchModel.Items.Select(item =>
            {
                var fileName = string.Empty;
                if (item.ProvisionedResources == ProvisionedResourcesColumns.Ram.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.RamInGigabyte.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.RamInMegabyte.GetHashCode().ToString())
                {
                    fileName = ApplicationConstants.VmRamUsage;
                }
                if (item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInMb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInTb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInKb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInGb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInMbPs.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.BandwidthInKbPs.GetHashCode().ToString())
                {
                    fileName = ApplicationConstants.VmBandwidthUsage;

                }
                if (item.ProvisionedResources == ProvisionedResourcesColumns.ProcessorCount.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.ProcessorSpeeds.GetHashCode().ToString())
                {
                    fileName = ApplicationConstants.VmCPUUsage;

                }
                if (item.ProvisionedResources == ProvisionedResourcesColumns.HardDiskInGb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.HardDiskInMb.GetHashCode().ToString() ||
                    item.ProvisionedResources == ProvisionedResourcesColumns.HardDiskInTb.GetHashCode().ToString())
                {
                    fileName = ApplicationConstants.VmHDDUsage;

                }
                return fileName;
            }).FirstOrDefault();
        }

        /// <summary>
        /// Memory chart for usageDate, using the configured graph interval. RamSize is copied from
        /// the VM when it is found, so the chart can show capacity.
        /// </summary>
        public PartialViewResult VmRamUsageReport(DateTime usageDate, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);
            var chartArea = WidgetConstants.VmRamUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);

            var searchModel = GetResourceStatsSearchModel(usageDate, 0, panelConfigurationServiceClient.GetResourceGraphInterval(), virtualMachineId);
            searchModel.StatsType = ResourceStatsType.Memory.ToId();
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            var vmModel = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            if (vmModel != null)
            {
                model.RamSize = vmModel.RamSize;
            }
            model.Height = height;
            return PartialView("_VmRamUsageReport", model);
        }

        /// <summary>
        /// Memory chart over the last VmTabDate days. StartDate and EndDate are set again after the
        /// helper builds the model, so the window always ends at now.
        /// </summary>
        public PartialViewResult DailyMonthlyVmRamUsageReport(int graphtype = 0, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);
            var chartArea = WidgetConstants.VmRamUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);
            var searchModel = GetResourceStatsSearchModel(DateTime.Now.AddDays(-WidgetConstants.VmTabDate), 0, panelConfigurationServiceClient.GetResourceGraphInterval(), virtualMachineId);
            searchModel.StatsType = ResourceStatsType.Memory.ToId();
            searchModel.StartDate = DateTime.Now.AddDays(-WidgetConstants.VmTabDate);
            searchModel.EndDate = DateTime.Now;
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            var vmModel = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            if (vmModel != null)
            {
                model.RamSize = vmModel.RamSize;
            }
            model.Height = height;
            model.GraphType = graphtype.ToString();
            return PartialView("_DailyMonthlyVmRamUsageReport", model);
        }

        /// <summary>
        /// CPU chart for usageDate, using the configured interval. Unlike the RAM report, no VM
        /// capacity is attached.
        /// </summary>
        public PartialViewResult VmCpuUsageReport(DateTime usageDate, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);
            var chartArea = WidgetConstants.VmCPUUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);

            var searchModel = GetResourceStatsSearchModel(usageDate, 0, panelConfigurationServiceClient.GetResourceGraphInterval(), virtualMachineId);

            searchModel.StatsType = ResourceStatsType.Cpu.ToId();
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            model.Height = height;
            return PartialView("_VmCpuUsageReport", model);
        }
        /// <summary>
        /// CPU chart over the last VmTabDate days ending now. graphtype selects the daily or
        /// monthly view.
        /// </summary>
        public PartialViewResult DailyMonthlyVmCpuUsageReport(int graphtype = 0, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);

            var chartArea = WidgetConstants.VmCPUUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);
            var searchModel = GetResourceStatsSearchModel(DateTime.Now.AddDays(-WidgetConstants.VmTabDate), 0, panelConfigurationServiceClient.GetResourceGraphInterval(), virtualMachineId);
            searchModel.StatsType = ResourceStatsType.Cpu.ToId();
            searchModel.StartDate = DateTime.Now.AddDays(-WidgetConstants.VmTabDate);
            searchModel.EndDate = DateTime.Now;
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            model.Height = height;
            model.GraphType = graphtype.ToString();
            return PartialView("_DailyMonthlyVmCpuUsageReport", model);
        }

        /// <summary>
        /// Disk chart for usageDate that asks for read, write and IO rates together as one
        /// comma-separated list of ids.
        /// </summary>
        public PartialViewResult VmDiskIoUsageReport(DateTime usageDate, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);

            var chartArea = WidgetConstants.VmHDDUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);
            var searchModel = GetVmResourceStatsSearchModel(usageDate);
            searchModel.StatsTypes = ResourceStatsType.ReadRate.ToId() + ApplicationConstants.CommaSeparator + ResourceStatsType.WriteRate.ToId() + ApplicationConstants.CommaSeparator + ResourceStatsType.IoRate.ToId();
            //vm
            searchModel.IsForHostMachine = false;
            searchModel.VirtualMachineId = virtualMachineId;
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            var vmModel = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            // HDD size is attached only when both lookups return data. The Height assignment after
            // this runs either way.
            if (model != null && vmModel != null)
            {
                model.DiskSpaceSize = vmModel.Hdd;
            }
            model.Height = height;
            return PartialView("_VmDiskIoUsageReport", model);
        }
        /// <summary>
        /// Same three disk rates over the last VmTabDate days ending now, rendered by the
        /// daily/monthly disk partial.
        /// </summary>
        public PartialViewResult DiskIOUsageReport(int graphtype = 0, int virtualMachineId = 0)
        {
            var heightFromSession = SessionHelper.Get<int>(ApplicationConstants.HeightOfDiv);
            var widthFromSession = SessionHelper.Get<int>(ApplicationConstants.WidthOfDiv);

            var chartArea = WidgetConstants.VmHDDUsageReportId;
            int height = panelConfigurationServiceClient.GetHeightOfChart(heightFromSession, widthFromSession, chartArea);
            var searchModel = GetVmResourceStatsSearchModel(DateTime.Now.AddDays(-WidgetConstants.VmTabDate));
            searchModel.StatsTypes = ResourceStatsType.ReadRate.ToId() + ApplicationConstants.CommaSeparator + ResourceStatsType.WriteRate.ToId() + ApplicationConstants.CommaSeparator + ResourceStatsType.IoRate.ToId();
            //vm 
            searchModel.IsForHostMachine = false;
            searchModel.VirtualMachineId = virtualMachineId;
            searchModel.StartDate = DateTime.Now.AddDays(-WidgetConstants.VmTabDate);
            searchModel.EndDate = DateTime.Now;
            var model = vmServiceClient.GetVmResouceUsageStats(searchModel);
            var vmModel = vmServiceClient.GetVirtualMachineById(virtualMachineId);
            if (model != null && vmModel != null)
            {
                model.DiskSpaceSize = vmModel.Hdd;
            }
            model.GraphType = graphtype.ToString();
            model.Height = height;
            return PartialView("_DailyMonthlyVmDiskIOReport", model);
        }

        /// <summary>
        /// Renders the import page. The import itself is not handled by this controller.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ImportVirtualMachines()
        {
            return View();
        }
    }

    #endregion Reports  

}
