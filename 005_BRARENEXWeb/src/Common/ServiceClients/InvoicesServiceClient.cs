using BRARENEX.Web.Models.BillingConfig;
using BRARENEX.Web.Models.Invoice;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Invoice operations on the API's billing/Invoices routes; id-based calls put the id in the
    /// route, searches go in the query and item-level calls send a model as the body. Cancelling or
    /// charging back a whole invoice has no 002 route.
    /// </summary>
    public class InvoicesServiceClient : ServiceClientBase
    {
        public InvoiceModel GetInvoiceDetails(int invoiceId)
        {
            // The int id is formatted into the route, so an id of 42 gives "billing/Invoices/42".
            return
                GetDetails<InvoicesModel, InvoiceModel>(
                    string.Concat("GET billing/Invoices/", invoiceId));
        }

        /// <summary>
        /// Cancels a whole invoice and returns the updated invoice rather than a status.
        /// </summary>
        public InvoiceModel CancelInvoice(int invoiceId)
        {
            return GetDetails<InvoicesModel, InvoiceModel>("Invoices/CancelInvoice?invoiceId=" + invoiceId);
        }

        public InvoiceModel ChargeBackInvoice(int invoiceId)
        {
            return GetDetails<InvoicesModel, InvoiceModel>("Invoices/ChargeBackInvoice?invoiceId=" + invoiceId);
        }

        /// <summary>
        /// Item-level cancel sends the full detail model and returns only a status, unlike the
        /// invoice-level call.
        /// </summary>
        public StatusModel CancelInvoiceItem(InvoiceDetailModel model)
        {
            return GetDetails<InvoicesModel, StatusModel>("PUT billing/Invoices/invoiceitem-cancel", model);
        }

        public StatusModel ChargeBackInvoiceItem(InvoiceDetailModel model)
        {
            return GetDetails<InvoicesModel, StatusModel>("PUT billing/Invoices/invoiceitem-chargeback", model);
        }

        public InvoicesListModel GetInvoices(InvoiceSearchModel billingReportSearchModel)
        {
            return GetDetails<InvoicesModel, InvoicesListModel>("GET billing/Invoices", billingReportSearchModel);
        }

        /// <summary>
        /// The same model type is used both to send the request and to read the result.
        /// </summary>
        public ManualInvoiceModel ManualInvoice(ManualInvoiceModel manualInvoiceModel)
        {
            return GetDetails<ManualInvoiceModel, ManualInvoiceModel>("POST billing/Invoices/manual", manualInvoiceModel);
        }

        /// <summary>
        /// The search model shared with GetInvoices is reused here to filter unbilled items.
        /// </summary>
        public InvoiceItemsModel GetUnbilledInvoiceItems(InvoiceSearchModel billingReportSearchModel)
        {
            return GetDetails<InvoiceItemsModel, InvoiceItemsModel>("GET billing/Invoices/unbilledinvoiceItems", billingReportSearchModel);
        }

        public UnbilledUsersModel GetUnbilledUsers(InvoiceSearchModel invoiceitemSearchModel)
        {
            return GetDetails<UnbilledUsersModel, UnbilledUsersModel>("GET billing/Invoices/unbilled-users", invoiceitemSearchModel); ;
        }

        public ManualInvoiceItemModel GenerateManualInvoiceItem(ManualInvoiceItemModel manualInvoiceItem)
        {  
            return GetDetails<ManualInvoiceModel,ManualInvoiceItemModel>("PUT billing/Invoices/generate-manual-invoice-item",manualInvoiceItem);
        }

        /// <summary>
        /// A single tax-detail model acts as the search filter, and the plural model holds the
        /// matching rules.
        /// </summary>
        public InvoiceItemTaxDetailsModel GetInvoiceItemTaxRules(InvoiceItemTaxDetailModel itemTaxRuleSearch)
        {
            return GetDetails<InvoiceItemTaxDetailModel, InvoiceItemTaxDetailsModel>("GET billing/Invoices/item-tax-rules", itemTaxRuleSearch);
        }

        public InvoiceDetailModel GetInvoiceItemDetail(int invoiceItemId)
        {
            return GetDetails<InvoiceDetailModel, InvoiceDetailModel>("GET billing/Invoices/invoiceitem-details/" + invoiceItemId);
        }
    }
}
