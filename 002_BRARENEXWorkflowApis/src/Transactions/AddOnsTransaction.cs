/*
 * Sells add-ons to the customer of a sold plan and manages the sold rows afterwards. A sale opens
 * a new invoice for the sold plan's customer and owner through InvoiceTransaction, adds one item,
 * totals it, then writes the Addon row that points back to that invoice, all inside one
 * UnitOfWorkScope. Listing, details, update and delete work on Addon rows directly. The forms that
 * take a user first run CanUpdateSoldAddon, which lets through the owner, the creator or a host.
 * The string-based forms further down convert their inputs and call the typed methods.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.Common.WebApi.Models;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.AddOns;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Add-ons (resources, addons/{id}) sold to the customer of a sold plan (Addon table). A sale
    /// is billed at once on a new invoice of the sold plan's customer and owner, taxed as its
    /// invoices are. The host and the seller of a sold add-on manage it.
    /// </summary>
    public class AddOnsTransaction : TransactionBase, IAddOnsTransaction
    {
        public AddOnsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public AddOnSellDetails SellAddOn(int addOnId, int conditionalApiUserId, int quantity, int? soldPlanId, int? siteId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // A missing resource or sold plan throws before any invoice is created, so a
                // rejected sale writes nothing.
                var resource = uow.Repository<Resource>().Get(addOnId) ?? throw new ApiException("add-on not found", true);
                // A null soldPlanId takes the same path as an unknown id and throws "sold plan not
                // found".
                var sold = (soldPlanId.HasValue ? uow.Repository<SoldPlan>().Get(soldPlanId.Value) : null) ?? throw new ApiException("sold plan not found", true);
                // The plan is only used for PlanName in the answer and may be null there.
                var plan = uow.Repository<Plan>().Get(sold.PlanId);
                // A zero or negative quantity is sold as 1, e.g. 0 or -2 both become 1. The
                // clamped value is used for the invoice item, the row and the answer alike.
                quantity = quantity > 0 ? quantity : 1;
                // The invoice must exist and be totalled before the Addon row is added, because
                // the row stores invoice.Id and the answer reports invoice.Total after the item is
                // in.
                var invoice = InvoiceTransaction.NewInvoice(uow, sold.UserId, sold.OwnerId, conditionalApiUserId, null);
                InvoiceTransaction.AddItem(uow, invoice, sold.Id, "Add-on " + resource.Name, quantity, resource.Price, sold.State);
                InvoiceTransaction.Total(uow, invoice);
                // Title falls back to the resource Name when DisplayName is null. Price is copied
                // from the resource, so later price changes on the resource do not reach this row.
                var addOn = uow.Repository<Addon>().Add(new Addon
                {
                    ResourceId = resource.Id,
                    SoldPlanId = sold.Id,
                    UserId = sold.UserId,
                    OwnerId = sold.OwnerId,
                    Quantity = quantity,
                    Title = resource.DisplayName ?? resource.Name,
                    Description = resource.Description,
                    Price = resource.Price,
                    SiteId = siteId,
                    InvoiceId = invoice.Id,
                    CreatedBy = conditionalApiUserId,
                    CreatedDate = DateTime.Now
                });
                // Complete is only reached when every step above succeeded, so an exception leaves
                // the scope without it.
                scope.Complete();
                return new AddOnSellDetails
                {
                    SoldAddOnId = addOn.Id,
                    AddOnId = resource.Id,
                    AddOnName = resource.Name,
                    SoldPlanId = sold.Id,
                    PlanName = plan?.Name,
                    CustomerUserId = sold.UserId,
                    Quantity = quantity,
                    Price = resource.Price,
                    InvoiceId = invoice.Id,
                    InvoiceTotal = invoice.Total,
                    SiteId = siteId
                };
            }
        }

        /// <summary>
        /// Filters, counts and pages sold add-ons. A null search object is treated as an empty one,
        /// which returns every row.
        /// </summary>
        public SellAddonsDto GetAllSoldAddOns(SellAddonSearchDto searchDto)
        {
            searchDto = searchDto ?? new SellAddonSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<Addon>().AsQueryable();
                // Zero or negative ids in the search mean "no filter" for that field.
                if (searchDto.SoldPlanId > 0)
                    query = query.Where(x => x.SoldPlanId == searchDto.SoldPlanId);
                if (searchDto.Adv_CustomerzApiUserId > 0)
                    query = query.Where(x => x.UserId == searchDto.Adv_CustomerzApiUserId);
                var user = searchDto.Adv_ConditionalCustomerzApiUserId;
                // A non-host caller sees only rows where they are the customer, the owner or the
                // creator; a host or a zero user id sees all rows.
                if (user > 0 && !IsHost(uow, user))
                    query = query.Where(x => x.UserId == user || x.OwnerId == user || x.CreatedBy == user);
                // The count is taken before paging, so TotalRecords is the number of matches, not
                // the page size.
                var total = query.Count();
                // Ordering by Id keeps pages stable between calls.
                query = query.OrderBy(x => x.Id);
                // Pages are 1-based; a Page of 0 or less is read as 1. For example, Page 3 with
                // PageSize 20 skips 40 rows and takes 20. A PageSize of 0 or less returns all
                // matches.
                if (searchDto.PageSize > 0)
                    query = query.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize);
                var rows = query.ToList();
                // ToDto runs one resource-name query per row, after the page has been loaded.
                var result = new SellAddonsDto { SoldAddOns = rows.Select(x => ToDto(uow, x)).ToList(), TotalRecords = total, Code = Ok, Success = true };
                scope.Complete();
                return result;
            }
        }

        /// <summary>
        /// Returns null when no row has that id.
        /// </summary>
        public SoldAddOnDto GetSoldAddOnDetails(int soldAddOnId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<Addon>().Get(soldAddOnId);
                var dto = row == null ? null : ToDto(uow, row);
                scope.Complete();
                return dto;
            }
        }

        /// <summary>
        /// Missing rows give false. The customer of the add-on is not in this rule, unlike the
        /// listing filter, so only the owner, the creator or a host can change or delete it.
        /// </summary>
        public bool CanUpdateSoldAddon(int soldAddOnId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<Addon>().Get(soldAddOnId);
                var can = row != null && (row.OwnerId == apiUserId || row.CreatedBy == apiUserId || IsHost(uow, apiUserId));
                scope.Complete();
                return can;
            }
        }

        /// <summary>
        /// Deleting uses exactly the update rule.
        /// </summary>
        public bool CanDeleteSoldAddon(int soldAddOnId, int apiUserId) => CanUpdateSoldAddon(soldAddOnId, apiUserId);

        /// <summary>
        /// Title and Description keep their old values when null is sent. Every other field is
        /// overwritten with whatever the request holds, including defaults. An unknown id changes
        /// nothing and still completes.
        /// </summary>
        public void UpdateSoldAddOn(UpdateSoldAddOnRequestDto soldAddOn)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var addOns = new UnitOfWork().Repository<Addon>();
                var row = addOns.Get(soldAddOn.SoldAddOnId);
                if (row != null)
                {
                    row.Title = soldAddOn.Title ?? row.Title;
                    row.Description = soldAddOn.Description ?? row.Description;
                    row.Price = soldAddOn.Price;
                    row.IsPriceRequired = soldAddOn.IsPriceRequired;
                    row.NumberOfTickets = soldAddOn.NumberOfTickets;
                    row.CustomSku = soldAddOn.CustomSku;
                    row.SiteId = soldAddOn.SiteId;
                    addOns.Update(row);
                }
                scope.Complete();
            }
        }

        public void DeleteSoldAddon(int soldAddOnId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A set-based delete by id through LinqToDB. No row is read first, so an unknown
                // id is simply a no-op.
                new UnitOfWork().Repository<Addon>().Where(x => x.Id == soldAddOnId).Delete();
                scope.Complete();
            }
        }

        // The first commit's forms, on the ones above
        public SellAddonDto SellAddon(SellAddonDto addOn)
        {
            // The string ids and quantity are converted with the decode extensions and passed to
            // SellAddOn. Its exceptions are not caught here, and only the new SoldAddOnId is
            // copied back onto the request object.
            addOn.SoldAddOnId = SellAddOn(addOn.AddOnId.DecodeToInt(), addOn.ConditionalApiUserId, addOn.Qty.DecodeToInt(), addOn.SoldPlanId.DecodeToNullableInt(), addOn.SiteId).SoldAddOnId;
            addOn.Code = Ok;
            addOn.Success = true;
            return addOn;
        }

        public SellAddonsDto GetAllAddons(SellAddonSearchDto addOns) => GetAllSoldAddOns(addOns);

        public SoldAddonStatusDto DeleteAddon(int addonId, int apiUserId)
        {
            // A failed check, which also covers an unknown id, returns the Forbidden code with a
            // message instead of deleting.
            if (!CanDeleteSoldAddon(addonId, apiUserId))
                return new SoldAddonStatusDto { SoldAddOnId = addonId, Code = ((int)HttpStatusCode.Forbidden).ToString(), Message = "sold add-on not found" };
            DeleteSoldAddon(addonId);
            return new SoldAddonStatusDto { SoldAddOnId = addonId, Code = Ok, Success = true };
        }

        public SellAddonDto GetAddonDetails(int soldAddOnId)
        {
            // The user id 0 is passed through, and the typed numbers are turned back into strings
            // for the older DTO.
            var details = GetSoldAddOnDetails(soldAddOnId, 0);
            return details == null ? null : new SellAddonDto
            {
                SoldAddOnId = details.SoldAddOnId,
                AddOnId = details.AddOnId.ToString(),
                Qty = details.Quantity.ToString(),
                SoldPlanId = details.SoldPlanId.ToString(),
                SiteId = details.SiteId,
                Code = Ok,
                Success = true
            };
        }

        public SoldAddOnDto GetSoldAddonDetails(int soldAddOnId) => GetSoldAddOnDetails(soldAddOnId, 0);

        public StatusDto UpdateSoldAddOn(AddUpdateSoldAddOnDto soldplanaddon)
        {
            // A null or undecodable price becomes 0. The answer is always OK, even when no row has
            // that id.
            UpdateSoldAddOn(new UpdateSoldAddOnRequestDto
            {
                SoldAddOnId = soldplanaddon.SoldAddOnId,
                Title = soldplanaddon.Title,
                Description = soldplanaddon.Description,
                Price = soldplanaddon.Price.DecodeToNullableDecimal() ?? 0,
                IsPriceRequired = soldplanaddon.IsPriceRequired,
                NumberOfTickets = soldplanaddon.NumberOfTickets.DecodeToInt(),
                CustomSku = soldplanaddon.CustomSku,
                SiteId = soldplanaddon.SiteId
            });
            return new StatusDto { Code = Ok, Success = true };
        }

        public SoldAddonStatusDto UpdateAddonQuantity(int addonId, int quantity, int apiUserId)
        {
            // The same owner, creator or host rule as deletion guards the change.
            if (!CanUpdateSoldAddon(addonId, apiUserId))
                return new SoldAddonStatusDto { SoldAddOnId = addonId, Code = ((int)HttpStatusCode.Forbidden).ToString(), Message = "sold add-on not found" };
            using (var scope = new UnitOfWorkScope())
            {
                // Only Quantity is written, as given, without the at-least-one rule SellAddOn
                // applies. The invoice made at sale time is left as it was.
                new UnitOfWork().Repository<Addon>().Where(x => x.Id == addonId).Set(x => x.Quantity, quantity).Update();
                scope.Complete();
            }
            return new SoldAddonStatusDto { SoldAddOnId = addonId, Code = Ok, Success = true };
        }

        /// <summary>
        /// The HTTP 200 code as a string, "200", used for every success answer.
        /// </summary>
        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        /// <summary>
        /// True only when a user row with that id has IsHost set to true.
        /// </summary>
        private static bool IsHost(UnitOfWork uow, int userId) => uow.Repository<User>().Any(u => u.Id == userId && u.IsHost == true);

        private static SoldAddOnDto ToDto(UnitOfWork uow, Addon row)
        {
            return new SoldAddOnDto
            {
                SoldAddOnId = row.Id,
                AddOnId = row.ResourceId,
                AddOnName = uow.Repository<Resource>().Where(r => r.Id == row.ResourceId).Select(r => r.Name).FirstOrDefault(),
                SoldPlanId = row.SoldPlanId,
                CustomerUserId = row.UserId,
                OwnerId = row.OwnerId,
                Quantity = row.Quantity,
                Title = row.Title,
                Description = row.Description,
                Price = row.Price,
                IsPriceRequired = row.IsPriceRequired,
                NumberOfTickets = row.NumberOfTickets,
                CustomSku = row.CustomSku,
                SiteId = row.SiteId,
                InvoiceId = row.InvoiceId,
                CreatedDate = row.CreatedDate,
                Code = Ok,
                Success = true
            };
        }
    }
}
