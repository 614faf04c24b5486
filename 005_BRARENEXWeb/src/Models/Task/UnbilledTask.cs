/*
 * Carries one unbilled piece of work as a plain data object: the worker, the attendance and
 * resource it belongs to, its time span, its rates and expense, location codes and any discount.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Models.Task
{
    /// <summary>A piece of work not billed yet: who did it, when, and at which rates.</summary>
    public class UnbilledTask
    {
        public int UserId { get; set; }

        public string Name { get; set; }

        public int AttendanceId { get; set; }

        public string TaskDescription { get; set; }

        public string ResourceType { get; set; }

        public int ResourceId { get; set; }

        /// <summary>
        /// Starts empty, so role types can be added without a null check.
        /// </summary>
        public List<string> RoleType { get; set; } = new List<string>();

        public decimal EmployeeHourlyRate { get; set; }

        public decimal ClientHourlyRate { get; set; }

        public decimal ExpenseAmount { get; set; }

        public int ExpenseType { get; set; }

        public decimal OtherCurrencyExpenseRate { get; set; }

        public decimal OtherCurrencyHourlyRate { get; set; }

        public DateTime StartDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Only TaskDate may be null; StartDateTime and EndDateTime read DateTime.MinValue when
        /// unset.
        /// </summary>
        public DateTime? TaskDate { get; set; }

        public int UserCountryCode { get; set; }

        public int UserStateCode { get; set; }

        public int UserCityCode { get; set; }

        public string Notes { get; set; }

        public string DailyRecapExtension { get; set; }

        public int EntryType { get; set; }

        public string PromoCode { get; set; }

        public string DiscountType { get; set; }

        public decimal DiscountValue { get; set; }

        /// <summary>
        /// A double, unlike the decimal rates and amounts, so combining it with them needs an
        /// explicit cast.
        /// </summary>
        public double AmountPayable { get; set; }
    }
}
