/*
 * Declares PST export and import for mailboxes. A request is created from its DTO, its status is
 * read by mailbox and server role, and a pending request can be cancelled by mailbox and request
 * type. Request details and server permission settings are fetched asynchronously, while server
 * PST details are found by a Guid.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangePstFileTransaction
    {
        StatusDto CreateExchangePstExportRequest(ExchangeMailboxExportRequestDto dto);

        StatusDto CreateExchangePstImportRequest(ExchangeMailboxImportRequestDto dto);

        ExgMbExportReqStatDto GetExgMbExportReqStat(int mailboxId, int serverRoleId);

        ExgMbImportReqStatDto GetExgMbImportReqStat(int mailboxId, int serverRoleId);

        /// <summary>
        /// pstRequestType is a plain string, so the compiler does not restrict which request kinds
        /// a caller can name.
        /// </summary>
        StatusDto CancelPSTRequest(int mailboxId, string pstRequestType);

        System.Threading.Tasks.Task<ExchangePstRequestDetailsModel> GetExgMailboxPstRequestDetails(int mailboxId, string applicationType, string objectType);

        System.Threading.Tasks.Task<ExchangePstPermissionSettingDto> GetExchangeServerPstPermissionSettings(int serverRoleId);

        ExchangeServerPstDetailsDto GetExchangeServerPstDetails(System.Guid guid);

    }
}
