/*
 * Declares the Skype response queue operations: adding a queue, searching queues, reading details
 * or properties by id, deleting through a delete DTO, and updating properties from a queue DTO.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeQueueTransaction
    {
        SkypeQueueDto AddResponseQueue(SkypeQueueDto skypeQueueDto);

        SkypeQueueListDto ListSkypeQueues(SkypeQueueSearchDto searchDetails);

        SkypeQueueDto GetSkypeQueueDetails(int skypeQueueId);

        StatusDto DeleteSkypeQueue(SkypeQueueDeleteDto deleteSkypeQueue);

        SkypeQueueDto GetResponseQueueProperties(int queueId);

        StatusDto UpdateResponseQueueProperties(SkypeQueueDto skypeQueueDto);
    }
}
