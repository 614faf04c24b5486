/*
 * Carries one item's recurring-duration option as a template model: ids, month count, optional
 * price, default flag and label.
 */
namespace BRARENEX.Web.Models.BillingConfig
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    using System.Web.Mvc;

    using BRARENEX.Web.Attributes.Validation;
    using static BRARENEX.Web.Common.Localizer;
    using BRARENEX.Web.Models.Shared;
    using Newtonsoft.Json;

    public class ItemRecurringDurationsModel : TemplateModel
    {
        public int ItemRecurringDurationId { get; set; }
        public int RecurringDurationId { get; set; }
        public int RecurringMonths { get; set; }
        /// <summary>
        /// Nullable: a missing price stays null, and lifted arithmetic on it yields null, not zero.
        /// </summary>
        public decimal? RecurringPrice { set; get; }

        public bool IsDefault { get; set; }
        public string RecurringDuration { get; set; }
    }
}
