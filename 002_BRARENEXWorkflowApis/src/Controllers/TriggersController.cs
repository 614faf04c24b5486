/*
 * Manages exchange triggers: listing, adding, updating, enabling or disabling, reading and
 * deleting them, plus lookups of trigger entities and their tags and actions. Each action
 * delegates to the triggers transaction and returns through CreateResponseMessage, except the
 * detail read, which turns a null result into a not-found reply. Writes take the caller's id from
 * the base controller's ApiUserId. Routes carrying an id copy it onto the DTO before the call, so
 * the URL value overrides any id in the body or query.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Triggers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("exchange/triggers")]
    [ValidateRights]
    public class TriggersController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ITriggersTransaction _triggersTransaction;

        public TriggersController(ITriggersTransaction triggersTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _triggersTransaction = triggersTransaction;
            _userPermTransaction = userPermTransaction;
        }


        
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllTriggers([FromUri]TriggerSearchDto searchDto)
        {
            
            return CreateResponseMessage(_triggersTransaction.GetAllTriggers(searchDto));
        }


        
        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("Triggers", "AddTrigger", "", "input.TriggerName")]
        public HttpResponseMessage AddTrigger(TriggerDto input)
        {
            
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_triggersTransaction.AddTrigger(input));
        }
        
        [HttpPut]
        [Route("{triggerId:int:min(1)}")]
        [ValidateModel]
        [Audit("Triggers", "UpdateTrigger", "input.TriggerId", "")]
        public HttpResponseMessage UpdateTrigger(int triggerId, TriggerDto input)
        {
            
            // The route id replaces any TriggerId in the body, e.g. PUT exchange/triggers/7 with
            // body TriggerId 9 updates trigger 7.
            input.TriggerId = triggerId;
            input.ApiUserId = ApiUserId;
            return CreateResponseMessage(_triggersTransaction.UpdateTrigger(input));
        }

        
        [HttpPut]
        [Route("enable-disable/{triggerId:int:min(1)}")]
        [ValidateModel]
        [Audit("Triggers", "EnableDisableTrigger", "triggerId", "")]
        public HttpResponseMessage EnableDisableTrigger(int triggerId, TriggerDto inputDto)
        {
            
            // Takes a full TriggerDto but calls its own transaction method; as with update, the
            // route id and the caller id are forced onto the DTO before the call.
            inputDto.TriggerId = triggerId;
            inputDto.ApiUserId = ApiUserId;
            return CreateResponseMessage(_triggersTransaction.EnableDisableTrigger(inputDto));
        }


        
        [HttpGet]
        [Route("{triggerId:int:min(1)}", Name = "GetTriggerDetails")]
        public HttpResponseMessage GetTriggerDetails(int triggerId)
        {
            
            var trigger = _triggersTransaction.GetTriggerDetails(triggerId);
            // A null from the transaction is answered with a not-found reply carrying a message
            // instead of a success response with an empty body.
            return trigger == null ? SendNotFoundResponse("trigger not found") : CreateResponseMessage(trigger);
        }


        
        [HttpDelete]
        [Route("{triggerId:int:min(1)}")]
        [Audit("Triggers", "DeleteTrigger", "triggerId", "")]
        public HttpResponseMessage DeleteTrigger(int triggerId)
        {
            
            // The caller id goes as a separate argument because delete has no body DTO.
            return CreateResponseMessage(_triggersTransaction.DeleteTrigger(triggerId, ApiUserId));
        }

        
        [HttpGet]
        [Route("entities")]
        public HttpResponseMessage GetAllTriggerEntities()
        {
            
            return CreateResponseMessage(_triggersTransaction.GetAllTriggerEntities());

        }


        
        [HttpGet]
        [Route("tags/{triggerEntityId:int:min(1)}/{triggerId:int}")]
        public HttpResponseMessage GetTriggerTags(int triggerEntityId, [FromUri]TriggerEntityTagsSearchDto searchDto)
        {
            
            searchDto = searchDto ?? new TriggerEntityTagsSearchDto();
            // Set after the null default so the path value overrides any TriggerEntityId given in
            // the query string.
            searchDto.TriggerEntityId = triggerEntityId;
            return CreateResponseMessage(_triggersTransaction.GetAllTriggerTags(searchDto));
        }
        
        [HttpGet]
        [Route("actions/{triggerEntityId:int:min(1)}")]
        public HttpResponseMessage GetTriggerActions(int triggerEntityId, [FromUri]TriggerSearchDto searchDto)
        {
            
            searchDto = searchDto ?? new TriggerSearchDto();
            // Same pattern as the tags lookup: default an absent search, then force the entity id
            // from the path onto it.
            searchDto.TriggerEntityId = triggerEntityId;
            return CreateResponseMessage(_triggersTransaction.GetAllTriggerActions(searchDto));
        }
    }
}
