using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    /// class for data transfer object of  organizations.
    /// </summary>
    public class ExchangeOrganizationOffersReportDto 
    {
        /// <summary>
        /// OrganizationId
        /// Gets/sets identifier of organization
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        /// CResource
        /// Gets/sets identifier of CResource
        /// </summary>
        public int CResourceId { get; set; }

        /// <summary>
        /// CResource
        /// Gets/sets name of CResource
        /// </summary>
        public string CResourceName { get; set; }

        /// <summary>
        /// CResource
        /// Gets/sets quantity of CResource
        /// </summary>
        public int CResourceUsedQty { get; set; }
    }
}
