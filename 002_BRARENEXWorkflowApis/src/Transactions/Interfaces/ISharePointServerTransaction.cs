/*
 * Declares SharePoint server queries: a connectivity check and web applications from supplied
 * settings, web applications and locales by server role id, and web templates from a template DTO.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePointServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointServerTransaction
    {
        StatusDto CheckSharePointServerConnectivity(SharePointSettingsDto sharePointSettingsDto);

        SharePointWebApplicationListDto GetSharePointWebApplications(SharePointSettingsDto sharePointSettingsDto);

        SharePointWebApplicationListDto GetSharePointWebApplications(int serverRoleId);

        SharePointLocaleListDto GetSharePointLocales(int serverRoleId);

        SharePointWebTemplateListDto GetSharePointWebTemplates(SharePointWebTemplateDto sharePointWebTemplateDto);
    }
}
