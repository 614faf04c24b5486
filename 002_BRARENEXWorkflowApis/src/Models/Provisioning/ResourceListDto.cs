using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Provisioning
{
    /// <summary>The resource lists the Office 365 sync reads (HomeController.GetResourcesLists): the panel's plans.</summary>
    public class ResourceListDto
    {
        public List<BRARENEX.DAL.Entities.Plan> HCPlans { get; set; }
    }
}
