/*
 * Declares the host message, SPLA report, failover node and AD object count jobs, each reporting a
 * StatusDto, plus a lookup of one host message by id.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IHostMessagesServicesTransaction
  {
        StatusDto GetHostMessages();
        StatusDto PushSplaReport();
        // As ServicesController calls them
        HostMessageDto GetServerMessageById(int messageId);
        StatusDto SyncVgHostMessages();
        StatusDto SyncFailoverNodes();
        StatusDto SyncAdObjectsCount();
    }
}
