namespace BRARENEX.Web.Models.BillingConfig
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    /// <summary>
    /// Invoice item tax detail model
    /// </summary>
    public class InvoiceItemTaxDetailModel : TemplateModel
    {
        /// <summary>
        /// tax rule id
        /// </summary>
        public int TaxRuleId { get; set; }

        /// <summary>
        /// tax rule name
        /// </summary>
        public string TaxRuleName { get; set; }

        /// <summary>
        /// tax rate
        /// </summary>
        public decimal TaxRate { get; set; }

        /// <summary>
        /// Country name
        /// </summary>
        public string TaxCountry { get; set; }

        /// <summary>
        /// tax state
        /// </summary>
        public string TaxState { get; set; }

        /// <summary>
        /// invoice item id
        /// </summary>
        public int InvoiceItemId { get; set; }

        /// <summary>
        /// user id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// flag of the tax detail
        /// </summary>
        public string Flag { get; set; }
    }

    /// <summary>
    /// Collection of InvoiceItemTaxDetailModels
    /// </summary>
    public class InvoiceItemTaxDetailsModel : TemplateModel
    {
        /// <summary>
        /// tax details of the item
        /// </summary>
        public IList<InvoiceItemTaxDetailModel> ItemTaxDetails { get; set; }

        /// <summary>
        /// total count
        /// </summary>
        public int TotalRecords { get; set; }
    }
}
