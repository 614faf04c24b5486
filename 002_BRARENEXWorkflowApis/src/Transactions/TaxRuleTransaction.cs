/*
 * Stores, edits and reads per-owner tax rules and turns them into the DTOs and status results the
 * API returns. Each public method opens its own UnitOfWorkScope, works through a fresh UnitOfWork
 * repository, and calls Complete once its work is done. Copy and ToDto keep the field mapping
 * between TaxRuleDto and the TaxRule entity in one place for every method. Owner scoping comes
 * only from the ownerId arguments: update and delete touch a rule only when its OwnerId matches. A
 * rate is returned both as the raw number and as a formatted percent string.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;
using TaxRuleEntity = BRARENEX.DAL.Entities.TaxRule;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>Tax rules of owners (TaxRule table); a rule with no State applies to every state.</summary>
    public class TaxRuleTransaction : TransactionBase, ITaxRuleTransaction
    {
        public TaxRuleTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The new rule takes OwnerId from the argument and never from the DTO; Copy then fills the
        /// editable fields. ToDto is called after Add, so the returned TaxRuleId carries the Id
        /// that Add leaves on the entity.
        /// </summary>
        public TaxRuleDto AddTaxRule(TaxRuleDto taxRule, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rule = new TaxRuleEntity { OwnerId = ownerId };
                Copy(taxRule, rule);
                new UnitOfWork().Repository<TaxRuleEntity>().Add(rule);
                scope.Complete();
                return ToDto(rule);
            }
        }

        public StatusDto UpdateTaxRule(int taxRuleId, TaxRuleDto taxRule, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rules = new UnitOfWork().Repository<TaxRuleEntity>();
                var rule = rules.Get(taxRuleId);
                // A rule that exists but belongs to another owner gets the same 404 as a missing
                // id, and nothing is written.
                if (rule == null || rule.OwnerId != ownerId)
                {
                    return Status(HttpStatusCode.NotFound, "tax rule not found");
                }
                // Copy overwrites all five editable fields, so a field left null in the DTO is
                // stored as null. Callers must send the whole rule, not just the changed parts.
                Copy(taxRule, rule);
                rules.Update(rule);
                scope.Complete();
                return Status(HttpStatusCode.OK, "tax rule updated");
            }
        }

        public StatusDto DeleteTaxRule(int taxRuleId, int apiUserId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A single filtered DELETE keyed on both Id and OwnerId. A foreign or unknown id
                // deletes zero rows, and that count is what selects the 404.
                var deleted = new UnitOfWork().Repository<TaxRuleEntity>().Where(x => x.Id == taxRuleId && x.OwnerId == ownerId).Delete();
                scope.Complete();
                return deleted > 0 ? Status(HttpStatusCode.OK, "tax rule deleted") : Status(HttpStatusCode.NotFound, "tax rule not found");
            }
        }

        public TaxRuleDto GetTaxRuleDetails(int taxRuleId, int apiUserId, string currency)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rule = new UnitOfWork().Repository<TaxRuleEntity>().Get(taxRuleId);
                scope.Complete();
                // When no row has the id, the result is a TaxRuleDto with Code "404" and the
                // message, and Success is left at its default.
                return rule == null ? new TaxRuleDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "tax rule not found" } : ToDto(rule);
            }
        }

        public List<TaxRuleDto> GetTaxRuleDetails(string state, int ownerId = 0)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only enabled rules whose State equals the argument or is null or empty. Example:
                // state "TX" returns rules with State "TX", "" and null, but not "CA".
                var query = new UnitOfWork().Repository<TaxRuleEntity>().Where(x => !x.IsDisabled && (x.State == null || x.State == "" || x.State == state));
                // An ownerId of 0 or less (the default) drops the owner filter, so matching rules
                // of every owner come back.
                if (ownerId > 0)
                {
                    query = query.Where(x => x.OwnerId == ownerId);
                }
                var rules = query.OrderBy(x => x.Id).ToList();
                scope.Complete();
                return rules.Select(ToDto).ToList();
            }
        }

        public TaxRulesDto GetAllTaxRules(int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Unlike the state lookup, disabled rules are included, and no ordering is
                // applied.
                var rules = new UnitOfWork().Repository<TaxRuleEntity>().Where(x => x.OwnerId == ownerId).ToList();
                scope.Complete();
                return new TaxRulesDto { TaxRuleList = rules.Select(ToDto).ToList(), Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        public TaxAssignmentsDto GetTaxAssignmentsOperation(int[] entityIds, int entityType)
        {
            var result = new TaxAssignmentsDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            // Only app add-ons get assignments. Any other entity type returns an empty successful
            // result without opening a scope, and TaxRules keeps its default.
            if (entityType != BRARENEX.Common.Constants.EntityTypeConstants.APP_ADD_ONS)
            {
                return result;
            }
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Add-ons are loaded first, then every enabled rule of their owners in one query,
                // and the two are paired in memory. Example: add-ons 5 and 6 of owner 2 with rules
                // 10 and 11 give four assignments: (10,5), (11,5), (10,6) and (11,6). Ids that
                // match no Resource add nothing.
                var addOns = uow.Repository<Resource>().Where(x => entityIds.Contains(x.Id)).ToList();
                var ownerIds = addOns.Select(x => x.OwnerId).Distinct().ToList();
                var rules = uow.Repository<TaxRuleEntity>().Where(x => ownerIds.Contains(x.OwnerId) && !x.IsDisabled).ToList();
                scope.Complete();
                result.TaxRules = addOns.SelectMany(a => rules.Where(r => r.OwnerId == a.OwnerId)
                    .Select(r => new TaxAssignmentDto { TaxRuleId = r.Id, EntityId = a.Id, EntityType = entityType })).ToList();
                return result;
            }
        }

        public List<AssignedTaxDto> GetAllAssignedTaxesResponseByIds(List<int> taxRuleIds)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Ids that match no rule are dropped, disabled rules are included, and results
                // follow Id order whatever the input order.
                var rules = new UnitOfWork().Repository<TaxRuleEntity>().Where(x => taxRuleIds.Contains(x.Id)).OrderBy(x => x.Id).ToList();
                scope.Complete();
                // Every entry is reported as a percent rule whose Percent is the stored Rate.
                return rules.Select(r => new AssignedTaxDto
                {
                    TaxRuleId = r.Id,
                    Title = r.TaxName,
                    Description = r.TaxDescription,
                    RuleType = TaxRule.TaxRuleType.PERCENT,
                    Percent = r.Rate
                }).ToList();
            }
        }

        /// <summary>
        /// TaxRuleName maps to TaxName. Id, OwnerId and IsDisabled are never set here, so an update
        /// cannot move a rule to another owner.
        /// </summary>
        private static void Copy(TaxRuleDto dto, TaxRuleEntity rule)
        {
            rule.TaxName = dto.TaxRuleName;
            rule.TaxDescription = dto.TaxDescription;
            rule.State = dto.State;
            rule.Country = dto.Country;
            rule.Rate = dto.Rate;
        }

        /// <summary>
        /// TaxRate uses invariant culture with at most two decimals and no trailing zeros. For
        /// example, 8.25 gives "8.25%", 7.50 gives "7.5%" and 6 gives "6%".
        /// </summary>
        private static TaxRuleDto ToDto(TaxRuleEntity rule)
        {
            return new TaxRuleDto
            {
                TaxRuleId = rule.Id,
                TaxRuleName = rule.TaxName,
                TaxDescription = rule.TaxDescription,
                State = rule.State,
                Country = rule.Country,
                Rate = rule.Rate,
                TaxRate = rule.Rate.ToString("0.##", CultureInfo.InvariantCulture) + "%",
                OwnerId = rule.OwnerId,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        /// <summary>
        /// Success is true only for 200; every other code, 404 included, reports failure.
        /// </summary>
        private static StatusDto Status(HttpStatusCode code, string message)
        {
            return new StatusDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }
    }
}
