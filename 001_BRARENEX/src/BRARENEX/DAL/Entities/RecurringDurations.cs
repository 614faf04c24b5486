/*
 * Holds one recurrence definition as plain settable values with no logic. Duration is a decimal,
 * so it can hold fractions, while Frequency and NoOfDays are whole numbers and RecurringType is
 * free text.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A billing recurrence: Duration every Frequency (RecurringDurationsRepository).
    /// </summary>
    public class RecurringDurations : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Duration { get; set; }
        public int Frequency { get; set; }
        public int DisplayOrder { get; set; }
        public bool IsActive { get; set; }
        public bool isUpdate { get; set; }
        public int CreatedBy { get; set; }
        public int OwnerId { get; set; }
        public string RecurringType { get; set; }
        public int NoOfDays { get; set; }
    }
}
