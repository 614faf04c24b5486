/*
 * Carries the data of mailbox-job hooks and turns each hook announcement into one log entry.
 * ExecuteHook and the EmailHelper extension both end in Log, which writes the hook serialized as
 * JSON at Info level under "Hook". A hook model is made by HookModelFactory from a type and
 * operation name, and UpdateHookModel then stamps the mailbox's organization, resource id and
 * acting user. Nothing is sent or stored beyond the log.
 */
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Commands.OperationExecution
{
    /// <summary>What a mailbox job hands to its workflow hook.</summary>
    public class ExgCommonHookInput
    {
        public string ReferenceType { get; set; }
        public int OrganizationId { get; set; }
        public int ResourceId { get; set; }
        public string ReferenceNumber { get; set; }
        public int ApiUserId { get; set; }
        public string UserResourceId { get; set; }
    }

    public class AddHookModel
    {
        public string HookType { get; set; }
        public string OperationType { get; set; }
        public int OrganizationId { get; set; }
        public string ResourceId { get; set; }
        public int ApiUserId { get; set; }
    }

    public static class HookTypes
    {
        /// <summary>
        /// Hook type and operation names; they end up joined in the logged operation name.
        /// </summary>
        public const string EXGMAILBOX = "EXGMAILBOX";
    }

    public static class HookOperationTypes
    {
        public const string CREATE = "CREATE";
        public const string DELETE = "DELETE";
        public const string ENABLE_DISABLE = "ENABLE_DISABLE";
        public const string SET_AUTO_REPLY_CONFIGURATION = "SET_AUTO_REPLY_CONFIGURATION";
        public const string UPDATE_OWA_POLICY = "UPDATE_OWA_POLICY";
    }

    public static class HookModelFactory
    {
        public static AddHookModel GetHookModelInstance(string hookType, string operationType) => new AddHookModel { HookType = hookType, OperationType = operationType };
    }

    /// <summary>
    /// Announces a mailbox job to its workflow hooks. No hook subscribers are kept here: each
    /// hook is logged, as BaseController.BroadcastHook does.
    /// </summary>
    public class ExgMailboxHookOp
    {
        private readonly int _apiUserId;

        public ExgMailboxHookOp(int apiUserId, IExgMailboxTransaction exgMailboxTransaction, ExgConfigurationOpContext exgConfOpContext)
        {
            _apiUserId = apiUserId;
        }

        public ExgMailboxHookOp(IExgMailboxTransaction exgMailboxTransaction, ExgConfigurationOpContext exgConfOpContext = null)
        {
        }

        /// <summary>
        /// Logs under the given operation name, with the acting user taken from the input rather
        /// than from this object.
        /// </summary>
        public void ExecuteHook(ExgCommonHookInput input, string operation, IEmailHelperTransaction emailHelperTransaction) =>
            Log(operation, input, input.ApiUserId);

        /// <summary>
        /// Changes and returns the same model, so it can be chained after GetHookModelInstance.
        /// </summary>
        public AddHookModel UpdateHookModel(AddHookModel model, ExgMailboxDto mailbox, int apiUserId)
        {
            model.OrganizationId = mailbox.OrganizationId;
            model.ResourceId = mailbox.ResourceId;
            model.ApiUserId = apiUserId;
            return model;
        }

        /// <summary>
        /// Serializes the whole object, so every public property of the hook appears in the log
        /// entry.
        /// </summary>
        internal static void Log(string operation, object hook, int apiUserId) =>
            LogHelper.LogActionResult(LogLevel.Info, "Hook", operation, JsonConvert.SerializeObject(hook), apiUserId, null);
    }

    public static class ExgMailboxHookExtensions
    {
        /// <summary>
        /// The logged operation is hookType and createOp joined by a dot, e.g. "EXGMAILBOX" and
        /// "CREATE" give "EXGMAILBOX.CREATE". Only the model is written; the hook and mailbox
        /// arguments are not.
        /// </summary>
        public static void ExecuteMailboxHook(this EmailHelper emailHelper, string hookType, string createOp, IExgMailboxTransaction entityTransaction,
            ExgConfigurationOpContext exgConfOpContext, IEmailHelperTransaction emailHelperTx, DAL.WorkflowHook hook, ExgMailboxDto mailbox, int apiUserId, AddHookModel model) =>
            ExgMailboxHookOp.Log(hookType + "." + createOp, model, apiUserId);
    }
}

namespace BRARENEX.DAL
{
    /// <summary>A workflow hook entry of a job: the resource, the operation's reference and its data.</summary>
    public class WorkflowHook
    {
        public string ReferenceType { get; set; }
        public int OrganizationId { get; set; }
        public int ResourceId { get; set; }
        public string ReferenceNumber { get; set; }
        public int CreatedById { get; set; }
        public object DataObject { get; set; }
    }
}
