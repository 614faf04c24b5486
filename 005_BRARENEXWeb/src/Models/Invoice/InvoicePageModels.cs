/*
 * Holds the plain view models of the invoice pages: a customer's details, billing cycles, roles,
 * export columns, invoice items and discounts. Most types only carry values, but two add
 * behaviour. InvoiceUserListModel turns either a list of InvoiceSearchModel rows or a list of
 * SelectListItem choices into one model through implicit conversions. ItemMinutes lets a minutes
 * value be given as an int or as text, and read back as either.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Invoice
{
    /// <summary>The customer an invoice is for.</summary>
    public class UserDetailModel
    {
        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>
        /// Set on its own like the other fields, since nothing here builds it from FirstName and
        /// LastName. A change to either name leaves it as it was.
        /// </summary>
        public string FullName { get; set; }

        public string Email { get; set; }

        public string TimeZone { get; set; }

        public string CompanyName { get; set; }

        public int CompanyAdminId { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string ZipCode { get; set; }

        public string ContactNo { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public string OrderNo { get; set; }

        public string ProjectCode { get; set; }
    }

    public class MultipleBillingCycleModel
    {
        public int BillingCycleId { get; set; }

        public string BillingCycleName { get; set; }

        /// <summary>
        /// Null unless a caller sets it, since no initializer creates it.
        /// </summary>
        public UserDetailModel UserModel { get; set; }
    }

    public class ResourceRolesModel
    {
        public string RoleName { get; set; }

        public int RoleValue { get; set; }
    }

    /// <summary>A column the invoices list can be exported with.</summary>
    public class InvoiceExportColumns
    {
        public string ColumnName { get; set; }

        public string ColumnDisplayName { get; set; }

        public int ColumnType { get; set; }

        public bool IsSelected { get; set; }
    }

    /// <summary>One invoice item as its details page shows it.</summary>
    public class UnbilledUserInvoiceModel
    {
        public int InvoiceItemId { get; set; }

        public int InvoiceId { get; set; }

        public int TaskId { get; set; }

        public string Task { get; set; }

        public string TaskType { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime? TaskDate { get; set; }

        public string Notes { get; set; }

        public int CountryCode { get; set; }

        public int StateCode { get; set; }

        public int CityCode { get; set; }

        public decimal Amount { get; set; }

        /// <summary>
        /// AmountPayable and DiscountedAmountPayable are double, while Amount, the rates and the
        /// discounts are decimal, so C# needs an explicit cast for arithmetic that mixes them.
        /// </summary>
        public double AmountPayable { get; set; }

        public decimal HourlyRate { get; set; }

        public int EntryType { get; set; }

        public string RoleType { get; set; }

        public decimal ExpenseRate { get; set; }

        public string ExpenseSubType { get; set; }

        public decimal OtherCurrencyExpenseAmount { get; set; }

        public decimal OtherCurrencyHourlyRate { get; set; }

        public string CurrencyType { get; set; }

        public string PromoCode { get; set; }

        public string DiscountType { get; set; }

        public decimal DiscountValue { get; set; }

        public decimal Discount { get; set; }

        public double DiscountedAmountPayable { get; set; }
    }

    /// <summary>What an item's discount takes off: the discount, the amount left and the tax on top.</summary>
    public class DiscountModel
    {
        public decimal DiscountValue { get; set; }

        public decimal PayableAmount { get; set; }

        public decimal TaxAmount { get; set; }
    }

    /// <summary>
    /// The users of an invoices page: rows (the unbilled users, each with its totals) or the choices
    /// of a users filter; the page sets it either way.
    /// </summary>
    public class InvoiceUserListModel : IEnumerable<InvoiceSearchModel>
    {
        /// <summary>
        /// Both lists start empty, so whichever conversion built the model, the other list is empty
        /// rather than null.
        /// </summary>
        public List<InvoiceSearchModel> Users { get; set; } = new List<InvoiceSearchModel>();

        public List<SelectListItem> Items { get; set; } = new List<SelectListItem>();

        /// <summary>
        /// Wraps the given list itself, not a copy, so later changes to that list show through
        /// Users. A null list leaves Users null, and enumerating the model then throws.
        /// </summary>
        public static implicit operator InvoiceUserListModel(List<InvoiceSearchModel> users)
        {
            return new InvoiceUserListModel { Users = users };
        }

        public static implicit operator InvoiceUserListModel(List<SelectListItem> items)
        {
            return new InvoiceUserListModel { Items = items };
        }

        /// <summary>
        /// Enumerates Users only, so a model built from a SelectListItem list yields nothing even
        /// though Items is filled.
        /// </summary>
        public IEnumerator<InvoiceSearchModel> GetEnumerator()
        {
            return Users.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The minutes of an item: a count, or as an invoice shows them ("hh:mm").</summary>
    public struct ItemMinutes
    {
        /// <summary>
        /// A default ItemMinutes has Value 0 and Text null, so its ToString returns null.
        /// </summary>
        public int Value { get; set; }

        public string Text { get; set; }

        public static implicit operator ItemMinutes(int minutes)
        {
            // Text is the bare count, not "hh:mm": 90 gives Value 90 and Text "90".
            return new ItemMinutes { Value = minutes, Text = minutes.ToString() };
        }

        public static implicit operator ItemMinutes(string text)
        {
            // Keeps the text as given, while Value comes from TimeSpan.TryParse truncated to whole
            // minutes. For example, "01:30" gives 90 and "00:01:30" gives 1, while text that
            // doesn't parse gives 0. A bare number such as "90" parses as days, giving 129600.
            return new ItemMinutes { Value = TimeSpan.TryParse(text, out var time) ? (int)time.TotalMinutes : 0, Text = text };
        }

        public static implicit operator int(ItemMinutes minutes)
        {
            return minutes.Value;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>The choices of a drop-down, as the users client answers them.</summary>
    public class DropDownListModel
    {
        /// <summary>
        /// Starts empty, so it is never null unless a null list is assigned.
        /// </summary>
        public List<DropDownItemModel> ddItemsList { get; set; } = new List<DropDownItemModel>();
    }

    public class DropDownItemModel
    {
        public string Name { get; set; }

        public string IdStr { get; set; }
    }
}
