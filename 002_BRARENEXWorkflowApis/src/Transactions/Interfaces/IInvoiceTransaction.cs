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

        InvoicesListDto GetUserInvoices(InvoiceSearchDto invoiceSearch, int apiUserId);

        InvoiceDto GetInvoiceDetailByInvoiceId(int invoiceId);

        /// <summary>
        /// Batch run started on behalf of an API user. It returns a string, not a DTO, so callers
        /// get a plain text result.
        /// </summary>
        string GenerateRecurringInvoiceItems(int apiUserId);

        /// <summary>
        /// Batch run for the current day, with the same string return as the recurring-item run.
        /// </summary>
        string GenerateTodayInvoices(int apiUserId);

        ManualInvoiceDto AddManualInvoice(ManualInvoiceDto invoiceDto, int apiUserId);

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

        InvoiceItemsDto GetUnbilledInvoiceItems(InvoiceItemSearchDto invoiceItemSearchDto);

        string GenerateUsageBasedInvoiceItem(int apiUserId);

        UnbilledUsersDto GetUnbilledUsers(InvoiceItemSearchDto invoiceItemSearchDto, int apiUserId);

        InvoiceItemDto GetInvoiceItem(int invoiceItemId);

        bool AddManualInvoiceItem(ManualInvoiceItemDto manualInvoiceItem, int apiUserId);

        InvoiceItemTaxDetailsDto GetInvoiceItemTaxRules(InvoiceItemTaxDetailDto userTaxRuleDto);

        /// <summary>
        /// Item-level cancel returns only a status, unlike whole-invoice cancel, which returns the
        /// invoice.
        /// </summary>
        bool CancelInvoiceItem(int invoiceItemId, int updatedBy, int apiUserId);

        bool ChargebackInvoiceItem(int invoiceItemId, int updatedBy, int apiUserId);

        /// <summary>Invoices the sold plan's period now (after a plan switch).</summary>
        InvoiceDto GenerateCollectiveInvoice(int soldPlanId);

        /// <summary>Records a request to cancel the invoice that waits for approval.</summary>
        bool AddCancelRequestExtended(int invoiceId, int apiUserId, bool isApproved);

        /// <summary>Recomputes the item's taxes from the rules of the state (none once cancelled or charged back).</summary>
        bool AddOrUpdateInvoiceItemTax(int invoiceItemId, int updatedBy, int apiUserId, string taxStateCode, bool isChargeBack);

        /// <summary>Generates the invoices due today, then lists the unpaid invoices of that month.</summary>
        InvoicesListDto GetInvoicesPending(int month);

        InvoiceDto GetApiInvoiceByUserId(int userId);

        InvoiceDto AddManualApiInvoice(ManualInvoiceItemDto manualInvoiceItem, int apiUserId);

        bool UpdateManualInvoice(int userId, int updatedBy);

        System.Collections.Generic.List<InvoiceDto> GetDraftInvoices(int userId);

        System.Collections.Generic.List<InvoiceDto> GetApiInvoices(int userId);
    }
}
