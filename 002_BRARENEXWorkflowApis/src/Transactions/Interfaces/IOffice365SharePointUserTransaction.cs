/*
 * Declares the contract for SharePoint Online users: creation that returns the user DTO, search, a
 * read by integer id, and deletion from an Office365SharePointUserDeleteDto that returns a
 * StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365SharePointUserTransaction
    {
        Office365SharePointUserDto AddOffice365SharePointUser(Office365SharePointUserDto sharePointUserDto);
        Office365SharePointUserListDto GetAllOffice365SharePointUsers(Office365SharePointUserSearchDto searchDetails);
        Office365SharePointUserDto GetOffice365SharePointUserDetails(int sharePointUserId);
        StatusDto DeleteOffice365SharePointUser(Office365SharePointUserDeleteDto deleteDto);
    }
}
