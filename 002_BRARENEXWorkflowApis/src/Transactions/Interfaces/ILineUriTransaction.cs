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
    }
}
