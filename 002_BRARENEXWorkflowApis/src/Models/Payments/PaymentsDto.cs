/*
 * Shapes payment searches and their results: the search filter extends PaginationDto, and the list
 * result, a StatusDto, pairs its payments with a total record count.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Payments
{
    public class PaymentsSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Defaults to true, so a search that leaves this flag out still includes users' payments.
        /// </summary>
        public bool IncludeUsersPayments { get; set; } = true;
        public string PaymentType { get; set; }
        public DateTime? ToDate { get; set; }
        public DateTime? FromDate { get; set; }
        public int OwnerId { get; set; }
        public bool CanShowAllRecords { get; set; }
        public int PaymentStatusId { get; set; }
        /// <summary>Only the confirmations and coupons of invoices.</summary>
        public bool IsActivePayment { get; set; }
    }

    /// <summary>A payment's status with the number it tells of (the payments or invoices changed); the status the payment transaction answers.</summary>
    public class PaymentStatusDto : StatusDto
    {
        public int Id { get; set; }
    }

    public class PaymentsDto : StatusDto
    {
        public IList<PaymentDto> Payments { get; set; }
        public int TotalRecords { get; set; }

        /// <summary>
        /// PaymentDtos is an unserialized view of Payments: its getter yields null when Payments
        /// holds an IList that is not a List&lt;PaymentDto&gt;, and its setter replaces Payments.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<PaymentDto> PaymentDtos { get => Payments as List<PaymentDto>; set => Payments = value; }
        /// <summary>
        /// These lists are left out of the JSON when null, so a response without confirmations or
        /// coupons omits the keys.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<PaymentDto> AscConfirmations { get; set; }
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public List<PaymentDto> AscCoupons { get; set; }
    }
}
