/*
 * Billing configuration shapes: an owner's settings, the settings a user takes from its owner, a
 * user's own limits and credit, and what it may still buy. Every type but LinkDto inherits
 * StatusDto's members. None holds logic, so any rule tying fields together is kept by the code
 * that fills them.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BillingConfig
{
    /// <summary>
    /// An owner's billing settings. BillingStatus: 1 billing off, 2 on; invoices fall due
    /// InvoiceDueDays after they are made.
    /// </summary>
    public class BillingConfigDto : StatusDto
    {
        public int BillingConfigId { get; set; }
        public int UserId { get; set; }
        /// <summary>
        /// Nullable, so a reader meets three cases: 1, 2 and no value at all.
        /// </summary>
        public int? BillingStatus { get; set; }
        public bool TaxStatus { get; set; }
        public bool GatewayStatus { get; set; }
        public int InvoiceDueDays { get; set; }
        public int CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Each entry pairs a relation name (Rel) with a target (Href); the list has no
        /// initializer, so it stays null until set.
        /// </summary>
        public List<LinkDto> Links { get; set; }
    }

    public class LinkDto
    {
        public string Rel { get; set; }
        public string Href { get; set; }
    }

    /// <summary>The billing settings that apply to a user: its owner's.</summary>
    public class BillingSettingsDto : StatusDto
    {
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public bool BillingEnabled { get; set; }
        public bool TaxEnabled { get; set; }
        public bool GatewaysEnabled { get; set; }
        public string CurrencyCode { get; set; }
        public decimal PurchaseLimit { get; set; }
    }

    /// <summary>A user's own billing limits and state.</summary>
    public class UserBillingConfigDto : StatusDto
    {
        public int UserId { get; set; }
        public int ResourceCapacity { get; set; }
        public int KeyResourceMaxDiskSpaceInMb { get; set; }
        public int KeyResourceMaxDatabaseSizeInMb { get; set; }
        /// <summary>
        /// PurchaseLimit also appears on BillingSettingsDto, UserBillingCreditDto and
        /// PurchaseLimitDto as separate copies, so setting one leaves the others unchanged.
        /// </summary>
        public decimal PurchaseLimit { get; set; }
        public int ModifiedBy { get; set; }
        public bool IsInBillingCycle { get; set; }
        public bool IsDefaulter { get; set; }
        /// <summary>
        /// The durations are nullable, so an unset one stays null rather than reading as 0.
        /// </summary>
        public int? GracePeriodDuration { get; set; }
        public int? AccessLockDuration { get; set; }
        public int? DeleteUserDuration { get; set; }
        public int? SuspendAfter { get; set; }
    }

    public class UserBillingCreditDto : StatusDto
    {
        public int MaxAllowedDiskQuota { get; set; }
        public int MaxAllowedDatabaseQuota { get; set; }
        public decimal PurchaseLimit { get; set; }
        public bool IsInBillingCycle { get; set; }
        public bool IsDefaulter { get; set; }
    }

    /// <summary>How much a user may still buy: its limit less what it owes.</summary>
    public class PurchaseLimitDto : StatusDto
    {
        public int UserId { get; set; }
        public decimal PurchaseLimit { get; set; }
        public decimal Due { get; set; }
        /// <summary>
        /// Stored, not computed: with PurchaseLimit 500 and Due 120 the filler sets 380, and
        /// nothing here checks that sum.
        /// </summary>
        public decimal Available { get; set; }
    }

    public class CurrencyConfigDto : StatusDto
    {
        public int CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
    }
}
