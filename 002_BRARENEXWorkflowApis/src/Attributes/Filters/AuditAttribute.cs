namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Web;
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Filters;

    using BRARENEX.Common.Constants;
    using BRARENEX.Common.Enums;
    using BRARENEX.DAL.Entities;
    using BRARENEX.Workflow.Apis.Models.Shared;
    using BRARENEX.Workflow.Apis.Transactions.Interfaces;

    /// <summary>
    /// The attribute <see cref="AuditAttribute"/> used for auditing all the activities passed.
    /// </summary>
    public class AuditAttribute : ActionFilterAttribute
    {
        #region Backings
        /// <summary>
        /// The field <see cref="AuditLogDto.Module"/> backing.
        /// </summary>
        private string module;

        /// <summary>
        /// The field <see cref="AuditLogDto.ActionName"/> backing.
        /// </summary>
        private string actionName;

        /// <summary>
        /// The field <see cref="idPropertyName"/> backing.
        /// </summary>
        private string idPropertyName;

        /// <summary>
        /// The field <see cref="AuditLogDto.Name"/> backing.
        /// </summary>
        private string namePropertyName;

        /// <summary>
        /// The field <see cref="AuditLogDto.ShouldAuditValue"/> backing.
        /// </summary>
        private readonly bool shouldAuditValue;

        /// <summary>
        /// The field <see cref="AuditLogDto.ShouldTrackActivity"/> backing.
        /// </summary>
        private readonly bool shouldTrackActivity;

        /// <summary>
        /// The field <see cref="IAuditLogTransaction"/> backing.
        /// </summary>
        private IAuditLogTransaction auditLogTransaction;

        /// <summary>
        /// The field <see cref="ITokenTransaction"/> backing.
        /// </summary>
        private ITokenTransaction tokenTransaction;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the <see cref="IAuditLogTransaction"/>.
        /// </summary>
        public IAuditLogTransaction AuditTransaction
        {
            // Web API caches filter attribute instances and shares them across requests, so the
            // transactions set here are shared by concurrent calls and must not hold per-request
            // state.
            get { return this.auditLogTransaction; }
            set { this.auditLogTransaction = value; }
        }

        /// <summary>
        /// Gets or sets the token transaction.
        /// </summary>
        public ITokenTransaction TokenTransaction
        {
            // The filter is built from attribute arguments, which can only be constants, so
            // services such as this one can only be supplied through property assignment after
            // construction.
            get { return this.tokenTransaction; }
            set { this.tokenTransaction = value; }
        }

        /// <summary>The module, action, id parameter and permission when named as properties.</summary>
        // The named form, [Audit(Controller = .., Action = .., Message = .., StringResourceParameters = ..)]:
        // the same module, action name, id path and name path as the constructor's arguments.
        public string Controller { get { return this.module; } set { this.module = value; } }
        public string Action { get { return this.actionName; } set { this.actionName = value; } }
        public string Message { get { return this.idPropertyName; } set { this.idPropertyName = value; } }
        public string StringResourceParameters { get { return this.namePropertyName; } set { this.namePropertyName = value; } }
        public string ParameterNames { get; set; }
        public string Permission { get; set; }
        #endregion


        #region Constructors
        public AuditAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuditAttribute"/> class.
        /// </summary>
        /// <param name="module">The module which is accessed.</param>
        /// <param name="actionName">The name of the operation executed.</param>
        /// <param name="idPropertyName">The name of the Id Property.</param>
        /// <param name="namePropertyName">The name of the name Property.</param>
        /// <param name="auditLogMessageVariable">The name of the value the audit message shows (the other controllers' name property).</param>
        /// <param name="nameOfPropertyValueForRefrenceId">The id property under the tickets controller's name.</param>
        /// <param name="nameOfPropertyValueForTitle">The name property under the tickets controller's name.</param>
        /// <param name="feature">The module under the message centre's name.</param>
        /// <param name="action">The operation under the message centre's name.</param>
        /// <param name="newValueProperties">The name property under the message centre's name.</param>
        /// <param name="oldValueProperties">The id property under the message centre's name.</param>
        /// <param name="entityIdParamName">The id property under the Office 365 lists' name.</param>
        /// <param name="newValueParamName">The name property under the Office 365 lists' name.</param>
        /// <param name="auditLogParameterVarName">The id property under the Office 365 contacts' name.</param>
        /// <param name="auditLogParameterObjVarName">The name property under the Office 365 contacts' name.</param>
        public AuditAttribute(string module = "", string actionName = "", string idPropertyName = "", string namePropertyName = "", string auditLogMessageVariable = "", string nameOfPropertyValueForRefrenceId = "", string nameOfPropertyValueForTitle = "",
            string feature = "", string action = "", string newValueProperties = "", string oldValueProperties = "", string entityIdParamName = "", string newValueParamName = "",
            string auditLogParameterVarName = "", string auditLogParameterObjVarName = "")
        {
            // shouldAuditValue and shouldTrackActivity are readonly and never assigned in any
            // constructor shown, so they stay false for every instance.
            this.module = string.IsNullOrEmpty(module) ? feature : module;
            this.actionName = string.IsNullOrEmpty(actionName) ? action : actionName;
            this.idPropertyName = string.IsNullOrEmpty(idPropertyName) ? (string.IsNullOrEmpty(nameOfPropertyValueForRefrenceId) ? (string.IsNullOrEmpty(oldValueProperties) ? (string.IsNullOrEmpty(entityIdParamName) ? auditLogParameterVarName : entityIdParamName) : oldValueProperties) : nameOfPropertyValueForRefrenceId) : idPropertyName;
            this.namePropertyName = string.IsNullOrEmpty(namePropertyName) ? (string.IsNullOrEmpty(auditLogMessageVariable) ? (string.IsNullOrEmpty(nameOfPropertyValueForTitle) ? (string.IsNullOrEmpty(newValueProperties) ? (string.IsNullOrEmpty(newValueParamName) ? auditLogParameterObjVarName : newValueParamName) : newValueProperties) : nameOfPropertyValueForTitle) : auditLogMessageVariable) : namePropertyName;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called before the API action is executed to provide all the necessary values.
        /// </summary>
        /// <param name="actionContext">The context of the request.</param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
        }

        /// <summary>
        /// Called upon post API execution to provide additional logging for debugging.
        /// </summary>
        /// <param name="actionExecutedContext">The context of the response</param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            if (this.auditLogTransaction == null)
            {
                return;
            }
            var request = actionExecutedContext.Request;
            var arguments = actionExecutedContext.ActionContext.ActionArguments;
            var user = BRARENEX.Workflow.Apis.Helper.HttpRequestMessageExtensions.GetApiUser(request);
            object entityName;
            object context;
            int id;
            int.TryParse(Convert.ToString(ArgumentValue(arguments, this.idPropertyName)), out id);
            this.auditLogTransaction.AddAuditLog(new AuditLogDto
            {
                Module = this.module,
                ActionName = this.actionName,
                Name = request.Properties.TryGetValue("audit_entity_name", out entityName)
                    ? entityName as string
                    : Convert.ToString(ArgumentValue(arguments, this.namePropertyName)),
                ActionObjectId = id,
                UserId = user?.UserId ?? 0,
                UserName = user?.UserName,
                RequestUri = request.RequestUri?.PathAndQuery,
                HttpMethod = request.Method.Method,
                HttpResponseCode = actionExecutedContext.Response != null
                    ? ((int)actionExecutedContext.Response.StatusCode).ToString()
                    : actionExecutedContext.Exception != null ? "500" : null,
                IPAddress = request.Properties.TryGetValue("MS_HttpContext", out context) ? (context as HttpContextBase)?.Request.UserHostAddress : null
            });
        }

        /// <summary>
        /// The value a path such as "userId" or "input.UserName" names among the action's
        /// arguments: the argument, then its properties; null when any step is missing.
        /// </summary>
        private static object ArgumentValue(Dictionary<string, object> arguments, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            var parts = path.Split('.');
            object value;
            if (!arguments.TryGetValue(parts[0], out value))
            {
                return null;
            }
            for (var i = 1; i < parts.Length && value != null; i++)
            {
                value = value.GetType().GetProperty(parts[i])?.GetValue(value);
            }
            return value;
        }

        /// <summary>
        /// Gets the description of the audit trial.
        /// </summary>
        /// <param name="description">The description string.</param>
        /// <param name="context">The context holding the arguments</param>
        /// <returns>Returns the fromatted description.</returns>
        private string GetAuditLogDescription(string description, Dictionary<string, dynamic> context)
        {
            // Returns null for any input, so callers must accept a null description.
            return null;
        }

        /// <summary>
        /// Gets the Action name.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <returns>The string representing the action invoked.</returns>
        private string GetActionName(HttpActionContext context)
        {
            // Returns null for any context, so the action name comes only from the constructor
            // argument.
            return null;
        }

        /// <summary>
        /// Updates the tracked data with respective <see cref="TrackingCodes"/>
        /// with defaults assigned.
        /// </summary>
        /// <param name="context">The context of the executed execution.</param>
        /// <param name="log">The log which needs to be updated with tracking.</param>
        private void UpdateWithActivityTrackCodes(HttpActionContext context, ref AuditLogDto log)
        {
        }
        #endregion
    }
}
