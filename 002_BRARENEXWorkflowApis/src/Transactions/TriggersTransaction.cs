/*
 * Manages automation triggers: their definitions, the tag names selected on each trigger, and the
 * per-entity catalogs of tags and actions a trigger can draw on. Each public method runs inside a
 * UnitOfWorkScope and completes it after its reads or writes. Copy, SaveTags, TagsOf and ToDto
 * share the mapping and tag handling across list, detail, add and update. Tags are stored by name
 * in TriggerTags, keyed by TriggerId; TagsOf loads them for a batch of triggers in one query and
 * ToDto attaches them through a lookup. Firing only reads the matching triggers and logs one entry
 * per trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Triggers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Automation triggers over the Triggers, TriggerEntities, TriggerEntityTags, TriggerActions
    /// and TriggerTags tables. A trigger's selected tags are its TriggerTags rows. Results carry
    /// the HTTP status they answer with in Code (404 for an unknown trigger or trigger entity).
    /// </summary>
    public class TriggersTransaction : TransactionBase, ITriggersTransaction
    {
        public TriggersTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public TriggersDto GetAllTriggers(TriggerSearchDto profileSearch)
        {
            profileSearch = profileSearch ?? new TriggerSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                // Triggers are loaded with their TriggerEntity so EntityName can be filled in. A
                // TriggerEntityId of 0 or less lists every trigger.
                var query = new UnitOfWork().Repository<Triggers>().GetWithInclude(x => x.TriggerEntity);
                if (profileSearch.TriggerEntityId > 0)
                {
                    query = query.Where(x => x.TriggerEntityId == profileSearch.TriggerEntityId);
                }
                // Total is counted before paging, and the page is taken in Id order.
                var total = query.Count();
                var triggers = Page(query.OrderBy(x => x.Id), profileSearch).ToList();
                // The tags for the whole page come from one query keyed by the page's trigger ids,
                // not one query per trigger.
                var tags = TagsOf(triggers.Select(x => x.Id).ToList());
                scope.Complete();
                return new TriggersDto
                {
                    Triggers = triggers.Select(x => ToDto(x, tags)).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public TriggerDto AddTrigger(TriggerDto inputDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The entity is checked first, so an unknown TriggerEntityId answers 404 and
                // nothing is inserted.
                var entity = uow.Repository<TriggerEntities>().Get(inputDto.TriggerEntityId);
                if (entity == null)
                {
                    return Fail(inputDto, HttpStatusCode.NotFound, "trigger entity not found");
                }
                var trigger = new Triggers { CreatedBy = inputDto.ApiUserId };
                Copy(inputDto, trigger);
                uow.Repository<Triggers>().Add(trigger);
                // Tags are saved after Add because the tag rows need the new trigger's Id.
                SaveTags(uow, trigger.Id, inputDto.SelectedTags);
                scope.Complete();
                // The answer is the caller's DTO stamped with the new id and entity name, not a
                // re-read row. SelectedTags stays as sent, duplicates included, even though only
                // distinct names were stored.
                return Done(inputDto, trigger.Id, entity.EntityName);
            }
        }

        public TriggerDto UpdateTrigger(TriggerDto inputDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var trigger = uow.Repository<Triggers>().Get(inputDto.TriggerId);
                if (trigger == null)
                {
                    return Fail(inputDto, HttpStatusCode.NotFound, "trigger not found");
                }
                // The entity is checked after the trigger, so both 404 cases return before
                // anything is written.
                var entity = uow.Repository<TriggerEntities>().Get(inputDto.TriggerEntityId);
                if (entity == null)
                {
                    return Fail(inputDto, HttpStatusCode.NotFound, "trigger entity not found");
                }
                // Copy overwrites every field with the input's values, nulls included, among them
                // IsDisabled, Administrator and Password.
                Copy(inputDto, trigger);
                uow.Repository<Triggers>().Update(trigger);
                // SelectedTags is null unless the caller sends tags: then the trigger keeps its own.
                if (inputDto.SelectedTags != null)
                {
                    // An empty list, as opposed to null, clears every tag: the old rows are
                    // deleted and SaveTags adds none.
                    uow.Repository<TriggerTags>().Where(x => x.TriggerId == trigger.Id).Delete();
                    SaveTags(uow, trigger.Id, inputDto.SelectedTags);
                }
                scope.Complete();
                return Done(inputDto, trigger.Id, entity.EntityName);
            }
        }

        /// <summary>Sets the trigger's IsDisabled to the input's; nothing else changes.</summary>
        public StatusDto EnableDisableTrigger(TriggerDto inputDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var triggers = new UnitOfWork().Repository<Triggers>();
                var trigger = triggers.Get(inputDto.TriggerId);
                if (trigger == null)
                {
                    return Status(HttpStatusCode.NotFound, "trigger not found");
                }
                // FireTigger only considers triggers whose IsDisabled is false.
                trigger.IsDisabled = inputDto.IsDisabled;
                triggers.Update(trigger);
                scope.Complete();
                return Status(HttpStatusCode.OK, inputDto.IsDisabled ? "trigger disabled" : "trigger enabled");
            }
        }

        public TriggerEntitiesDto GetAllTriggerEntities()
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Sorted by EntityName and never paged, so TotalRecords is just the list length.
                var entities = new UnitOfWork().Repository<TriggerEntities>().OrderBy(x => x.EntityName).ToList();
                scope.Complete();
                return new TriggerEntitiesDto
                {
                    TriggerEntities = entities.Select(x => new TriggerEntityDto { TriggerEntityId = x.Id, RoleId = x.RoleId, EntityName = x.EntityName }).ToList(),
                    TotalRecords = entities.Count,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>Null when there is no trigger with that id.</summary>
        public TriggerDto GetTriggerDetails(int triggerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The Include is applied before the id filter, so the entity name arrives with the
                // trigger in one query.
                var trigger = new UnitOfWork().Repository<Triggers>().GetWithInclude(x => x.TriggerEntity).FirstOrDefault(x => x.Id == triggerId);
                // Tags are looked up only when the trigger exists.
                var tags = trigger == null ? null : TagsOf(new List<int> { trigger.Id });
                scope.Complete();
                return trigger == null ? null : ToDto(trigger, tags);
            }
        }

        /// <summary>
        /// The tags of a trigger entity; a tag that the trigger searchDto.TriggerId carries has
        /// that TriggerId, the others 0 (so a TriggerId of 0 lists the entity's tags alone).
        /// </summary>
        public TriggerEntityTagsDto GetAllTriggerTags(TriggerEntityTagsSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // searchDto is dereferenced directly here, so it must not be null.
                var query = uow.Repository<TriggerEntityTags>().Where(x => x.TriggerEntityId == searchDto.TriggerEntityId);
                var total = query.Count();
                var tags = Page(query.OrderBy(x => x.Id), searchDto).ToList();
                // A tag is selected when its name matches: TriggerTags stores names, and an entity
                // tag is selected when its TriggerTag text equals a stored name. Example: trigger
                // 7 with stored names {"A"} and entity tags A and B gives TriggerId 7 for A and 0
                // for B.
                var selected = searchDto.TriggerId > 0
                    ? new HashSet<string>(uow.Repository<TriggerTags>().Where(x => x.TriggerId == searchDto.TriggerId).Select(x => x.TriggerTagName).ToList())
                    : new HashSet<string>();
                scope.Complete();
                return new TriggerEntityTagsDto
                {
                    TriggersTags = tags.Select(x => new TriggerEntityTagDto
                    {
                        TriggerEntityId = x.TriggerEntityId,
                        TriggerTagId = x.Id,
                        TriggerId = selected.Contains(x.TriggerTag) ? searchDto.TriggerId : 0,
                        TriggerTag = x.TriggerTag,
                        SystemName = x.SystemName,
                        TriggerTagSource = x.TriggerTagSource
                    }).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        public TriggerActionsDto GetAllTriggerActions(TriggerSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Actions are listed per trigger entity. An entity with no actions gives an empty
                // page with total 0, and searchDto must not be null.
                var query = new UnitOfWork().Repository<TriggerActions>().Where(x => x.TriggerEntityId == searchDto.TriggerEntityId);
                var total = query.Count();
                var actions = Page(query.OrderBy(x => x.Id), searchDto).ToList();
                scope.Complete();
                return new TriggerActionsDto
                {
                    TriggerActions = actions.Select(x => new TriggerActionDto
                    {
                        TriggerEntityId = x.TriggerEntityId,
                        ActionId = x.Id,
                        ActionMethod = x.ActionMethod,
                        ActionName = x.ActionName,
                        DisplayName = x.DisplayName
                    }).ToList(),
                    TotalRecords = total,
                    Code = ((int)HttpStatusCode.OK).ToString(),
                    Success = true
                };
            }
        }

        /// <summary>
        /// Firing runs the commands of the enabled triggers of the server role that watch the
        /// caller's method (TriggerAt) on the managed server with the trigger's administrator.
        /// No code here runs a command on a managed server, so a matching trigger is logged as
        /// not run and the answer is false; false too when no trigger matches.
        /// </summary>
        public bool FireTigger(int serverRoleId, object sourceDto, string callerMethod = null, string callerClass = null)
        {
            List<Triggers> triggers;
            using (var scope = new UnitOfWorkScope())
            {
                // Only enabled triggers of the given server role match. With no callerMethod,
                // every enabled trigger of the role matches, whatever its TriggerAt.
                var query = new UnitOfWork().Repository<Triggers>().Where(x => x.ServerRoleId == serverRoleId && !x.IsDisabled);
                if (!string.IsNullOrEmpty(callerMethod))
                {
                    query = query.Where(x => x.TriggerAt == callerMethod);
                }
                // The list is materialised and the scope completed before the logging loop, so the
                // log writes happen outside the scope.
                triggers = query.ToList();
                scope.Complete();
            }
            foreach (var trigger in triggers)
            {
                // One entry is logged per matching trigger, and nothing is logged when _logger is
                // null. Details has the form "Class.Method (TypeName)", and a missing name leaves
                // an empty segment, e.g. ".Add (DomainDto)".
                _logger?.LogException(new ErrorLogDto
                {
                    Source = _transectionName,
                    Message = "Trigger '" + trigger.TriggerName + "' was not run: no command runner for server role " + serverRoleId + " is available",
                    Details = (callerClass ?? "") + "." + (callerMethod ?? "") + " (" + (sourceDto == null ? "no source" : sourceDto.GetType().Name) + ")"
                });
            }
            return false;
        }

        public StatusDto DeleteTrigger(int triggerId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                if (uow.Repository<Triggers>().Get(triggerId) == null)
                {
                    return Status(HttpStatusCode.NotFound, "trigger not found");
                }
                // Tag rows are deleted before the trigger row. The existence check above means an
                // unknown id deletes nothing and answers 404.
                uow.Repository<TriggerTags>().Where(x => x.TriggerId == triggerId).Delete();
                uow.Repository<Triggers>().Delete(triggerId, apiUserId);
                scope.Complete();
                return Status(HttpStatusCode.OK, "trigger deleted");
            }
        }

        #region Helpers

        private static void Copy(TriggerDto dto, Triggers trigger)
        {
            trigger.TriggerName = dto.TriggerName;
            trigger.TriggerAt = dto.TriggerAt;
            trigger.Command = dto.Command;
            trigger.TriggerEntityId = dto.TriggerEntityId;
            trigger.OrganizationId = dto.OrganizationId;
            trigger.IsForAllOrganization = dto.IsForAllOrganization;
            trigger.ServerRoleId = dto.ServerRoleId;
            trigger.Administrator = dto.Administrator;
            trigger.Password = dto.Password;
            trigger.IsDisabled = dto.IsDisabled;
        }

        private static void SaveTags(UnitOfWork uow, int triggerId, List<string> tags)
        {
            // A null list stores nothing, and repeated names are stored once. Distinct compares
            // case-sensitively, so "Tag" and "tag" become two rows.
            foreach (var tag in (tags ?? new List<string>()).Distinct())
            {
                uow.Repository<TriggerTags>().Add(new TriggerTags { TriggerId = triggerId, TriggerTagName = tag });
            }
        }

        private static ILookup<int, string> TagsOf(List<int> triggerIds)
        {
            // Uses a UnitOfWork of its own and groups the rows in memory by TriggerId.
            return new UnitOfWork().Repository<TriggerTags>().Where(x => triggerIds.Contains(x.TriggerId)).ToList()
                .ToLookup(x => x.TriggerId, x => x.TriggerTagName);
        }

        /// <summary>
        /// A trigger id with no entry in the lookup yields an empty sequence, so SelectedTags is an
        /// empty list, never null. EntityName is null when TriggerEntity was not loaded, as after
        /// Get.
        /// </summary>
        private static TriggerDto ToDto(Triggers trigger, ILookup<int, string> tags)
        {
            return new TriggerDto
            {
                TriggerId = trigger.Id,
                TriggerName = trigger.TriggerName,
                TriggerAt = trigger.TriggerAt,
                Command = trigger.Command,
                TriggerEntityId = trigger.TriggerEntityId,
                EntityName = trigger.TriggerEntity?.EntityName,
                OrganizationId = trigger.OrganizationId,
                IsForAllOrganization = trigger.IsForAllOrganization,
                ServerRoleId = trigger.ServerRoleId,
                Administrator = trigger.Administrator,
                Password = trigger.Password,
                IsDisabled = trigger.IsDisabled,
                SelectedTags = tags[trigger.Id].ToList(),
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }

        /// <summary>
        /// Done and Fail change and return the caller's DTO. Fail leaves TriggerId as the caller
        /// sent it.
        /// </summary>
        private static TriggerDto Done(TriggerDto dto, int triggerId, string entityName)
        {
            dto.TriggerId = triggerId;
            dto.EntityName = entityName;
            dto.Code = ((int)HttpStatusCode.OK).ToString();
            dto.Success = true;
            return dto;
        }

        private static TriggerDto Fail(TriggerDto dto, HttpStatusCode code, string message)
        {
            dto.Code = ((int)code).ToString();
            dto.Success = false;
            dto.Message = message;
            return dto;
        }

        #endregion
    }
}
