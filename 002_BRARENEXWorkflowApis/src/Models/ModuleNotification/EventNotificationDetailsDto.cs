/*
 * Plain data holder for one event's name, host, owner, role, module, organization, performer,
 * entity and domain, plus error details and a Status flag.
 */
namespace BRARENEX.Workflow.Apis.Models.ModuleNotification
{
    public class EventNotificationDetailsDto
    {
        public string EventName { get; set; }

        public int HostId { get; set; }

        public int OwnerId { get; set; }

        public int RoleId { get; set; }

        public string ModuleName { get; set; }

        /// <summary>
        /// Keep the Orgnization spelling, because renaming these properties changes their default
        /// serialized names.
        /// </summary>
        public int OrgnizationId { get; set; }

        public string OrgnizationName { get; set; }

        public int PerformedBy { get; set; }

        public string EntityName { get; set; }

        public string DomainName { get; set; }

        public string ErrorDetails { get; set; }

        public bool Status { get; set; }
    }
}
