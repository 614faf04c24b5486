/*
 * Declares mailbox photo operations. Set takes and returns the photo DTO, while get and remove
 * work by mailbox and server role. An async get finds a photo by organization, resource id and
 * location string.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeUserPhotoTransaction
    {
        ExchangeMailboxUserPhotoDto SetUserPhoto(ExchangeMailboxUserPhotoDto dto);
        ExchangeMailboxUserPhotoDto GetUserPhoto(int mailboxId, int serverRoleId);
        StatusDto RemoveUserPhoto(int mailboxId, int serverRoleId);
        /// <summary>
        /// An overload of GetUserPhoto, told apart by its argument types and its Task result.
        /// </summary>
        System.Threading.Tasks.Task<ExchangeMailboxUserPhotoDto> GetUserPhoto(int organizationId, string resourceId, string location);
    }
}
