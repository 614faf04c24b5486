/*
 * Records plan sales and reads them back, each method working inside its own UnitOfWorkScope with
 * a fresh UnitOfWork. A sale takes its owner from the plan and raises the plan's usage count in
 * the same scope. It is then read back through GetSellPlanDto, whose ToDto joins the sale to its
 * plan's name, price and period. Status, plan and delete changes are set-based statements filtered
 * by id, so an unknown id changes nothing. Result DTOs carry the HTTP status code as text in Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using Plan = BRARENEX.DAL.Entities.Plan;
using SoldPlanEntity = BRARENEX.DAL.Entities.SoldPlan;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Plans sold to customers (SoldPlan table). A sale is billed from its day on: its first
    /// period is due at once (NextInvoiceDate), and each invoice moves that date on by the plan's
    /// period.
    /// </summary>
    public class SoldPlanTransaction : TransactionBase, ISoldPlanTransaction
    {
        public SoldPlanTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The plan's owner sells it; the plan's usage count grows by one.</summary>
        public SellPlanDto AddSoldPlan(SellPlanDto soldPlanDetails)
        {
            // The sale insert and the usage count update share this one scope.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var plan = uow.Repository<Plan>().Get(soldPlanDetails.PlanId);
                if (plan == null)
                {
                    // Code holds "404" as text, and the request DTO itself comes back with no sale
                    // made.
                    soldPlanDetails.Code = ((int)HttpStatusCode.NotFound).ToString();
                    soldPlanDetails.Message = "plan not found";
                    return soldPlanDetails;
                }
                // A quantity of 0 or less is stored as 1, so -2 becomes 1. CreatedBy falls back to
                // the plan's owner when ApiUserId is null.
                var sold = new SoldPlanEntity
                {
                    PlanId = plan.Id,
                    UserId = soldPlanDetails.UserId,
                    OwnerId = plan.OwnerId,
                    Quantity = soldPlanDetails.Quantity > 0 ? soldPlanDetails.Quantity : 1,
                    State = soldPlanDetails.State,
                    CreatedDate = DateTime.Now,
                    NextInvoiceDate = DateTime.Today,
                    CreatedBy = soldPlanDetails.ApiUserId ?? plan.OwnerId
                };
                uow.Repository<SoldPlanEntity>().Add(sold);
                // The count read with the plan goes up by one, and the whole plan row is written
                // back.
                plan.UsageCount++;
                uow.Repository<Plan>().Update(plan);
                scope.Complete();
                // The reply reads the sale again by sold.Id, so it carries the plan's name, price
                // and period and Code "200".
                return GetSellPlanDto(sold.Id);
            }
        }

        public SellPlanDto GetSellPlanDto(int soldPlanId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var sold = uow.Repository<SoldPlanEntity>().Get(soldPlanId);
                // A sale whose plan is gone still gives a DTO, with a null name and zero price and
                // period; an unknown sale gives null.
                var dto = sold == null ? null : ToDto(sold, uow.Repository<Plan>().Get(sold.PlanId));
                scope.Complete();
                return dto;
            }
        }

        public SoldPlan GetSoldPlan(int soldPlanId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var sold = new UnitOfWork().Repository<SoldPlanEntity>().Get(soldPlanId);
                scope.Complete();
                // Only the ids and IsDisabled are copied; an unknown id gives null.
                return sold == null ? null : new SoldPlan { SoldPlanId = sold.Id, PlanId = sold.PlanId, UserId = sold.UserId, OwnerId = sold.OwnerId, IsDisabled = sold.IsDisabled };
            }
        }

        public SoldPlan GetAgainstSoldPlanId(int? soldPlanId)
        {
            // Never null: a null id or an unknown id gives an empty SoldPlan.
            return (soldPlanId.HasValue ? GetSoldPlan(soldPlanId.Value) : null) ?? new SoldPlan();
        }

        public List<int> GetSoldPlanIds(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var ids = new UnitOfWork().Repository<SoldPlanEntity>().Where(x => x.UserId == userId).Select(x => x.Id).ToList();
                scope.Complete();
                return ids;
            }
        }

        public void DeleteSoldPlan(int soldPlanId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A set-based delete by id; an unknown id deletes nothing.
                new UnitOfWork().Repository<SoldPlanEntity>().Where(x => x.Id == soldPlanId).Delete();
                scope.Complete();
            }
        }

        /// <summary>The sales listed in SoldPlanIds when it is given, else all (of one plan when PlanId is set).</summary>
        public SoldPlansDto GetAllSoldPlans(SoldPlanSearchDto searchDetails)
        {
            // A null search lists every sale.
            searchDetails = searchDetails ?? new SoldPlanSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<SoldPlanEntity>().AsQueryable();
                // The SoldPlanIds filter is applied only when UserId is positive; a positive
                // PlanId then narrows the result further.
                if (searchDetails.UserId > 0)
                {
                    var ids = searchDetails.SoldPlanIds;
                    query = query.Where(x => ids.Contains(x.Id));
                }
                if (searchDetails.PlanId > 0)
                {
                    query = query.Where(x => x.PlanId == searchDetails.PlanId);
                }
                // TotalRecords counts the filtered sales before paging.
                var total = query.Count();
                query = query.OrderBy(x => x.Id);
                if (searchDetails.PageSize > 0)
                {
                    // Pages are one-based, and a page below 1 reads as the first: page 3 with
                    // PageSize 20 skips 40. A PageSize of 0 or less returns every match.
                    query = query.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize);
                }
                var sold = query.ToList();
                var planIds = sold.Select(x => x.PlanId).Distinct().ToList();
                // The page's plans are fetched in one query and matched in memory. A sale whose
                // plan is gone gets null name and zero price and period from ToDto.
                var plans = uow.Repository<Plan>().Where(x => planIds.Contains(x.Id)).ToList();
                scope.Complete();
                return new SoldPlansDto
                {
                    Data = sold.Select(x => ToDto(x, plans.FirstOrDefault(p => p.Id == x.PlanId))).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public void UpDateSoldPlanStatus(int soldPlanId, bool isDisabled)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only IsDisabled changes, in a single UPDATE filtered by id.
                new UnitOfWork().Repository<SoldPlanEntity>().Where(x => x.Id == soldPlanId).Set(x => x.IsDisabled, isDisabled).Update();
                scope.Complete();
            }
        }

        public void UpDateSoldPlan(SoldPlan soldPlan)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only PlanId and IsDisabled are written; the user, owner, quantity and billing
                // fields stay as they are.
                new UnitOfWork().Repository<SoldPlanEntity>().Where(x => x.Id == soldPlan.SoldPlanId)
                    .Set(x => x.PlanId, soldPlan.PlanId).Set(x => x.IsDisabled, soldPlan.IsDisabled).Update();
                scope.Complete();
            }
        }

        public void UpdateSoldPlanBillingDetails(int soldPlanId, SoldPlanBillingDetailDto soldPlanBillingDetailDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var sold = new UnitOfWork().Repository<SoldPlanEntity>();
                var item = sold.Get(soldPlanId);
                // An unknown id changes nothing and throws nothing.
                if (item != null)
                {
                    // A default NextInvoiceDate leaves the stored date alone. Any other value is
                    // stored with its time of day dropped.
                    if (soldPlanBillingDetailDto.NextInvoiceDate != default(DateTime))
                    {
                        item.NextInvoiceDate = soldPlanBillingDetailDto.NextInvoiceDate.Date;
                    }
                    // A null State keeps the stored one.
                    item.State = soldPlanBillingDetailDto.State ?? item.State;
                    sold.Update(item);
                }
                scope.Complete();
            }
        }

        public bool IsPlanSoldtoUser(int planId, int userId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // True only for a sale that matches plan, user and owner together.
                var sold = new UnitOfWork().Repository<SoldPlanEntity>().Any(x => x.PlanId == planId && x.UserId == userId && x.OwnerId == ownerId);
                scope.Complete();
                return sold;
            }
        }

        /// <summary>
        /// plan may be null, giving a null name and zero price and period. Code "200" and Success
        /// are always set here.
        /// </summary>
        private static SellPlanDto ToDto(SoldPlanEntity sold, Plan plan)
        {
            return new SellPlanDto
            {
                SoldPlanId = sold.Id,
                PlanId = sold.PlanId,
                PlanName = plan?.Name,
                UserId = sold.UserId,
                OwnerId = sold.OwnerId,
                Quantity = sold.Quantity,
                State = sold.State,
                Price = plan?.Price ?? 0,
                Period = plan?.Period ?? 0,
                IsDisabled = sold.IsDisabled,
                CreatedDate = sold.CreatedDate,
                NextInvoiceDate = sold.NextInvoiceDate,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
    }
}
