/*
 * Holds the search form for a message trace: the sender, the organization, start and end bounds
 * each split into a date and a time part, a time zone, a date slider value or a custom range, and
 * the recipients.
 */
using System;
using System.Collections.Generic;
using System.Web;


namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeMessageTrackingReportSearchModel : BRARENEX.Web.Models.Shared.TemplateModel
    {
        /// <summary>The organization user the trace is for (-1: all).</summary>
        public int UserKey { get; set; }

        public string EmailTo { get; set; }

        public string Custom { get; set; }

        public int OrganizationId
        { get; set; }

        public string OrganizationName
        { get; set; }

        /// <summary>
        /// Sender is the only property here marked as required, through a localized validation
        /// attribute.
        /// </summary>
        [BRARENEX.Web.Attributes.Validation.LocalizedRequired("dynamic-reports", "JS1")]
        public string Sender
        { get; set; }

        public DateTime StartDate
        { get; set; }

        public TimeSpan StartTime
        { get; set; }

        public DateTime EndDate
        { get; set; }

        public TimeSpan EndTime
        { get; set; }

        /// <summary>
        /// Recipients holds the addresses as one string and RecipientsAddresses holds them as a
        /// list, and nothing in this class keeps the two in step.
        /// </summary>
        public String Recipients
        { get; set; }

        /// <summary>
        /// Текущая выбранная таймзона доп. инфо: https://technet.microsoft.com/en-us/library/cc156830.aspx
        /// </summary>
        public string TimeZoneId { get; set; }

        /// <summary>
        /// Выбранное значение слайдера дат
        /// </summary>
        public int DateSliderValue { get; set; }

        public bool IsCustomDateRange { get; set; }

        public List<String> RecipientsAddresses
        { get; set; }
    }
}
