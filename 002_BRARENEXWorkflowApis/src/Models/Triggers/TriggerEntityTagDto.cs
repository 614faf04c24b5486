/*
 * Ties a tag to a trigger entity and trigger by id, with its text and system name.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Triggers
{
    public class TriggerEntityTagDto : StatusDto
    {
        public int TriggerEntityId { get; set; }
        public int TriggerTagId { get; set; }
        public int TriggerId { get; set; }

        public string TriggerTag { get; set; }
        public string SystemName { get; set; }
        /// <summary>
        /// DataContract-based serializers skip TriggerTagSource.
        /// </summary>
        [IgnoreDataMember]
        public string TriggerTagSource { get; set; }
    }
}
