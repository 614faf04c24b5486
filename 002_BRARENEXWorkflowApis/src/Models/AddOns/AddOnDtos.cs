/*
 * Request and answer shapes for selling add-ons against a sold plan, for listing and changing sold
 * add-ons, and for the order answer and order mails. The sale and update requests carry numbers as
 * required strings, while the stored and listed forms use typed values. AddOnSellDetails holds
 * what a completed sale produced. GetCustomerResponse turns it into the caller's answer, and
 * GetEmailDto turns it into the mail template's values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;

namespace BRARENEX.Workflow.Apis.Models.AddOns
{
    /// <summary>
    /// The sale of an add-on (a resource of the seller, addons/{id}) to the customer of a sold
    /// plan; the numbers come as text (DecodeToInt).
    /// </summary>
    public class SellAddonDto : StatusDto
    {
        /// <summary>
        /// Required only checks that a value is present, not that it is numeric.
        /// </summary>
        [Required]
        public string AddOnId { get; set; }
        [Required]
        public string Qty { get; set; }
        [Required]
        public string SoldPlanId { get; set; }
        /// <summary>
        /// This is nullable, so a sale may name no site.
        /// </summary>
        public int? SiteId { get; set; }
        public string Language { get; set; }
        /// <summary>The user the sale is made by (the caller, set by the controller).</summary>
        [IgnoreDataMember]
        public int ConditionalApiUserId { get; set; }
        public int SoldAddOnId { get; set; }
    }

    public class SellAddonSearchDto : PaginationDto
    {
        /// <summary>
        /// Each filter is an int, so a filter that is not set arrives as 0.
        /// </summary>
        public int SoldPlanId { get; set; }
        /// <summary>Only the add-ons sold to this customer.</summary>
        public int Adv_CustomerzApiUserId { get; set; }
        /// <summary>Only the add-ons sold to this user or to the users under it.</summary>
        public int Adv_ConditionalCustomerzApiUserId { get; set; }
    }

    public class SoldAddOnDto : StatusDto
    {
        public int SoldAddOnId { get; set; }
        public int AddOnId { get; set; }
        public string AddOnName { get; set; }
        public int SoldPlanId { get; set; }
        public int CustomerUserId { get; set; }
        public int OwnerId { get; set; }
        public int Quantity { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Price is a decimal here, while the update request takes it as text.
        /// </summary>
        public decimal Price { get; set; }
        public bool IsPriceRequired { get; set; }
        public int NumberOfTickets { get; set; }
        public string CustomSku { get; set; }
        public int? SiteId { get; set; }
        public int InvoiceId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class SellAddonsDto : StatusDto
    {
        /// <summary>
        /// Starts empty, so an answer with no matches still has a list.
        /// </summary>
        public List<SoldAddOnDto> SoldAddOns { get; set; } = new List<SoldAddOnDto>();
        /// <summary>
        /// TotalRecords is set separately, and nothing ties it to the list's count.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class SoldAddonStatusDto : StatusDto
    {
        public int SoldAddOnId { get; set; }
    }

    /// <summary>The changes of a sold add-on; Price is required (as text).</summary>
    public class AddUpdateSoldAddOnDto : StatusDto
    {
        public int SoldAddOnId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// The price must be present, but its format is not checked here.
        /// </summary>
        [Required]
        public string Price { get; set; }
        public bool IsPriceRequired { get; set; }
        /// <summary>
        /// NumberOfTickets is text here and an int in SoldAddOnDto.
        /// </summary>
        public string NumberOfTickets { get; set; }
        public string CustomSku { get; set; }
        public int? SiteId { get; set; }
        /// <summary>
        /// IgnoreDataMember keeps the acting user out of the serialized data contract.
        /// </summary>
        [IgnoreDataMember]
        public int? ConditionalApiUserId { get; set; }

        /// <summary>
        /// A null id reads as 0.
        /// </summary>
        public int GetParsedConditionalApiUserId() => ConditionalApiUserId ?? 0;
    }

    /// <summary>What a sale made: the sold add-on, its plan and customer, and its invoice.</summary>
    public class AddOnSellDetails
    {
        public int SoldAddOnId { get; set; }
        public int AddOnId { get; set; }
        public string AddOnName { get; set; }
        public int SoldPlanId { get; set; }
        public string PlanName { get; set; }
        public int CustomerUserId { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
        public int InvoiceId { get; set; }
        public decimal InvoiceTotal { get; set; }
        public int? SiteId { get; set; }
    }

    /// <summary>The answer to a sale; the captions name the add-on and the sold plan.</summary>
    public class AddOnSellOrderResponseDto : StatusDto
    {
        /// <summary>
        /// Each read builds a new object, which only gives access to GetCustomerResponse, and that
        /// method uses none of the instance's own values.
        /// </summary>
        public static AddOnSellOrderResponseDto Instance => new AddOnSellOrderResponseDto();

        public int SoldAddOnId { get; set; }
        public string SoldPlanId { get; set; }
        public int InvoiceId { get; set; }
        public decimal InvoiceTotal { get; set; }

        /// <summary>
        /// Builds a fresh answer instead of filling this one. SoldPlanId comes from the soldPlanId
        /// text passed in, not from details, and Code is "202", the number for Accepted. With the
        /// captions "Add-on" and "Plan", add-on Backup, quantity 3 and plan Basic, Message is
        /// "Add-on Backup x 3, Plan Basic".
        /// </summary>
        public AddOnSellOrderResponseDto GetCustomerResponse(AddOnSellDetails details, string soldPlanId, string addonResource, string soldPlanResource)
        {
            return new AddOnSellOrderResponseDto
            {
                SoldAddOnId = details.SoldAddOnId,
                SoldPlanId = soldPlanId,
                InvoiceId = details.InvoiceId,
                InvoiceTotal = details.InvoiceTotal,
                Code = ((int)System.Net.HttpStatusCode.Accepted).ToString(),
                Success = true,
                Message = addonResource + " " + details.AddOnName + " x " + details.Quantity + ", " + soldPlanResource + " " + details.PlanName
            };
        }
    }

    /// <summary>The values of the add-on order mails.</summary>
    public class AddOnSellOrderEmailDto
    {
        /// <summary>
        /// As with Instance above, every read yields a new object.
        /// </summary>
        public static AddOnSellOrderEmailDto Isntance => new AddOnSellOrderEmailDto();

        public int CustomerUserId { get; set; }
        /// <summary>
        /// Each SimpleEmailTag pairs its property with the placeholder text given as Name.
        /// </summary>
        [SimpleEmailTag(Name = "{{addon_caption}}")]
        public string AddOnCaption { get; set; }
        [SimpleEmailTag(Name = "{{addon_name}}")]
        public string AddOnName { get; set; }
        [SimpleEmailTag(Name = "{{addon_quantity}}")]
        public string Quantity { get; set; }
        [SimpleEmailTag(Name = "{{sold_plan_caption}}")]
        public string SoldPlanCaption { get; set; }
        [SimpleEmailTag(Name = "{{plan_name}}")]
        public string PlanName { get; set; }
        [SimpleEmailTag(Name = "{{invoice_total}}")]
        public string InvoiceTotal { get; set; }
        /// <summary>
        /// ComplexEmailTag pairs the list with the block between the Start and End markers.
        /// GetEmailDto never fills it, so it stays empty unless it is set later.
        /// </summary>
        [ComplexEmailTag(Start = "<!--tax_detail_start-->", End = "<!--tax_detail_end-->")]
        public List<AddOnTaxDetail> TaxesForEmail { get; set; } = new List<AddOnTaxDetail>();

        /// <summary>
        /// Quantity comes from the quantity argument, not from details.Quantity. InvoiceTotal is
        /// formatted with two decimals in the invariant culture, so 12.5 becomes "12.50" and
        /// 1234.567 becomes "1234.57", with a dot and no thousands separator.
        /// </summary>
        public AddOnSellOrderEmailDto GetEmailDto(AddOnSellDetails details, int quantity, string addonResource, string soldPlanResource)
        {
            return new AddOnSellOrderEmailDto
            {
                CustomerUserId = details.CustomerUserId,
                AddOnCaption = addonResource,
                AddOnName = details.AddOnName,
                Quantity = quantity.ToString(),
                SoldPlanCaption = soldPlanResource,
                PlanName = details.PlanName,
                InvoiceTotal = details.InvoiceTotal.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)
            };
        }
    }
}
