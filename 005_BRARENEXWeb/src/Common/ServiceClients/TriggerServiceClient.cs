/*
 * Wraps the API's exchange/triggers routes through the base class's CallApi and CallOperation.
 * Small private wrapper classes unpack list answers, and null answers become empty lists. Writes
 * are mapped by Result into a TriggerResultModel. A security check signs the session user in with
 * the given code.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Triggers;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The triggers of the API's exchange/triggers routes.</summary>
    public class TriggerServiceClient : ServiceClientBase
    {
        /// <summary>
        /// These wrappers match the JSON shape of each list answer; the tags key is "TriggersTags".
        /// </summary>
        private class TriggerEntitiesModel { public List<TriggerEntityModel> TriggerEntities { get; set; } }
        private class TriggerActionsModel { public List<TriggerActionModel> TriggerActions { get; set; } }
        private class TriggerTagsModel { public List<TriggerTagModel> TriggersTags { get; set; } }

        /// <summary>One page of triggers; the API does not filter by keyword or sort.</summary>
        public TriggersModel GetTriggerList(string keyword, int pageIndex, int pageSize, string sort)
        {
            // Only the page index and page size are sent.
            return CallApi<TriggersModel>("GET exchange/triggers", new { Page = pageIndex, PageSize = pageSize });
        }

        /// <summary>A new trigger for 0, else the trigger of that id.</summary>
        public TriggerModel GetTriggerForEdit(int triggerId)
        {
            // An id of 0 gives a blank model without calling the API.
            return triggerId == 0 ? new TriggerModel() : CallApi<TriggerModel>("GET exchange/triggers/{0}", null, triggerId);
        }

        /// <summary>The code must be the signed-in user's password: the API signs the user in with it.</summary>
        public bool CheckSecurity(string validationCode, int entityId, string[] actionIds, string[] tags)
        {
            // Outside a request, or with no session value, the user name is null.
            var userName = System.Web.HttpContext.Current?.Session?[UserNameSessionKey] as string;
            var answer = CallApi<JObject>("POST auth-tokens", new { UserName = userName, Password = validationCode });
            // The sign-in call is made before the empty-code check, but an empty code still
            // returns false. Any answer with a non-empty Token counts as passing.
            return !string.IsNullOrEmpty(validationCode) && answer != null && !string.IsNullOrEmpty((string)answer["Token"]);
        }

        public TriggerResultModel AddUpdateTrigger(TriggerModel model)
        {
            // An id of 0 is added with POST; any other id is updated with PUT and the id in the
            // route.
            var result = model.TriggerId == 0
                ? CallOperation("POST exchange/triggers", model)
                : CallOperation("PUT exchange/triggers/{0}", model, model.TriggerId);
            return Result(result);
        }

        public TriggerResultModel DeleteTrigger(int triggerId)
        {
            return Result(CallOperation("DELETE exchange/triggers/{0}", null, triggerId));
        }

        public TriggerResultModel EnableDisableTrigger(int triggerId, bool isDisabled)
        {
            // The id goes in both the route and the body.
            return Result(CallOperation("PUT exchange/triggers/enable-disable/{0}", new { TriggerId = triggerId, IsDisabled = isDisabled }, triggerId));
        }

        public List<TriggerTagModel> GetTriggerTags(int triggerEntityId, int triggerId)
        {
            // A null answer or a null list gives an empty list.
            return CallApi<TriggerTagsModel>("GET exchange/triggers/tags/{0}/{1}", null, triggerEntityId, triggerId)?.TriggersTags ?? new List<TriggerTagModel>();
        }

        public List<TriggerEntityModel> GetTriggerEntities()
        {
            return CallApi<TriggerEntitiesModel>("GET exchange/triggers/entities", null)?.TriggerEntities ?? new List<TriggerEntityModel>();
        }

        public List<TriggerActionModel> GetTriggerActions(int triggerEntityId)
        {
            return CallApi<TriggerActionsModel>("GET exchange/triggers/actions/{0}", null, triggerEntityId)?.TriggerActions ?? new List<TriggerActionModel>();
        }

        private static TriggerResultModel Result(Models.Common.APIOperationResult result)
        {
            // ErrorMessages keeps every error message, not only the first.
            return new TriggerResultModel { HasErrors = result.OperationFailed(), ErrorMessages = result.ErrorList.Select(e => e.Message).ToList() };
        }
    }
}
