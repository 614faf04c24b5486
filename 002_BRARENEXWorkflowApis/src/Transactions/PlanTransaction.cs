/*
 * Manages hosting plans, their PlanResource rows, and their sales statistics. Each public method
 * opens its own UnitOfWorkScope and calls scope.Complete only on paths that finish normally.
 * PlanAdd and PlanUpdate write the Plan row through Copy and the resources through SaveResources.
 * Both then answer by reading back through GetPlan. CopyPlan and SaveImportPlan build on GetPlan
 * and PlanAdd. The authorization checks combine ownership (Plan.OwnerId) with purchase (SoldPlan
 * rows). ChangeUsage adjusts UsageCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Plan;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using SoldPlan = BRARENEX.DAL.Entities.SoldPlan;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Hosting plans over the Plan and PlanResource tables: a plan's resources and add-ons are its
    /// PlanResource rows. UsageCount counts the sales of a plan.
    /// </summary>
    public class PlanTransaction : TransactionBase, IPlanTransaction
    {
        public PlanTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Stores the plan and its resources; the owner is the one named by OwnerUsername.</summary>
        public PlanDto PlanAdd(PlanDto planDetails, int? copiedFromPlanId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The owner named by OwnerUsername, else OwnerId, else the host
                var users = uow.Repository<User>();
                // A non-empty OwnerUsername takes precedence even when OwnerId is set. If no user
                // has that name, FirstOrDefault yields 0, and 0 becomes the owner. The host branch
                // picks the lowest-id user with IsHost, or 0 when no host exists.
                var ownerId = !string.IsNullOrEmpty(planDetails.OwnerUsername)
                    ? users.Where(u => u.UserName == planDetails.OwnerUsername).Select(u => u.Id).FirstOrDefault()
                    : planDetails.OwnerId > 0 ? planDetails.OwnerId : users.Where(u => u.IsHost == true).OrderBy(u => u.Id).Select(u => u.Id).FirstOrDefault();
                var plan = new Plan { CreatedBy = ownerId, CreatedDate = DateTime.Now, OwnerId = ownerId };
                Copy(planDetails, plan);
                uow.Repository<Plan>().Add(plan);
                // SaveResources is given plan.Id after Add, so the new resource rows point at the
                // plan just inserted.
                SaveResources(uow, plan.Id, planDetails.Resources);
                scope.Complete();
                return GetPlan(plan.Id);
            }
        }

        /// <summary>
        /// Plan fields are overwritten from the DTO, while OwnerId and CreatedBy keep their stored
        /// values. Resources are replaced wholesale: all old rows are deleted and the given ones
        /// inserted. A null Resources list therefore leaves the plan with no resources.
        /// </summary>
        public PlanDto PlanUpdate(int planId, PlanDto planDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var plan = uow.Repository<Plan>().Get(planId);
                if (plan == null)
                {
                    return Fail(new PlanDto(), HttpStatusCode.NotFound, "plan not found");
                }
                Copy(planDetails, plan);
                uow.Repository<Plan>().Update(plan);
                uow.Repository<PlanResource>().Where(x => x.PlanId == planId).Delete();
                SaveResources(uow, planId, planDetails.Resources);
                scope.Complete();
            }
            // The re-read happens after the scope is disposed, so the answer shows the committed
            // state.
            return GetPlan(planId);
        }

        public PlanDto GetPlan(int planId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var plan = uow.Repository<Plan>().Get(planId);
                // Returns null rather than a failed DTO when the id is unknown.
                var dto = plan == null ? null : ToDto(plan, uow.Repository<PlanResource>().Where(x => x.PlanId == planId).ToList());
                scope.Complete();
                return dto;
            }
        }

        /// <summary>A plan that is sold is kept.</summary>
        public StatusDto PlanDelete(int planId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                if (uow.Repository<Plan>().Get(planId) == null)
                {
                    return Status(HttpStatusCode.NotFound, "plan not found");
                }
                // Any SoldPlan row for the plan blocks the delete with 409 Conflict, and nothing
                // is removed.
                if (uow.Repository<SoldPlan>().Any(x => x.PlanId == planId))
                {
                    return Status(HttpStatusCode.Conflict, "the plan is sold");
                }
                // Resource rows are deleted before the plan row they reference.
                uow.Repository<PlanResource>().Where(x => x.PlanId == planId).Delete();
                uow.Repository<Plan>().Where(x => x.Id == planId).Delete();
                scope.Complete();
                return Status(HttpStatusCode.OK, "plan deleted");
            }
        }

        /// <summary>The plans the user owns (the host sees every plan), by name.</summary>
        public PlanListDto GetAllPlansList(PlanSearchDto searchDetails, int apiUserId, int conditionalApiUserId)
        {
            searchDetails = searchDetails ?? new PlanSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Only conditionalApiUserId decides host status and ownership; apiUserId is not
                // read.
                var isHost = uow.Repository<User>().Any(u => u.Id == conditionalApiUserId && u.IsHost == true);
                var query = uow.Repository<Plan>().AsQueryable();
                if (!isHost)
                {
                    query = query.Where(x => x.OwnerId == conditionalApiUserId);
                }
                // This filter narrows further within the owner filter above. A non-host who asks
                // for another owner's id therefore gets an empty list.
                if (searchDetails.OwnerId > 0)
                {
                    query = query.Where(x => x.OwnerId == searchDetails.OwnerId);
                }
                if (!string.IsNullOrEmpty(searchDetails.Name))
                {
                    query = query.Where(x => x.Name.Contains(searchDetails.Name));
                }
                var total = query.Count();
                query = query.OrderBy(x => x.Name);
                if (searchDetails.PageSize > 0)
                {
                    // Pages are 1-based: Page 3 with PageSize 10 skips 20 rows and takes 10. Page
                    // 0 or 1 both start at the first row. A PageSize of 0 or less returns every
                    // match.
                    query = query.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize);
                }
                var plans = query.ToList();
                var ids = plans.Select(x => x.Id).ToList();
                // Resources for all plans on the page are loaded in one query and grouped in
                // memory per plan below.
                var resources = uow.Repository<PlanResource>().Where(x => ids.Contains(x.PlanId)).ToList();
                scope.Complete();
                return new PlanListDto
                {
                    Plans = plans.Select(x => ToDto(x, resources.Where(r => r.PlanId == x.Id).ToList())).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>
        /// Counts only for conditionalApiUserId as owner. If three sales went to users 5, 5 and 7,
        /// then SoldPlans is 3 and Customers is 2.
        /// </summary>
        public PlanStatsDto GetPlanStats(int apiUserId, int conditionalApiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var sold = uow.Repository<SoldPlan>().Where(x => x.OwnerId == conditionalApiUserId).ToList();
                var stats = new PlanStatsDto
                {
                    Plans = uow.Repository<Plan>().Count(x => x.OwnerId == conditionalApiUserId),
                    SoldPlans = sold.Count,
                    Customers = sold.Select(x => x.UserId).Distinct().Count(),
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
                scope.Complete();
                return stats;
            }
        }

        /// <summary>For each customer of the owner, the number of plans it bought.</summary>
        public StatsListDto GetPlanStatsForUserList(int ownerId, StatsUserSearchDto statsSearchDto, int apiUserId, int conditionalApiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Sales are grouped in memory, giving buyer id to number of purchases. For
                // example, two sales to user 5 give counts[5] = 2.
                var counts = uow.Repository<SoldPlan>().Where(x => x.OwnerId == ownerId).ToList()
                    .GroupBy(x => x.UserId).ToDictionary(x => x.Key, x => x.Count());
                var ids = counts.Keys.ToList();
                var users = uow.Repository<User>().Where(u => ids.Contains(u.Id)).ToList();
                scope.Complete();
                // The name filter runs after the data is loaded, and TotalRecords counts the
                // filtered list. A buyer with no User row is left out.
                var stats = users.Where(u => string.IsNullOrEmpty(statsSearchDto?.UserName) || u.UserName.Contains(statsSearchDto.UserName))
                    .Select(u => new StatsDto { RoleName = u.UserName, Count = counts[u.Id], TotalCount = counts[u.Id] }).ToList();
                return new StatsListDto { Stats = stats, TotalRecords = stats.Count, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        /// <summary>
        /// With conditionalApiUser 0 the name must be unused across all owners. With a positive id
        /// only that owner's plans are checked, so two owners may share a name.
        /// </summary>
        public StatusDto IsPlanNameAvailable(string planName, int conditionalApiUser = 0)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<Plan>().Where(x => x.Name == planName);
                if (conditionalApiUser > 0)
                {
                    query = query.Where(x => x.OwnerId == conditionalApiUser);
                }
                var taken = query.Any();
                scope.Complete();
                return taken ? Status(HttpStatusCode.Conflict, "plan name is taken") : Status(HttpStatusCode.OK, "plan name is available");
            }
        }

        /// <summary>Its owner manages a plan; null when there is no such plan.</summary>
        public bool? IsUserAuthorizedToManagePlan(int planId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var plan = new UnitOfWork().Repository<Plan>().Get(planId);
                scope.Complete();
                // Only the owner manages a plan; being the host grants nothing here.
                return plan == null ? (bool?)null : plan.OwnerId == userId;
            }
        }

        /// <summary>Its owner and the customers who bought it see a plan.</summary>
        public bool? IsUserAuthorizedToViewPlan(int planId, int userId)
        {
            // When the plan does not exist, manage is null and the result falls to the purchase
            // check. The returned value is therefore never null.
            var manage = IsUserAuthorizedToManagePlan(planId, userId);
            return manage == true || IsPlanVisibletoUser(planId, userId);
        }

        /// <summary>Copies the listed plans (ids separated by commas) of another owner to the user.</summary>
        public PlanListDto SaveImportPlan(string selectedPlans, int apiUserId, int conditionalApiUserId)
        {
            // Blank, non-numeric and non-positive entries are dropped; "3, x,7" yields 3 and 7.
            // Ids of plans that do not exist are skipped by the null filter below.
            var ids = (selectedPlans ?? "").Split(',').Select(x => int.TryParse(x.Trim(), out var id) ? id : 0).Where(x => x > 0);
            return new PlanListDto
            {
                Plans = ids.Select(id => CopyPlan(id, conditionalApiUserId)).Where(x => x != null).ToList(),
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        public PlanDto CopyPlan(int planId, int apiUserId)
        {
            var plan = GetPlan(planId);
            if (plan == null)
            {
                return null;
            }
            // "Plan A" becomes "Copy of Plan A". The name check in IsPlanNameAvailable is not
            // applied here.
            plan.Name = "Copy of " + plan.Name;
            plan.OwnerId = apiUserId;
            // OwnerUsername is cleared so that PlanAdd takes the owner from OwnerId instead of the
            // source plan's owner name.
            plan.OwnerUsername = null;
            return PlanAdd(plan, planId);
        }

        public void IncreasePlanUsage(int planId)
        {
            ChangeUsage(planId, 1);
        }

        public void DecreasePlanUsage(int planId)
        {
            ChangeUsage(planId, -1);
        }

        public bool IsPlanVisibletoUser(int planId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Visibility here comes only from a SoldPlan row linking that plan and user.
                var sold = new UnitOfWork().Repository<SoldPlan>().Any(x => x.PlanId == planId && x.UserId == userId);
                scope.Complete();
                return sold;
            }
        }

        /// <summary>The plan's price, or the price of the chosen recurring duration of it.</summary>
        public decimal GetPlanPrice(PlanDto planDto, int ItemReccDurationId = 0)
        {
            // When ItemReccDurationId is positive but matches no row, the plan's own price is
            // used.
            if (ItemReccDurationId > 0)
            {
                using (var scope = new UnitOfWorkScope())
                {
                    var duration = new UnitOfWork().Repository<ItemRecurringDurations>().Get(ItemReccDurationId);
                    scope.Complete();
                    if (duration != null)
                    {
                        return duration.Price;
                    }
                }
            }
            return planDto.Price;
        }

        private static void ChangeUsage(int planId, int by)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var plans = new UnitOfWork().Repository<Plan>();
                var plan = plans.Get(planId);
                if (plan != null)
                {
                    // The count never goes below zero: 0 decreased by 1 stays 0.
                    plan.UsageCount = Math.Max(plan.UsageCount + by, 0);
                    plans.Update(plan);
                }
                scope.Complete();
            }
        }

        private static void Copy(PlanDto dto, Plan plan)
        {
            plan.Name = dto.Name;
            // DisplayName falls back to Name when it is null.
            plan.DisplayName = dto.DisplayName ?? dto.Name;
            plan.Description = dto.Description;
            plan.Price = dto.Price;
            // A Period of 0 or less is stored as 1.
            plan.Period = dto.Period > 0 ? dto.Period : 1;
            plan.SubscriptionType = dto.SubscriptionType;
            plan.IsDisabled = dto.IsDisabled;
            // Only an explicit true is stored as true.
            plan.IsItemRecurringDuration = dto.IsItemRecurringDuration == true;
        }

        private static void SaveResources(UnitOfWork uow, int planId, IEnumerable<PlanResourceDto> resources)
        {
            // A null list adds nothing.
            foreach (var resource in resources ?? Enumerable.Empty<PlanResourceDto>())
            {
                // A resource of the addons routes gives its name, and its price when the plan sets none
                var stored = resource.ResourceId > 0 ? uow.Repository<Resource>().Get(resource.ResourceId) : null;
                uow.Repository<PlanResource>().Add(new PlanResource
                {
                    PlanId = planId,
                    ResourceId = resource.ResourceId,
                    Name = resource.Name ?? stored?.Name,
                    IsAddon = resource.IsAddon,
                    Quantity = resource.Quantity,
                    Price = resource.Price == 0 && stored != null ? stored.Price : resource.Price
                });
            }
        }

        /// <summary>
        /// ItemId and PlanId both carry the plan's id.
        /// </summary>
        private static PlanDto ToDto(Plan plan, List<PlanResource> resources)
        {
            return new PlanDto
            {
                PlanId = plan.Id,
                ItemId = plan.Id,
                Name = plan.Name,
                DisplayName = plan.DisplayName,
                Description = plan.Description,
                OwnerId = plan.OwnerId,
                Price = plan.Price,
                Period = plan.Period,
                SubscriptionType = plan.SubscriptionType,
                IsDisabled = plan.IsDisabled,
                IsItemRecurringDuration = plan.IsItemRecurringDuration,
                UsageCount = plan.UsageCount,
                Resources = resources.Select(r => new PlanResourceDto { ResourceId = r.ResourceId, Name = r.Name, IsAddon = r.IsAddon, Quantity = r.Quantity, Price = r.Price }).ToList(),
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        private static T Fail<T>(T dto, HttpStatusCode code, string message) where T : StatusDto
        {
            dto.Code = ((int)code).ToString();
            dto.Success = false;
            dto.Message = message;
            return dto;
        }

        private static StatusDto Status(HttpStatusCode code, string message)
        {
            // Success is true only for 200. For example, Conflict yields Code "409" with Success
            // false.
            return new StatusDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }
    }
}
