/*
 * The sale periods an owner defines, and a wrapper listing them; the list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BillingConfig
{
    /// <summary>
    /// A period items are sold for: Duration months; RecurringType "subscription" (renewed every
    /// NoOfDays days) or "ondemand".
    /// </summary>
    public class RecurringDurationDto : StatusDto
    {
        public int RecurringDurationId { get; set; }
        /// <summary>
        /// DisplayName and RecurringType are Required, so model validation rejects a period missing
        /// either.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Decimal, so a period can hold part months, such as 0.5.
        /// </summary>
        public decimal Duration { get; set; }
        public int Frequency { get; set; }
        public int DisplayOrder { get; set; }
        /// <summary>
        /// Defaults to true, so a body that omits IsActive yields an active period.
        /// </summary>
        public bool IsActive { get; set; } = true;
        [Required]
        public string RecurringType { get; set; }
        public int NoOfDays { get; set; }
        public int OwnerId { get; set; }
    }

    public class RecurringDurationsDto : StatusDto
    {
        public List<RecurringDurationDto> RecurringDurations { get; set; } = new List<RecurringDurationDto>();
    }
}
