/*
 * Lists, for one item, each recurring duration it is offered on and the price set for it.
 * ItemRecurringDurationId names that pairing, while RecurringDurationId matches a
 * RecurringDurationDto period.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BillingConfig
{
    /// <summary>The recurring durations an item is sold for, with their prices.</summary>
    public class ItemBillingDetailsDto : StatusDto
    {
        public int ItemId { get; set; }
        public string ItemType { get; set; }
        public List<ItemRecurringDurationDto> RecurringDurations { get; set; } = new List<ItemRecurringDurationDto>();
    }

    public class ItemRecurringDurationDto
    {
        public int ItemRecurringDurationId { get; set; }
        public int RecurringDurationId { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
    }
}
