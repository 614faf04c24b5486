using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Host message retrieval and SPLA report push, each reporting back through a StatusDto.
    /// </summary>
    public interface IHostMessagesServicesTransaction
  {
        StatusDto GetHostMessages();
        StatusDto PushSplaReport();
    }
}
