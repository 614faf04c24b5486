/*
 * Search criteria for failover clusters on top of PaginationDto: cluster id, name, address, server
 * role and an optional creation-date range.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.FailoverCluster
{
    public class FailoverCluterSearchDto : PaginationDto
    {
        public int FailoverClusterId { get; set; }
        public string DisplayName { get; set; }
        public string FailoverIp { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>When true, only the clusters created from SDate to EDate.</summary>
        public bool SadData { get; set; }
        /// <summary>
        /// Dates that are not set stay at DateTime.MinValue.
        /// </summary>
        public System.DateTime SDate { get; set; }
        public System.DateTime EDate { get; set; }
    }
}
