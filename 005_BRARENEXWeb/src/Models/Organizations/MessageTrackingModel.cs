using System.Collections.Generic;
using System.Linq;
using System.Web;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using static BRARENEX.Web.Common.Localizer;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Объект представляющий журнал отслеживания сообщений.
    /// </summary>
    public class MessageTrackingModel : TemplateModel
    {
        public MessageTrackingModel()
        {
            T = this.CreateLocalizer();
        }

        public int MessageTempId { get; set; }

        public int OrganizationId { get; set; }

        public string MessageTrackingReportId
        { get; set; }

        public string FromAddress
        { get; set; }

        public string Subject
        { get; set; }

        public string SubmittedDateTime
        { get; set; }

        public int DeliveredCount
        { get; set; }

        public int PendingCount
        { get; set; }

        public int UnsuccessfulCount
        { get; set; }

        public int TransferredCount
        { get; set; }

        /// <summary>
        /// Текущая выбранная таймзона доп. инфо: https://technet.microsoft.com/en-us/library/cc156830.aspx
        /// </summary>
        public string TimeZoneId { get; set; }

        /// <summary>
        /// В зависимости от этого массива будет проставляться статус для данного отчета.
        /// </summary>
        public List<TrackingEventModel> TrackingEvents { get; set; }

        /// <summary>
        /// Must be set before Recipients or RecipientsToShow is read, since string.Join throws on a
        /// null list.
        /// </summary>
        public List<string> RecipientAddresses;

        /// <summary>
        /// Joins addresses with "; ", e.g. a@x and b@y give "a@x; b@y"; an empty list gives an
        /// empty string.
        /// </summary>
        public string Recipients
        {
            get
            {
                return string.Join("; ", this.RecipientAddresses);
            }
        }

        /// <summary>
        /// Prefixes the joined recipients with the localized table caption.
        /// </summary>
        public string RecipientsToShow
        {
            get
            {
                return string.Format("{0} {1}", T("Organizations.ExchangeMessageTracking.Table.Recipients"), this.Recipients);
            }
        }

        /// <summary>
        /// The localizer, created in the constructor; RecipientsToShow and Status rely on it.
        /// </summary>
        private CaptionDelegate T { get; set; }

        /// <summary>
        /// Always returns the localized "Sent" caption, whatever the delivery counts or events
        /// hold.
        /// </summary>
        public string Status
        {
            get
            {
                return T("Enums.ExchangeMessageTrackingStatus.ExchangeMessageTrackingStatus_Sent");
            }
        }

    }
}
