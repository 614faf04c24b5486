using BRARENEX.Web.Models.BillingConfig;
using BRARENEX.Web.Models.Invoice;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Invoice operations; id-based calls put the id in the query string, while item-level and
    /// search calls send a model as the body.
    /// </summary>
    public class InvoicesServiceClient : ServiceClientBase
    {
        public InvoiceModel GetInvoiceDetails(int invoiceId)
        {
            // The int id is formatted into the route, so an id of 42 gives
            // "Invoices/GetInvoiceDetails?invoiceId=42".
            return
                GetDetails<InvoicesModel, InvoiceModel>(
                    string.Concat("Invoices/GetInvoiceDetails?invoiceId=", invoiceId));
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
            return GetDetails<InvoicesModel, StatusModel>("Invoices/CancelInvoiceItem", model);
        }

        public StatusModel ChargeBackInvoiceItem(InvoiceDetailModel model)
        {
            return GetDetails<InvoicesModel, StatusModel>("Invoices/ChargeBackInvoiceItem", model);
        }

        public InvoicesListModel GetInvoices(InvoiceSearchModel billingReportSearchModel)
        {
            return GetDetails<InvoicesModel, InvoicesListModel>("Invoices/GetInvoices", billingReportSearchModel);
        }

        /// <summary>
        /// The same model type is used both to send the request and to read the result.
        /// </summary>
        public ManualInvoiceModel ManualInvoice(ManualInvoiceModel manualInvoiceModel)
        {
            return GetDetails<ManualInvoiceModel, ManualInvoiceModel>("Invoices/ManualInvoice", manualInvoiceModel);
        }

        /// <summary>
        /// The search model shared with GetInvoices is reused here to filter unbilled items.
        /// </summary>
        public InvoiceItemsModel GetUnbilledInvoiceItems(InvoiceSearchModel billingReportSearchModel)
        {
            return GetDetails<InvoiceItemsModel, InvoiceItemsModel>("Invoices/GetUnbilledInvoiceItems", billingReportSearchModel);
        }

        public UnbilledUsersModel GetUnbilledUsers(InvoiceSearchModel invoiceitemSearchModel)
        {
            return GetDetails<UnbilledUsersModel, UnbilledUsersModel>("Invoices/GetUnbilledUsers", invoiceitemSearchModel); ;
        }

        public ManualInvoiceItemModel GenerateManualInvoiceItem(ManualInvoiceItemModel manualInvoiceItem)
        {  
            return GetDetails<ManualInvoiceModel,ManualInvoiceItemModel>("Invoices/GenerateManualInvoiceItem",manualInvoiceItem);
        }

        /// <summary>
        /// A single tax-detail model acts as the search filter, and the plural model holds the
        /// matching rules.
        /// </summary>
        public InvoiceItemTaxDetailsModel GetInvoiceItemTaxRules(InvoiceItemTaxDetailModel itemTaxRuleSearch)
        {
            return GetDetails<InvoiceItemTaxDetailModel, InvoiceItemTaxDetailsModel>("Invoices/GetInvoiceItemTaxRules", itemTaxRuleSearch);
        }

        public InvoiceDetailModel GetInvoiceItemDetail(int invoiceItemId)
        {
            return GetDetails<InvoiceDetailModel, InvoiceDetailModel>("Invoices/GetInvoiceItemDetail?invoiceItemId=" + invoiceItemId);
        }
    }
}
