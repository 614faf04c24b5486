/*
 * Holds the values for a recurring-invoice email as plain properties, each tagged either with a
 * single placeholder or with a start/end marker pair. RecurringInvoice carries the invoice-wide
 * figures plus two lists: Items of InvoiceItem and TaxRules of InvoiceTaxs. The element types
 * carry their own placeholder names, none of which repeats an invoice-level one. The classes hold
 * no logic, and amounts are strings, so any number or currency formatting must happen before a
 * value is set.
 */
#region

using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Attributes;

#endregion

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class RecurringInvoice
    {
        [SimpleEmailTag(Name = "{{invoice_no}}")]
        public string InvoiceId
        {
            get;
            set;
        }

        /// <summary>
        /// A DateTime rather than a string like the amounts, so this class does not fix its text
        /// form.
        /// </summary>
        [SimpleEmailTag(Name = "{{invoice_date}}")]
        public DateTime InvoiceDate
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{user_balance}}")]
        public string UserBalance
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{user_curr}}")]
        public string UserCurrency
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{sub_total}}")]
        public string SubTotal
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{total_discount}}")]
        public string TotalDiscount
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{remaining_amount}}")]
        public string RemainingAmount
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{total_tax}}")]
        public string TotalTax
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{net_pay}}")]
        public string NetPayableAmount
        {
            get;
            set;
        }

        /// <summary>
        /// Paired with an HTML comment start/end marker pair instead of a single placeholder. It
        /// has no initializer, so it stays null until assigned.
        /// </summary>
        [ComplexEmailTag(Start = "<!--recc_start-->", End = "<!--recc_end-->")]
        public List<InvoiceItem> Items
        {
            get;
            set;
        }

        /// <summary>
        /// Uses its own tax marker pair, separate from the one on Items, and is likewise null until
        /// assigned.
        /// </summary>
        [ComplexEmailTag(Start = "<!--tax_start-->", End = "<!--tax_end-->")]
        public List<InvoiceTaxs> TaxRules
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One invoice line. TotalPrice, Discount, TaxAmount and NetAmount are independent strings, so
    /// nothing here keeps them consistent with each other or with UnitPrice and Quantity.
    /// </summary>
    public class InvoiceItem
    {
        [SimpleEmailTag(Name = "{{item_name}}")]
        public string ItemName
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{item_quantity}}")]
        public string Quantity
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{item_price}}")]
        public string UnitPrice
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{total_item_price}}")]
        public string TotalPrice
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{item_discount}}")]
        public string Discount
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{item_tax}}")]
        public string TaxAmount
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{item_net_price}}")]
        public string NetAmount
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{to_date}}")]
        public DateTime ToDate
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{from_date}}")]
        public DateTime FromDate
        {
            get;
            set;
        }

        /// <summary>
        /// Unlike the list-valued ComplexEmailTag members on RecurringInvoice, this one and the
        /// next two are bools, each with its own start/end marker pair.
        /// </summary>
        [ComplexEmailTag(Start = "<!--setup_start_detail-->", End = "<!--setup_end_detail-->")]
        public bool IsSetup
        {
            get;
            set;
        }

        [ComplexEmailTag(Start = "<!--promotional_start_detail-->", End = "<!--promotional_end_detail-->")]
        public bool IsPromotional
        {
            get;
            set;
        }

        [ComplexEmailTag(Start = "<!--advance_start_detail-->", End = "<!--advance_end_detail-->")]
        public bool IsAdvancePayment
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One tax rule row. Its {{tax}} placeholder differs from the invoice-level {{total_tax}}, so
    /// each rule's amount and the invoice total are set separately.
    /// </summary>
    public class InvoiceTaxs
    {
        [SimpleEmailTag(Name = "{{tax_name}}")]
        public string TaxRuleName
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{tax_percentage}}")]
        public string TaxRate
        {
            get;
            set;
        }

        [SimpleEmailTag(Name = "{{tax}}")]
        public string TaxAmount
        {
            get;
            set;
        }
    }
}
