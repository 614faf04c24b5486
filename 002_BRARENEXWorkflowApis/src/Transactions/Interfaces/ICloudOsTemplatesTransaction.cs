using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for cloud OS templates.
    /// </summary>
    public interface ICloudOsTemplatesTransaction
    {
        CloudOsTemplatesDto ListCloudOsTemplates(CloudOsTemplateSearchDto osTemplateSearch);

        /// <summary>
        /// One method handles both insert and update.
        /// </summary>
        CloudOsTemplateDto AddUpdateCloudOsTemplate(CloudOsTemplateDto osTemplate);

        CloudOsTemplateDto GetCloudOsTemplateDetails(int cloudOSTemplateId);

        StatusDto DeleteCloudOsTemplate(int cloudOSTemplateId, int apiUserId);

        /// <summary>
        /// Returns VHD details for the template with the given id.
        /// </summary>
        VHDDetailsDto InspectAmazonDisk(int clouOSTemplateId);
    }
}
