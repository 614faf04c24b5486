/*
 * Message trace input: one model searches by sender, date range and recipients, and the other
 * looks up a single tracking report id; both carry an organization id and time zone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeMessageTraceReportsSearchDto
    {
        /// <summary>
        /// Required never fails on a non-nullable int, since 0 is a value, so NonZero is stacked
        /// with it.
        /// </summary>
        [Required]
        [NonZero]
        public int OrganizationId { get; set; }

        [Required]
        public string Sender { get; set; }

        /// <summary>
        /// Not Required, so an omitted date stays DateTime.MinValue.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Recipients is a single string and RecipientsAddresses is a list; nothing here ties them
        /// together.
        /// </summary>
        public string Recipients { get; set; }
        public List<string> RecipientsAddresses { get; set; }
    }

    public class ExchangeMessageTraceSearchDto
    {
        [Required]
        [NonZero]
        public int OrganizationId { get; set; }

        [Required]
        public string MessageTrackingReportId { get; set; }
        public string Recipient { get; set; }
        public string TimeZoneId { get; set; }
    }
}
