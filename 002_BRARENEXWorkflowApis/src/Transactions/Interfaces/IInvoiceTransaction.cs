using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Invoice;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Invoice contract covering whole invoices and single invoice items. Cancel and charge-back
    /// exist at both levels, and each mutating call carries the acting user's id.
    /// </summary>
    public interface IInvoiceTransaction
    {
        /// <summary>
        /// Returns the invoice after cancellation rather than a bare status, so callers can read
        /// its new state directly.
        /// </summary>
        InvoiceDto CancelInvoice(int invoiceId, int updatedBy);

        InvoiceDto ChargeBackInvoice(int invoiceId, int updatedBy);

        InvoicesListDto GetInvoices(InvoiceSearchDto invoiceSearch);

        InvoiceDto GetInvoiceDetail(int invoiceId);

        /// <summary>
        /// Batch run started on behalf of an API user. It returns a string, not a DTO, so callers
        /// get a plain text result.
        /// </summary>
        string GenerateRecurringInvoiceItems(int apiUserId);

        /// <summary>
        /// Batch run for the current day, with the same string return as the recurring-item run.
        /// </summary>
        string GenerateTodayInvoices(int apiUserId);

        ManualInvoiceDto ManualInvoice(ManualInvoiceDto invoiceDto);

        /// <summary>
        /// The status filter defaults to an empty string, so omitting it is a distinct call from
        /// passing a status value.
        /// </summary>
        InvoiceItemsDto GetInvoiceItems(int userId, string inviceItemstatus = "");

        /// <summary>
        /// Overload taking a whole item model instead of a user id and status. Overload resolution
        /// depends on the argument type.
        /// </summary>
        InvoiceItemsDto GetInvoiceItems(InvoiceItemDto model);

        InvoiceItemsDto GetUserUnbilledInvoiceItems(InvoiceItemSearchDto invoiceItemSearchDto);

        string GenerateUsageBasedInvoiceItem(int apiUserId);

        UnbilledUsersDto GetUnbilledUsers(InvoiceItemSearchDto invoiceItemSearchDto);

        InvoiceDetailDto GetInvoiceItemDetail(int invoiceItemId);

        ManualInvoiceItemDto GenerateManualInvoiceItem(ManualInvoiceItemDto manualInvoiceItem);

        InvoiceItemTaxDetailsDto GetInvoiceItemTaxRules(InvoiceItemTaxDetailDto userTaxRuleDto);

        /// <summary>
        /// Item-level cancel returns only a status, unlike whole-invoice cancel, which returns the
        /// invoice.
        /// </summary>
        StatusDto CancelInvoiceItem(InvoiceItemDto invoiceItem, int updatedBy);

        StatusDto ChargeBackInvoiceItem(InvoiceItemDto invoiceItem, int updatedBy);
    }
}
