/*
 * Carries the request data for updating or reading a mailbox's ActiveSync settings.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class UpdateMailboxASyncDto : StatusDto
    {
        public int MailboxId { get; set; }
        /// <summary>
        /// IgnoreDataMember keeps the API user id out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        public int OwnerId { get; set; }
        public bool IsActivated { get; set; }
        public string ActiveSyncMailboxPolicy { get; set; }
        public string ResourceId { get; set; }
    }

    public class GetExgMailboxASyncPolicyDto : StatusDto
    {
        public int MailboxId { get; set; }
    }
}
