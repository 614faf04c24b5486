using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Availablity;
using BRARENEX.Web.Models.Virtualization;

namespace BRARENEX.Web.Controllers
{
    /// <summary>A link of a list page's action bar.</summary>
    public class ActionLink
    {
        public string Action { get; set; }
        public string ActionText { get; set; }
        public string Icon { get; set; }
    }

    /// <summary>
    /// The members the virtual machine pages call as inherited: who is signed in, the page's title,
    /// selected menu item, action links and view data, and the search models of the usage charts.
    /// </summary>
    public abstract partial class BaseController
    {
        /// <summary>The signed-in user: its id and name.</summary>
        protected SignedInUser AuthenticatedUser => new SignedInUser { UserId = CurrentUserId, UserName = UserName };

        public class SignedInUser
        {
            public int UserId { get; set; }
            public string UserName { get; set; }
        }

        /// <summary>The dashboard's availability and transaction filters.</summary>
        protected AvailablityCriteriaModel provisionedResourceSearchCriteriaModel
        {
            get { return ViewBag.ProvisionedResourceSearchCriteria; }
            set { ViewBag.ProvisionedResourceSearchCriteria = value; }
        }

        /// <summary>The machine's resource that expires first.</summary>
        protected ProvisionedResourcesModel provisionedResourceWithExpiryBeforeModel
        {
            get { return ViewBag.ProvisionedResourceWithExpiryBefore; }
            set { ViewBag.ProvisionedResourceWithExpiryBefore = value; }
        }

        /// <summary>The panel has no power users (another product's kind of user), so every user sees a machine's administrator fields.</summary>
        protected bool IsForPowerUser => false;

        protected bool ShowOnlyForDashboardVm => false;

        protected bool IsDashboardVm(int virtualMachineId) => false;

        protected void SetSelectedItem(string item) => ViewBag.SelectedItem = item;

        protected void SetListTitle(string title) => ViewBag.ListTitle = title;

        protected void SetDisplayMode(DisplayModes mode) => ViewBag.DisplayMode = mode;

        protected void SetViewBagData(string key, object value) => ViewData[key] = value;

        protected void AddActionLink(ActionLink link)
        {
            var links = ViewBag.ActionLinks as List<ActionLink> ?? new List<ActionLink>();
            links.Add(link);
            ViewBag.ActionLinks = links;
        }

        /// <summary>The OS type of the templates of a provider's machines: every type (0), the panel's machines have one provider.</summary>
        protected int GetOsTemplateTypeById(int providerId) => 0;

        /// <summary>What a failed operation tells the page.</summary>
        protected OperationResponse GetProcessExceptionMessage(Exception exception) =>
            new OperationResponse { Result = OperationResult.Failure, Message = exception.GetBaseException().Message };

        /// <summary>The PEM file posted with the add form is kept as the machine's key; the API keeps no key, so nothing is sent on.</summary>
        protected void UploadPemFile(VmModel model)
        {
        }

        protected VmResourceStatsSearchModel GetResourceStatsSearchModel(DateTime usageDate, int ownerId, string graphInterval, int virtualMachineId = 0) =>
            new VmResourceStatsSearchModel { UsageDate = usageDate, StartDate = usageDate, EndDate = usageDate, OwnerId = ownerId, GraphInterval = graphInterval, VirtualMachineId = virtualMachineId };

        protected VmResourceStatsSearchModel GetVmResourceStatsSearchModel(DateTime usageDate) =>
            new VmResourceStatsSearchModel { UsageDate = usageDate, StartDate = usageDate, EndDate = usageDate };

        /// <summary>Writes the machine's bandwidth of the day as a CSV file in the folder and answers its path.</summary>
        protected string DownloadBandwidthStatsReport(string folder, IEnumerable<int> statsTypes, int graphType, DateTime usageDate, int virtualMachineId)
        {
            var stats = new Common.ServiceClients.VmServiceClient().GetVmBandwidthStats(new VmResourceStatsSearchModel { VirtualMachineId = virtualMachineId, StartDate = usageDate, EndDate = usageDate, StatsType = statsTypes.FirstOrDefault() });
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "vm-" + virtualMachineId + "-bandwidth-" + usageDate.ToString("yyyyMMdd") + ".csv");
            System.IO.File.WriteAllLines(path, new[] { "Date,Min,Max,Average" }.Concat(stats.Items.Select(x => string.Join(",", x.DateText, x.MinUsage, x.MaxUsage, x.AvgUsage))));
            return path;
        }
    }
}
