using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Models.Invoice;
using BRARENEX.Models.Task;
using BRARENEX.Web.Common.Enums;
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
    

        /// <summary>
        /// Cancelling a whole invoice has no 002 route (only its items are cancelled, one by one):
        /// nothing is sent and the answer is empty.
        /// </summary>
        public InvoiceModel DeleteInvoice(Invoice invoice)
        {
            return new InvoiceModel();
        }

        /// <summary>Charging back a whole invoice has no 002 route: nothing is sent and the answer is empty.</summary>
        public InvoiceModel ChargeBackInvoice(Invoice invoice)
        {
            return new InvoiceModel();
        }

        /// <summary>Cancels the item (PUT billing/Invoices/invoiceitem-cancel); answers the id of its invoice, 0 when refused.</summary>
        public int DeleteInvoiceItem(InvoiceItem invoiceItem)
        {
            return InvoiceIdOf(CallOperation("PUT billing/Invoices/invoiceitem-cancel", new { invoiceItem.InvoiceItemId, GetInvoiceItemDetail(invoiceItem.InvoiceItemId)?.InvoiceId }));
        }

        /// <summary>Charges the item back (PUT billing/Invoices/invoiceitem-chargeback); answers the id of its invoice, 0 when refused.</summary>
        public int ChargeBackInvoiceItem(InvoiceItem invoiceItem)
        {
            return InvoiceIdOf(CallOperation("PUT billing/Invoices/invoiceitem-chargeback", new { invoiceItem.InvoiceItemId, GetInvoiceItemDetail(invoiceItem.InvoiceItemId)?.InvoiceId }));
        }

        /// <summary>The items of an invoice (GET billing/Invoices/{invoiceId}), each with its invoice's figures.</summary>
        public InvoiceResult<InvoiceItemDetail> GetInvoiceItemByInvoice(Invoice invoice)
        {
            var details = invoice.InvoiceId > 0 ? GetInvoiceDetails(invoice.InvoiceId) : null;
            return new InvoiceResult<InvoiceItemDetail>
            {
                Result = (details?.Items ?? new List<InvoiceDetailModel>()).Select(x => new InvoiceItemDetail
                {
                    InvoiceId = details.InvoiceId,
                    InvoiceNo = details.InvoiceId.ToString(),
                    InvoiceItemId = x.InvoiceItemId,
                    UserId = details.UserId,
                    UserFullName = details.UserName,
                    InvoiceDate = details.InvoiceDate,
                    Total = details.Total,
                    AmountPayable = Convert.ToString(details.Bal ?? details.Total - details.PaidAmount),
                    Notes = details.Status,
                    IsCancel = x.InvoiceItemStatus == InvoiceStatus.Cancelled.ToString(),
                    IsChargeBack = x.InvoiceItemStatus == InvoiceStatus.ChargedBack.ToString(),
                    Item = x.Description,
                    Description = x.Description,
                    ItemDate = x.ItemDate,
                    Rate = x.UnitPrice,
                    Amount = x.Amount,
                    TaxAmount = x.TaxAmount
                }).ToList()
            };
        }

        /// <summary>The customer's timesheet work not billed yet: the API keeps no tasks, so there is none.</summary>
        public InvoiceResult<UnbilledTask> GetUnbilledUserTasks(Invoice invoice)
        {
            return new InvoiceResult<UnbilledTask>();
        }

        /// <summary>The signed-in user's timesheet work not billed yet: the API keeps no tasks, so there is none.</summary>
        public InvoiceResult<UnbilledTask> GetUnbilledMyTasks(Invoice invoice)
        {
            return new InvoiceResult<UnbilledTask>();
        }

        /// <summary>The customers' billing cycles: the API has no route for them, so there are none.</summary>
        public InvoiceResult<BillingCycle> GetMultipleBillingCycleByCompany()
        {
            return new InvoiceResult<BillingCycle>();
        }

        /// <summary>
        /// The invoices the signed-in user may see, newest first (GET billing/Invoices with the user,
        /// the dates and the page); cancelled ones only when asked for, and those of the totals and the
        /// due dates asked for ("Overdue": past their due date unpaid; "Due": due within the days).
        /// </summary>
        public InvoiceResult<RecentInvoice> GetRecentInvoices(InvoiceModel search, bool? isIncludeCancelled, int userId, bool? isNotSendInvoice,
            decimal? minTotal, decimal? maxTotal, string billingDueDateType, int? withInDueDate, int? dueInDays)
        {
            var invoices = GetInvoices(new InvoiceSearchModel { UserId = search.UserId, FromDate = search.FromDate, ToDate = search.ToDate, CurrentPage = search.PageIndex, PageSize = search.PageSize });
            var rows = (invoices?.Invoices ?? new List<InvoiceModel>())
                .Where(x => isIncludeCancelled == true || x.Status != InvoiceStatus.Cancelled.ToString())
                .Where(x => !(minTotal > 0) || x.Total >= minTotal)
                .Where(x => !(maxTotal > 0) || x.Total <= maxTotal)
                .Where(x => billingDueDateType != "Overdue" || x.Status == InvoiceStatus.Unpaid.ToString() && x.InvoiceDueDate < DateTime.Today)
                .Where(x => billingDueDateType != "Due" || x.Status == InvoiceStatus.Unpaid.ToString() && x.InvoiceDueDate <= DateTime.Today.AddDays(dueInDays ?? withInDueDate ?? 0))
                .ToList();
            return new InvoiceResult<RecentInvoice>
            {
                Result = rows.Select(x => new RecentInvoice
                {
                    InvoiceId = x.InvoiceId,
                    UserId = x.UserId,
                    FirstName = x.UserName,
                    ClientName = x.UserName,
                    InvoiceDate = x.InvoiceDate,
                    InvoiceDueDate = x.InvoiceDueDate,
                    StatusId = Enum.TryParse(x.Status, out InvoiceStatus status) ? (byte)status : (byte)0,
                    StatusName = x.Status,
                    Subtotal = x.Amount,
                    TotalBeforeTax = x.Amount,
                    Tax = x.TaxAmount,
                    Total = x.Total,
                    TotalWithTax = x.Total,
                    TotalCount = invoices.TotalRecords
                }).ToList()
            };
        }

        /// <summary>The customers with unpaid invoices (GET billing/Invoices/unbilled-users), each with what it owes.</summary>
        public InvoiceResult<UnbilledUser> GetUnbilledUsers(Invoice invoice, int loginUserId)
        {
            var users = GetUnbilledUsers(new InvoiceSearchModel { UserId = invoice.UserId });
            return new InvoiceResult<UnbilledUser>
            {
                Result = (users?.Users ?? new List<UnbilledUserModel>()).Select(x => new UnbilledUser
                {
                    UserId = x.UserId,
                    FullName = x.UserName,
                    TotalRate = x.Amount,
                    BillingCycleId = invoice.BillingCycleId
                }).ToList()
            };
        }

        /// <summary>Adds the manual item to the customer's open invoice (PUT billing/Invoices/generate-manual-invoice-item); answers the invoice's id, 0 when refused.</summary>
        public int AddInvoiceManualItem(InvoiceItem invoiceItem, int loginUserId)
        {
            return InvoiceIdOf(CallOperation("PUT billing/Invoices/generate-manual-invoice-item", invoiceItem));
        }

        /// <summary>One invoice item (GET billing/Invoices/invoiceitem-details/{id}).</summary>
        public InvoiceResult<InvoiceItemTask> GetInvoiceItemDetail(Invoice invoice)
        {
            var item = invoice.Id > 0 ? GetInvoiceItemDetail(invoice.Id) : null;
            var result = new InvoiceResult<InvoiceItemTask>();
            if (item != null && item.InvoiceItemId > 0)
            {
                result.Result.Add(new InvoiceItemTask
                {
                    InvoiceItemId = item.InvoiceItemId,
                    InvoiceId = item.InvoiceId,
                    UserId = item.UserId,
                    TaskDetail = item.Description,
                    Notes = item.InvoiceItemStatus,
                    InvoiceDate = item.ItemDate,
                    StartDate = item.ItemDate,
                    EndDate = item.ItemDate,
                    Amount = item.Amount,
                    AmountPayable = (double)(item.Amount + item.TaxAmount),
                    HourlyRate = item.UnitPrice
                });
            }
            return result;
        }

        /// <summary>The invoice id of an answer that says it succeeded; else 0.</summary>
        private static int InvoiceIdOf(Models.Common.APIOperationResult result)
        {
            return !result.OperationFailed() && (bool?)result.Data?["Success"] == true ? (int?)result.Data["InvoiceId"] ?? 0 : 0;
        }

        /// <summary>Mailing an invoice has no 002 route: nothing is sent, and the answer says so.</summary>
        public StatusModel SendInvoiceEmail(Invoice invoice, byte[] invoicePdf, int loginUserId)
        {
            return new StatusModel { Message = "The API has no route that mails an invoice" };
        }
    }
}
