using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Line URI contract. Single and bulk adds share the same DTO type.
    /// </summary>
    public interface ILineUriTransaction
    {
        /// <summary>
        /// This method is used to add line uri
        /// </summary>
        /// <param name="lineUriDto"></param>
        /// <returns></returns>
        StatusDto AddLineUri(LineUriDto lineUriDto);

        /// <summary>
        /// This method is used to add bulk line uri's
        /// </summary>
        /// <param name="lineUriDto"></param>
        /// <returns></returns>
        StatusDto AddBulkLineUri(LineUriDto lineUriDto);

        /// <summary>
        /// This method is used to list user line uri's
        /// </summary>
        /// <param name="searchDetails"></param>
        /// <returns></returns>
        LineUriListDto ListUserLineUris(LineUriSearchDto searchDetails);

        /// <summary>
        /// This method is used to get line uri details
        /// </summary>
        /// <param name="lineUriId"></param>
        /// <returns></returns>
        LineUriDto GetLineUriDetails(int lineUriId);

        /// <summary>
        /// This method is used to delete a line uri
        /// </summary>
        /// <param name="lineUriId"></param>
        /// <param name="apiUserId"></param>
        /// <returns></returns>
        StatusDto DeleteLineUri(int lineUriId, int apiUserId);

        /// <summary>
        /// This method is used to assign line uri's to user
        /// </summary>
        /// <param name="assignUriDto"></param>
        /// <returns></returns>
        StatusDto AssignLineUri2User(AssignLineUriListDto assignUriDto);

        /// <summary>
        /// The skype-server routes' forms, for the calling user: what it owns or holds (the host
        /// sees all).
        /// </summary>
        StatusDto AddLineUri(LineUriDto lineUriDto, int apiUserId);

        ItemListDto<LineUriDto> ListUserLineuris(LineUriSearchDto searchDetails, int apiUserId);

        LineUriDto GetLineUriDetails(int lineUriId, int apiUserId);

        StatusDto AssignLineUri2User(int userId, AssignLineUriListDto assignUriDto, int apiUserId);

        bool CheckIfLineUriAlreadyExistInAssignedUrisList(int lineUriId, int apiUserId);

        /// <summary>A line URI as a Skype user's: free or assigned to which user; null when unknown.</summary>
        SkypeUserLineUriDto GetSkypeUserLineUri(int lineUriId);
    }
}
