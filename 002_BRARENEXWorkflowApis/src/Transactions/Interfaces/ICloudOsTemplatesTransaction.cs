/*
 * Declares management of cloud OS templates. There is a generic set with list, add-or-update,
 * details, delete and disk inspection. Beside it are Amazon and Azure sets, each with list, add,
 * update, details and delete, and each taking an apiUserId explicitly. Disk inspection returns
 * VHDDetailsDto, and the Azure set has no disk inspection call.
 */
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.VirtualizationServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ICloudOsTemplatesTransaction
    {
        CloudOsTemplatesDto ListCloudOsTemplates(CloudOsTemplateSearchDto osTemplateSearch);

        /// <summary>
        /// One call serves both add and update here. The provider sets split them and take the
        /// template id separately on update.
        /// </summary>
        CloudOsTemplateDto AddUpdateCloudOsTemplate(CloudOsTemplateDto osTemplate);

        CloudOsTemplateDto GetCloudOsTemplateDetails(int cloudOSTemplateId);

        StatusDto DeleteCloudOsTemplate(int cloudOSTemplateId, int apiUserId);

        VHDDetailsDto InspectAmazonDisk(int clouOSTemplateId);

        CloudOsTemplatesDto ListAmazonOsTemplates(CloudOsTemplateSearchDto osTemplateSearch, int apiUserId);
        CloudOsTemplateDto AddAmazonOsTemplate(CloudOsTemplateDto osTemplate, int apiUserId);
        CloudOsTemplateDto UpdateAmazonOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto osTemplate, int apiUserId);
        CloudOsTemplateDto GetAmazonOsTemplateDetails(int cloudOsTemplateId, int apiUserId);
        StatusDto DeleteAmazonOsTemplate(int cloudOsTemplateId, int apiUserId);
        VHDDetailsDto InspectDisk(int cloudOsTemplateId, int apiUserId);

        CloudOsTemplatesDto ListAzureOsTemplates(CloudOsTemplateSearchDto osTemplateSearch, int apiUserId);
        CloudOsTemplateDto AddAzureOsTemplate(CloudOsTemplateDto osTemplate, int apiUserId);
        CloudOsTemplateDto UpdateAzureOsTemplate(int cloudOsTemplateId, CloudOsTemplateDto osTemplate, int apiUserId);
        CloudOsTemplateDto GetAzureOsTemplateDetails(int cloudOsTemplateId, int apiUserId);
        StatusDto DeleteAzureOsTemplate(int cloudOsTemplateId, int apiUserId);
    }
}
