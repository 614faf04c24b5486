/*
 * The sent-mail log record, a search over it and a page of records, plus a user's mail delivery
 * settings.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Emails
{
    /// <summary>A mail the panel sent (the sent-mail log).</summary>
    public class EmailDto : StatusDto
    {
        public int EmailId { get; set; }
        public string ToAddress { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string EmailType { get; set; }
        public int UserId { get; set; }
        public bool IsSent { get; set; }
        /// <summary>
        /// A plain DateTime, so an unsent mail still holds a value (DateTime.MinValue when never
        /// set); check IsSent first.
        /// </summary>
        public DateTime SentDate { get; set; }
        /// <summary>Who the mail goes to when ToAddress is not set: comma- or semicolon-separated addresses.</summary>
        public string Recipients { get; set; }
        /// <summary>
        /// Nullable, so a mail can have no mail domain id at all.
        /// </summary>
        public int? EmailDomainId { get; set; }
    }

    public class EmailsSearchDto : PaginationDto
    {
        public string ToAddress { get; set; }
        public string EmailType { get; set; }
    }

    public class EmailsDto : StatusDto
    {
        public List<EmailDto> Emails { get; set; }
        public int TotalRecords { get; set; }
    }

    public class EmailDeliverySettingsDto : StatusDto
    {
        public int UserId { get; set; }
        /// <summary>
        /// A free string, not an enum, so the values it takes are set by whatever code reads it.
        /// </summary>
        public string DeliveryMethod { get; set; }
        public string PickupDirectory { get; set; }
    }
}
