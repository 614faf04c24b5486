/*
 * Declares listing a user's SharePoint web applications and assigning a web application to a user.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SharePointServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointConfTransaction
    {
        SharePointUserWebApplicationListDto GetUserSPWebApplications(SharePointUserWebApplicationSearchDto webAppSearch);

        StatusDto AssignSPWebApp2User(AssignSharePointWebApplicationDto assignWebAppDto);
    }
}
