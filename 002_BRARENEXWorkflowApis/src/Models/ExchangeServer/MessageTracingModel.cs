/*
 * Message tracking output: tracked messages, each with sender, subject, recipients, per-status
 * counts and tracking events, plus a separate event list.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class TrackingEventListDto : StatusDto
    {
        /// <summary>
        /// Public field, not a property, so System.Text.Json skips it unless fields are included.
        /// </summary>
        public List<TrackingEventDto> TrackingEvents;
    }

    public class MessageTrackingListDto : StatusDto
    {
        public List<MessageTrackingDto> MessageTrackingList;
    }

    public class MessageTrackingDto
    {
        public string MessageTrackingReportId { get; set; }
        public string FromAddress { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Held as text, so its format depends on whoever fills it.
        /// </summary>
        public string SubmittedDateTime { get; set; }

        /// <summary>
        /// Also a field, unlike the properties around it.
        /// </summary>
        public List<string> RecipientAddresses;

        public int DeliveredCount { get; set; }
        public int PendingCount { get; set; }
        public int UnsuccessfulCount { get; set; }
        public int TransferredCount { get; set; }

        public List<TrackingEventDto> TrackingEvents { get; set; }
    }
}
