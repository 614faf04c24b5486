/*
 * Declares trigger management: triggers are listed, added, updated, enabled or disabled and
 * deleted, and their entities, tags and actions are listed for building them.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Triggers;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITriggersTransaction
    {
        TriggersDto GetAllTriggers(TriggerSearchDto profileSearch);
        TriggerDto AddTrigger(TriggerDto inputDto);
        TriggerDto UpdateTrigger(TriggerDto inputDto);
        StatusDto EnableDisableTrigger(TriggerDto inputDto);
        TriggerEntitiesDto GetAllTriggerEntities();
        TriggerDto GetTriggerDetails(int triggerId);
        TriggerEntityTagsDto GetAllTriggerTags(TriggerEntityTagsSearchDto searchDto);
        TriggerActionsDto GetAllTriggerActions(TriggerSearchDto searchDto);
        /// <summary>
        /// sourceDto is typed object, so any DTO can be passed. callerMethod and callerClass are
        /// null unless the caller supplies them.
        /// </summary>
        bool FireTigger(int serverRoleId, object sourceDto, string callerMethod = null, string callerClass = null);
        StatusDto DeleteTrigger(int triggerId, int apiUserId);
    }
}
