/*
 * Creates, lists and changes invoices through UnitOfWork repositories over Invoice, InvoiceItems
 * and InvoiceTaxDetails rows, with each public method working inside its own UnitOfWorkScope and
 * calling Complete only on its success path. New items always go through AddItem, which saves the
 * item, has Tax write one InvoiceTaxDetails row per matching rule, and stores their sum on the
 * item. After any change to an item's status or tax, Total must run: it rewrites the invoice's
 * Amount, TaxAmount and Total from the Active items. Results carry an HTTP status number as text
 * in Code, for example "200" or "404".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Invoice;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using TaxRuleEntity = BRARENEX.DAL.Entities.TaxRule;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Invoices computed from what was sold (Invoice, InvoiceItems, InvoiceTaxDetails tables).
    /// A sold plan whose NextInvoiceDate has come is billed for one period of its plan: one item
    /// for the plan and one for each of its resources and add-ons, each taxed by the owner's tax
    /// rules of the sale's state; its NextInvoiceDate then moves on by the plan's period.
    /// </summary>
    public class InvoiceTransaction : TransactionBase, IInvoiceTransaction
    {
        /// <summary>
        /// Invoice statuses are Unpaid, Paid, Cancelled and ChargedBack. Items start as Active and
        /// can move to Cancelled or ChargedBack, after which Total no longer counts them.
        /// </summary>
        public const string Unpaid = "Unpaid";
        public const string Paid = "Paid";
        public const string Cancelled = "Cancelled";
        public const string ChargedBack = "ChargedBack";
        /// <summary>
        /// Active is the only item status that Total counts, and the only one SetItemStatus will
        /// change from.
        /// </summary>
        public const string Active = "Active";
        /// <summary>
        /// When no due date is given, the due date is the invoice date plus this many days, so an
        /// invoice made on day 1 is due on day 6.
        /// </summary>
        public const int DueDays = 5;

        public InvoiceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public InvoiceDto CancelInvoice(int invoiceId, int updatedBy)
        {
            // Only the invoice's Status column changes. Its items stay Active and its amounts stay
            // as they are, whatever status it had before.
            return SetInvoiceStatus(invoiceId, Cancelled);
        }

        public InvoiceDto ChargeBackInvoice(int invoiceId, int updatedBy)
        {
            return SetInvoiceStatus(invoiceId, ChargedBack);
        }

        /// <summary>The invoices of the user's customers and its own (all for the host or 0), newest first.</summary>
        public InvoicesListDto GetUserInvoices(InvoiceSearchDto invoiceSearch, int apiUserId)
        {
            // A null search works like an empty one, so every invoice the caller may see is
            // listed.
            invoiceSearch = invoiceSearch ?? new InvoiceSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<Invoice>().AsQueryable();
                // An apiUserId of 0 or a host user sees every invoice. Any other user sees only
                // the invoices it owns (OwnerId) or is billed on (UserId).
                if (apiUserId > 0 && !uow.Repository<User>().Any(u => u.Id == apiUserId && u.IsHost == true))
                {
                    query = query.Where(x => x.OwnerId == apiUserId || x.UserId == apiUserId);
                }
                if (invoiceSearch.UserId > 0)
                {
                    query = query.Where(x => x.UserId == invoiceSearch.UserId);
                }
                if (invoiceSearch.InvoiceId > 0)
                {
                    query = query.Where(x => x.Id == invoiceSearch.InvoiceId);
                }
                if (!string.IsNullOrEmpty(invoiceSearch.Status))
                {
                    query = query.Where(x => x.Status == invoiceSearch.Status);
                }
                if (invoiceSearch.FromDate.HasValue)
                {
                    query = query.Where(x => x.InvoiceDate >= invoiceSearch.FromDate.Value);
                }
                if (invoiceSearch.ToDate.HasValue)
                {
                    query = query.Where(x => x.InvoiceDate <= invoiceSearch.ToDate.Value);
                }
                // The count is taken before paging, so TotalRecords is the full number of matches,
                // not the size of the page.
                var total = query.Count();
                query = query.OrderByDescending(x => x.Id);
                if (invoiceSearch.PageSize > 0)
                {
                    // A Page below 1 is read as page 1. For example, Page 3 with PageSize 20 skips
                    // 40 rows and takes 20. A PageSize of 0 or less returns every match.
                    query = query.Skip(Math.Max(invoiceSearch.Page - 1, 0) * invoiceSearch.PageSize).Take(invoiceSearch.PageSize);
                }
                // The rows are read first and mapped in memory, because ToDto runs its own
                // user-name query for each invoice. Lists leave Items empty.
                var invoices = query.ToList().Select(x => ToDto(uow, x, false)).ToList();
                scope.Complete();
                return new InvoicesListDto { Invoices = invoices, TotalRecords = total, Code = Ok, Success = true };
            }
        }

        public InvoiceDto GetInvoiceDetailByInvoiceId(int invoiceId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var invoice = uow.Repository<Invoice>().Get(invoiceId);
                // A missing invoice gets Code "404" and a message, with Success left at its
                // default.
                var dto = invoice == null ? new InvoiceDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "invoice not found" } : ToDto(uow, invoice, true);
                scope.Complete();
                return dto;
            }
        }

        public string GenerateRecurringInvoiceItems(int apiUserId)
        {
            return GenerateTodayInvoices(apiUserId);
        }

        /// <summary>Bills every sold plan that is due (of the user's customers; all for 0 or the host).</summary>
        public string GenerateTodayInvoices(int apiUserId)
        {
            List<int> due;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var today = DateTime.Today;
                // A plan is due when it is not disabled and its NextInvoiceDate is on or before
                // today at midnight.
                var query = uow.Repository<SoldPlan>().Where(x => !x.IsDisabled && x.NextInvoiceDate <= today);
                // This uses the same visibility rule as GetUserInvoices, except that only OwnerId
                // is matched.
                if (apiUserId > 0 && !uow.Repository<User>().Any(u => u.Id == apiUserId && u.IsHost == true))
                {
                    query = query.Where(x => x.OwnerId == apiUserId);
                }
                // Only the ids are read here, and this scope closes before billing starts. Each
                // GenerateCollectiveInvoice call then opens and commits its own scope, so invoices
                // made before an exception remain.
                due = query.Select(x => x.Id).ToList();
                scope.Complete();
            }
            // Each run bills one period per due plan. The new NextInvoiceDate is one period after
            // the old date, so a plan two periods behind is still due afterwards and is billed
            // again on the next run.
            var invoices = due.Select(GenerateCollectiveInvoice).Count(x => x.Success);
            return invoices + " invoice(s) generated";
        }

        /// <summary>One invoice of one item for the customer, taxed by its owner's rules of TaxStateCode.</summary>
        public ManualInvoiceDto AddManualInvoice(ManualInvoiceDto invoiceDto, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().Get(invoiceDto.UserId);
                if (user == null)
                {
                    invoiceDto.Code = ((int)HttpStatusCode.NotFound).ToString();
                    invoiceDto.Message = "user not found";
                    return invoiceDto;
                }
                // The invoice owner is the user's OwnerId and its creator is apiUserId. A null
                // DueDate falls back to today plus DueDays.
                var invoice = NewInvoice(uow, user.Id, user.OwnerId, apiUserId, invoiceDto.DueDate);
                // A soldPlanId of 0 marks an item that does not come from a sold plan.
                AddItem(uow, invoice, 0, invoiceDto.Description, invoiceDto.Quantity, invoiceDto.UnitPrice, invoiceDto.TaxStateCode);
                Total(uow, invoice);
                scope.Complete();
                invoiceDto.InvoiceId = invoice.Id;
                invoiceDto.Code = Ok;
                invoiceDto.Success = true;
                return invoiceDto;
            }
        }

        public InvoiceItemsDto GetInvoiceItems(int userId, string inviceItemstatus = "")
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Items of every status are returned unless a status is given. An empty string
                // also means no status filter.
                var query = uow.Repository<InvoiceItems>().Where(x => x.UserId == userId);
                if (!string.IsNullOrEmpty(inviceItemstatus))
                {
                    query = query.Where(x => x.Status == inviceItemstatus);
                }
                var items = query.OrderBy(x => x.Id).ToList().Select(x => ToDto(uow, x)).ToList();
                scope.Complete();
                return new InvoiceItemsDto { InvoiceItems = items, TotalRecords = items.Count, Code = Ok, Success = true };
            }
        }

        public InvoiceItemsDto GetInvoiceItems(InvoiceItemDto model)
        {
            return GetInvoiceItems(model.UserId, model.InvoiceItemStatus);
        }

        /// <summary>Items are billed as they are made: an unbilled item is one of an invoice not yet paid.</summary>
        public InvoiceItemsDto GetUnbilledInvoiceItems(InvoiceItemSearchDto invoiceItemSearchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The unpaid invoice ids are read into a list first and then matched with
                // Contains. Cancelled or charged-back items of those invoices are left out.
                var unpaid = uow.Repository<Invoice>().Where(x => x.Status == Unpaid).Select(x => x.Id).ToList();
                var query = uow.Repository<InvoiceItems>().Where(x => unpaid.Contains(x.InvoiceId) && x.Status == Active);
                // With a null search or a UserId of 0, the items of every user are returned.
                if (invoiceItemSearchDto?.UserId > 0)
                {
                    query = query.Where(x => x.UserId == invoiceItemSearchDto.UserId);
                }
                var items = query.OrderBy(x => x.Id).ToList().Select(x => ToDto(uow, x)).ToList();
                scope.Complete();
                return new InvoiceItemsDto { InvoiceItems = items, TotalRecords = items.Count, Code = Ok, Success = true };
            }
        }

        /// <summary>No usage is metered here: usage adds no item.</summary>
        public string GenerateUsageBasedInvoiceItem(int apiUserId)
        {
            return "0 usage-based invoice item(s) generated";
        }

        /// <summary>The customers with unpaid invoices, with what they owe.</summary>
        public UnbilledUsersDto GetUnbilledUsers(InvoiceItemSearchDto invoiceItemSearchDto, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<Invoice>().Where(x => x.Status == Unpaid);
                // Unlike GetUserInvoices, an apiUserId of 0 is not treated as "all": only a host
                // id sees every owner, and any other id, 0 included, sees just the invoices it
                // owns.
                if (!uow.Repository<User>().Any(u => u.Id == apiUserId && u.IsHost == true))
                {
                    query = query.Where(x => x.OwnerId == apiUserId);
                }
                // Grouping runs in memory. Each user owes the sum of Total minus PaidAmount over
                // their unpaid invoices. For example, unpaid totals of 100 and 50 with 20 already
                // paid give 130.
                var owed = query.ToList().GroupBy(x => x.UserId).ToDictionary(x => x.Key, x => x.Sum(i => i.Total - i.PaidAmount));
                var ids = owed.Keys.ToList();
                // A user id with no User row drops out, so TotalRecords counts only users that
                // were found.
                var users = uow.Repository<User>().Where(u => ids.Contains(u.Id)).ToList();
                scope.Complete();
                return new UnbilledUsersDto
                {
                    UnbilledUsers = users.Select(u => new UnbilledUserDto { UserId = u.Id, UserName = u.UserName, Amount = owed[u.Id], AmountInPayerCurrency = owed[u.Id] }).ToList(),
                    TotalRecords = users.Count,
                    Code = Ok,
                    Success = true
                };
            }
        }

        public InvoiceItemDto GetInvoiceItem(int invoiceItemId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var item = uow.Repository<InvoiceItems>().Get(invoiceItemId);
                // A missing item returns null, not a 404 DTO.
                var dto = item == null ? null : ToDto(uow, item);
                scope.Complete();
                return dto;
            }
        }

        public bool AddManualInvoiceItem(ManualInvoiceItemDto manualInvoiceItem, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var invoice = manualInvoiceItem.InvoiceId.HasValue ? uow.Repository<Invoice>().Get((int)manualInvoiceItem.InvoiceId.Value) : null;
                // Items can be added only to an existing invoice that is still Unpaid.
                if (invoice == null || invoice.Status != Unpaid)
                {
                    return false;
                }
                // The item is one unit priced at Amount. Because its state is null, the owner's
                // tax rules that have no state always apply to it.
                AddItem(uow, invoice, 0, manualInvoiceItem.Description, 1, manualInvoiceItem.Amount, null);
                Total(uow, invoice);
                scope.Complete();
                return true;
            }
        }

        public InvoiceItemTaxDetailsDto GetInvoiceItemTaxRules(InvoiceItemTaxDetailDto userTaxRuleDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Every tax row stored for the item is listed, whatever the item's status.
                var taxes = new UnitOfWork().Repository<InvoiceTaxDetails>().Where(x => x.InvoiceItemId == userTaxRuleDto.InvoiceItemId).ToList();
                scope.Complete();
                return new InvoiceItemTaxDetailsDto { Taxes = taxes.Select(ToDto).ToList(), Code = Ok, Success = true };
            }
        }

        public bool CancelInvoiceItem(int invoiceItemId, int updatedBy, int apiUserId)
        {
            // The item drops out of its invoice's totals, but its InvoiceTaxDetails rows stay
            // stored.
            return SetItemStatus(invoiceItemId, Cancelled);
        }

        public bool ChargebackInvoiceItem(int invoiceItemId, int updatedBy, int apiUserId)
        {
            return SetItemStatus(invoiceItemId, ChargedBack);
        }

        /// <summary>Bills one period of the sold plan from today; its next invoice is a period later.</summary>
        public InvoiceDto GenerateCollectiveInvoice(int soldPlanId)
        {
            int invoiceId;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var sold = uow.Repository<SoldPlan>().Get(soldPlanId);
                var plan = sold == null ? null : uow.Repository<Plan>().Get(sold.PlanId);
                if (plan == null)
                {
                    return new InvoiceDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "sold plan not found" };
                }
                // Period is a number of months. A value of 0 or less is billed as 1 month.
                var period = plan.Period > 0 ? plan.Period : 1;
                // The billed period starts at NextInvoiceDate, but never later than today. A plan
                // billed before its date therefore starts its period today.
                var from = sold.NextInvoiceDate > DateTime.Today ? DateTime.Today : sold.NextInvoiceDate.Date;
                // The sale's owner is both the invoice owner and its creator, and the due date
                // falls back to today plus DueDays.
                var invoice = NewInvoice(uow, sold.UserId, sold.OwnerId, sold.OwnerId, null);
                var quantity = sold.Quantity > 0 ? sold.Quantity : 1;
                // The label runs from the start date to the day before the start plus the period
                // in months. For example, one month from the 15th ends on the 14th of the next
                // month.
                var periodText = " (" + from.ToString("yyyy-MM-dd") + " - " + from.AddMonths(period).AddDays(-1).ToString("yyyy-MM-dd") + ")";
                // A Quantity of 0 or less counts as 1. The plan item is taxed by the owner's rules
                // for the sale's State.
                AddItem(uow, invoice, sold.Id, "Plan " + plan.Name + periodText, quantity, plan.Price, sold.State);
                foreach (var resource in uow.Repository<PlanResource>().Where(x => x.PlanId == plan.Id).OrderBy(x => x.Id).ToList())
                {
                    // Resource units are multiplied by the sold quantity. For example, a resource
                    // quantity of 2 sold 3 times gives 6 units at resource.Price.
                    AddItem(uow, invoice, sold.Id, (resource.IsAddon ? "Add-on " : "Resource ") + resource.Name + periodText,
                        resource.Quantity * quantity, resource.Price, sold.State);
                }
                Total(uow, invoice);
                // The next date is one period after the start date. Billing early moves the
                // schedule to begin from today.
                sold.NextInvoiceDate = from.AddMonths(period);
                uow.Repository<SoldPlan>().Update(sold);
                scope.Complete();
                invoiceId = invoice.Id;
            }
            // The invoice is read again after this scope closes, so the result includes its items
            // and tax rows.
            return GetInvoiceDetailByInvoiceId(invoiceId);
        }

        /// <summary>No approval store is kept, so no cancel request waits for one.</summary>
        public bool AddCancelRequestExtended(int invoiceId, int apiUserId, bool isApproved)
        {
            return false;
        }

        public bool AddOrUpdateInvoiceItemTax(int invoiceItemId, int updatedBy, int apiUserId, string taxStateCode, bool isChargeBack)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var item = uow.Repository<InvoiceItems>().Get(invoiceItemId);
                if (item == null)
                {
                    return false;
                }
                // The item's old tax rows are deleted first so that Tax does not add a second set.
                // An item that is not Active gets a tax of 0 and no rows.
                uow.Repository<InvoiceTaxDetails>().Where(x => x.InvoiceItemId == invoiceItemId).Delete();
                item.TaxAmount = item.Status == Active ? Tax(uow, item, taxStateCode) : 0;
                uow.Repository<InvoiceItems>().Update(item);
                // The item's invoice is re-totalled. If the invoice is missing, Total does
                // nothing.
                Total(uow, uow.Repository<Invoice>().Get(item.InvoiceId));
                scope.Complete();
                return true;
            }
        }

        public InvoicesListDto GetInvoicesPending(int month)
        {
            // Due plans of every owner are billed first, so their new invoices are included.
            GenerateTodayInvoices(0);
            // The year is always the current one, and month must be 1 to 12, otherwise DateTime
            // throws ArgumentOutOfRangeException. The range runs from the first day of the month
            // to the last tick before the next month.
            var from = new DateTime(DateTime.Today.Year, month, 1);
            return GetUserInvoices(new InvoiceSearchDto { Status = Unpaid, FromDate = from, ToDate = from.AddMonths(1).AddTicks(-1) }, 0);
        }

        /// <summary>The user's newest unpaid invoice, which manual items are added to.</summary>
        public InvoiceDto GetApiInvoiceByUserId(int userId)
        {
            // The result is null when the user has no unpaid invoice.
            return GetDraftInvoices(userId).FirstOrDefault();
        }

        public InvoiceDto AddManualApiInvoice(ManualInvoiceItemDto manualInvoiceItem, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().Get(manualInvoiceItem.UserId);
                if (user == null)
                {
                    return null;
                }
                // The invoice starts with no items, and its amounts stay unset until Total runs.
                var invoice = NewInvoice(uow, user.Id, user.OwnerId, apiUserId, null);
                scope.Complete();
                return new InvoiceDto { InvoiceId = invoice.Id, UserId = user.Id, OwnerId = user.OwnerId, Status = Unpaid, Code = Ok, Success = true };
            }
        }

        /// <summary>Recomputes the totals of the user's unpaid invoices.</summary>
        public bool UpdateManualInvoice(int userId, int updatedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                foreach (var invoice in uow.Repository<Invoice>().Where(x => x.UserId == userId && x.Status == Unpaid).ToList())
                {
                    // Each unpaid invoice is re-summed from its Active items.
                    Total(uow, invoice);
                }
                scope.Complete();
                return true;
            }
        }

        public List<InvoiceDto> GetDraftInvoices(int userId)
        {
            // With apiUserId 0 there is no owner restriction. Results are newest first and not
            // paged.
            return GetUserInvoices(new InvoiceSearchDto { UserId = userId, Status = Unpaid }, 0).Invoices;
        }

        public List<InvoiceDto> GetApiInvoices(int userId)
        {
            return GetUserInvoices(new InvoiceSearchDto { UserId = userId }, 0).Invoices;
        }

        /// <summary>
        /// This is "200", the text form of HttpStatusCode.OK.
        /// </summary>
        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>
        /// The invoice is dated today. Its amounts are left for Total, and the caller's scope
        /// commits it.
        /// </summary>
        internal static Invoice NewInvoice(UnitOfWork uow, int userId, int ownerId, int createdBy, DateTime? dueDate)
        {
            return uow.Repository<Invoice>().Add(new Invoice
            {
                UserId = userId,
                OwnerId = ownerId,
                InvoiceDate = DateTime.Today,
                DueDate = dueDate ?? DateTime.Today.AddDays(DueDays),
                Status = Unpaid,
                CreatedBy = createdBy
            });
        }

        /// <summary>
        /// Amount is quantity times unit price with no rounding, for example 3 × 9.99 = 29.97.
        /// </summary>
        internal static void AddItem(UnitOfWork uow, Invoice invoice, int soldPlanId, string description, int quantity, decimal unitPrice, string state)
        {
            var item = uow.Repository<InvoiceItems>().Add(new InvoiceItems
            {
                InvoiceId = invoice.Id,
                UserId = invoice.UserId,
                OwnerId = invoice.OwnerId,
                SoldPlanId = soldPlanId,
                Description = description,
                Quantity = quantity,
                UnitPrice = unitPrice,
                Amount = quantity * unitPrice,
                Status = Active,
                ItemDate = DateTime.Today
            });
            // The item is added before it is taxed, so the tax rows can refer to its Id. Update
            // then saves the TaxAmount.
            item.TaxAmount = Tax(uow, item, state);
            uow.Repository<InvoiceItems>().Update(item);
        }

        /// <summary>Stores the taxes of the owner's rules of that state on the item; their sum.</summary>
        private static decimal Tax(UnitOfWork uow, InvoiceItems item, string state)
        {
            // A rule applies when it belongs to the item's owner, is not disabled, and has either
            // no state (null or empty) or exactly the given state.
            var rules = uow.Repository<TaxRuleEntity>().Where(x => x.OwnerId == item.OwnerId && !x.IsDisabled
                && (x.State == null || x.State == "" || x.State == state)).ToList();
            decimal total = 0;
            foreach (var rule in rules)
            {
                // Each rule is rounded to 2 places on its own before summing, using Math.Round's
                // default round-half-to-even. For example, 29.97 at 7.5% is 2.24775, which becomes
                // 2.25, while 0.125 becomes 0.12.
                var amount = Math.Round(item.Amount * rule.Rate / 100m, 2);
                uow.Repository<InvoiceTaxDetails>().Add(new InvoiceTaxDetails
                {
                    InvoiceId = item.InvoiceId,
                    InvoiceItemId = item.Id,
                    TaxRuleId = rule.Id,
                    TaxName = rule.TaxName,
                    Rate = rule.Rate,
                    Amount = amount
                });
                total += amount;
            }
            return total;
        }

        /// <summary>Sums the active items of the invoice into it.</summary>
        internal static void Total(UnitOfWork uow, Invoice invoice)
        {
            // A null invoice is skipped, since callers may pass the result of a Get that found
            // nothing.
            if (invoice == null)
            {
                return;
            }
            // Only Active items count, and PaidAmount is not touched.
            var items = uow.Repository<InvoiceItems>().Where(x => x.InvoiceId == invoice.Id && x.Status == Active).ToList();
            invoice.Amount = items.Sum(x => x.Amount);
            invoice.TaxAmount = items.Sum(x => x.TaxAmount);
            // For example, an Amount of 100 and a TaxAmount of 7.50 give a Total of 107.50.
            invoice.Total = invoice.Amount + invoice.TaxAmount;
            uow.Repository<Invoice>().Update(invoice);
        }

        private InvoiceDto SetInvoiceStatus(int invoiceId, string status)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // This runs one UPDATE statement through LinqToDB Set/Update, which returns the
                // number of rows changed. A result of 0 means no invoice has that id.
                var updated = new UnitOfWork().Repository<Invoice>().Where(x => x.Id == invoiceId).Set(x => x.Status, status).Update();
                scope.Complete();
                if (updated == 0)
                {
                    return new InvoiceDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "invoice not found" };
                }
            }
            // The invoice is read again so the caller gets its full detail, items included.
            return GetInvoiceDetailByInvoiceId(invoiceId);
        }

        private static bool SetItemStatus(int invoiceItemId, string status)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var item = uow.Repository<InvoiceItems>().Get(invoiceItemId);
                // False is returned when the item is missing or is no longer Active, so a status
                // change happens at most once.
                if (item == null || item.Status != Active)
                {
                    return false;
                }
                item.Status = status;
                uow.Repository<InvoiceItems>().Update(item);
                Total(uow, uow.Repository<Invoice>().Get(item.InvoiceId));
                scope.Complete();
                return true;
            }
        }

        private static InvoiceDto ToDto(UnitOfWork uow, Invoice invoice, bool withItems)
        {
            return new InvoiceDto
            {
                InvoiceId = invoice.Id,
                UserId = invoice.UserId,
                UserName = uow.Repository<User>().Where(u => u.Id == invoice.UserId).Select(u => u.UserName).FirstOrDefault(),
                OwnerId = invoice.OwnerId,
                InvoiceDate = invoice.InvoiceDate,
                InvoiceDueDate = invoice.DueDate,
                Amount = invoice.Amount,
                TaxAmount = invoice.TaxAmount,
                Total = invoice.Total,
                PaidAmount = invoice.PaidAmount,
                Bal = invoice.Total - invoice.PaidAmount,
                Status = invoice.Status,
                Blurb = invoice.Blurb,
                IsActive = invoice.Status == Unpaid || invoice.Status == Paid,
                Items = withItems ? uow.Repository<InvoiceItems>().Where(x => x.InvoiceId == invoice.Id).OrderBy(x => x.Id).ToList().Select(x => ToDto(uow, x)).ToList() : new List<InvoiceItemDto>(),
                Code = Ok,
                Success = true
            };
        }

        private static InvoiceItemDto ToDto(UnitOfWork uow, InvoiceItems item)
        {
            return new InvoiceItemDto
            {
                InvoiceItemId = item.Id,
                InvoiceId = item.InvoiceId,
                UserId = item.UserId,
                ApiUserId = item.OwnerId,
                SoldPlanId = item.SoldPlanId,
                Description = item.Description,
                Quantity = item.Quantity,
                UnitPrice = item.UnitPrice,
                Amount = item.Amount,
                TaxAmount = item.TaxAmount,
                InvoiceItemStatus = item.Status,
                ItemDate = item.ItemDate,
                Taxes = uow.Repository<InvoiceTaxDetails>().Where(x => x.InvoiceItemId == item.Id).ToList().Select(ToDto).ToList(),
                Code = Ok,
                Success = true
            };
        }

        private static InvoiceItemTaxDetailDto ToDto(InvoiceTaxDetails tax)
        {
            return new InvoiceItemTaxDetailDto { InvoiceItemId = tax.InvoiceItemId, TaxRuleId = tax.TaxRuleId, TaxName = tax.TaxName, Rate = tax.Rate, Amount = tax.Amount };
        }
    }
}
