/*
 * Carries the search criteria for virtual-machine resource statistics: the machine, resource,
 * owner, stats kind, graph interval, a single usage date and a start and end range, a host-machine
 * switch, and a list of provisioned resources.
 */
using System;

namespace BRARENEX.Web.Models.Virtualization
{
    public class VmResourceStatsSearchModel
    {
        public int VirtualMachineId { get; set; }

        public string VmResource { get; set; }

        public string Flag { get; set; }

        public DateTime UsageDate { get; set; }

        public int OwnerId { get; set; }

        public int StatsType { get; set; }

        public string StatsTypes { get; set; }

        public string GraphInterval { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public bool IsForHostMachine { get; set; }

        /// <summary>
        /// Starts as an empty list, so a newly created model has non-null Items until something
        /// assigns null.
        /// </summary>
        public System.Collections.Generic.List<Availablity.ProvisionedResourceModel> Items { get; set; } = new System.Collections.Generic.List<Availablity.ProvisionedResourceModel>();
    }
}
