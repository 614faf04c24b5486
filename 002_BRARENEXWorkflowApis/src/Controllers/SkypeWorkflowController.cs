/*
 * Serves the skype/workflows HTTP endpoints that create, list, read and delete Skype workflows and
 * change their settings, activation, federation, anonymity, IVR, managers, music on hold and
 * welcome message. Most actions follow one path: they build a validator for the request from the
 * injected transactions and run Valid on the input. On success they map the DTO to an API model,
 * call _skypeWorkflowTransaction, log with the caller's organization id and return a 200, 201 or
 * 204. On failure they join the validation message keys into a 400, and a null or false from the
 * transaction becomes a 404. Every action turns its IHttpActionResult into an HttpResponseMessage
 * synchronously, and any unexpected exception is logged and rethrown.
 */
using System.Linq;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Common;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Transactions.Interfaces;
using System.Collections.Generic;
using System.Net;
using System.Runtime.CompilerServices;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Logging;
using BRARENEX.Provisioning.Endpoints.Helpers.Skype;
using BRARENEX.DAL.Exceptions;
using BRARENEX.DAL.Models;
using BRARENEX.DAL.Wrappers;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Validators.Skype;
using System;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action's route is relative to skype/workflows, and the ValidateRights filter declared
    /// on the class applies to all of them, so it runs before any action body here executes.
    /// </summary>
    [RoutePrefix("skype/workflows")]
    [ValidateRights]
    public class SkypeWorkflowController : BaseController
    {
        /// <summary>
        /// The six transactions are injected once per controller instance and shared by the
        /// actions. Most actions pass a subset of them to their validator and use
        /// _skypeWorkflowTransaction for the reads and writes. _userPermissionsTransaction also
        /// supplies the organization id used in log lines and in some transaction calls.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IOrganizationTransaction _orgTransaction;
        private readonly ISkypeWorkflowTransaction _skypeWorkflowTransaction;
        private readonly ILineUriTransaction _lineUriTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerInfoTransaction _serversInfoTransaction;

        /// <summary>
        /// Stores the injected dependencies as they are, with no null checks. A null transaction
        /// would only show up as an exception inside the action that uses it, and that action's
        /// catch logs and rethrows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SkypeWorkflowController(IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction, 
            ISkypeWorkflowTransaction skypeWorkflowTransaction, ILineUriTransaction lineUriTransaction, IServersTransaction serversTransaction, IServerInfoTransaction serverInfoTransaction)
        {
            _userPermissionsTransaction = userPermTransaction;
            _orgTransaction = orgTransaction;
            _skypeWorkflowTransaction = skypeWorkflowTransaction;
            _lineUriTransaction = lineUriTransaction;
            _serversTransaction = serversTransaction;
            _serversInfoTransaction = serverInfoTransaction;
        }

        /// <summary>
        /// Create a skype workflow.
        /// </summary>
        /// <param name="input"><see cref="SkypeWorkflowDto"/></param>
        /// <returns></returns>
        /// <example>
        /// POST /workflows
        /// {
        ///  "organizationId":1,
        ///  "apiUserId":165,
        ///  "token":"<token>",
        ///  "workflowName":"SkypeSipTest",
        ///  "ivr":false
        /// }
        /// </example>
        /// <response code="201">httpResponseMessage.Headers.Location:Link to view https.//localhost.57789/skype/workflows/14</response>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("")]
        [HttpPost]
        [ValidateModel]
        [Audit("SkypeWorkflow", "AddSkypeWorkflow", "", "input.WorkflowName")]
        public HttpResponseMessage AddSkypeWorkflow(SkypeWorkflowDto input)
        {
            // The outer try logs an unexpected exception with the action name and then rethrows
            // it. Provisioning failures are handled by the inner try further down and do not reach
            // this catch.
            try
            {
                // The title is formatted once and shared by every error response in this action:
                // the validation 400 and all three provisioning catches.
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_PROVISIONING_FAILED, "Skype Workflow");
                // Gives response a definite value using a placeholder id of 0. Every path that
                // reaches ExecuteAsync first replaces it, either with the real 201 after
                // provisioning or with a 400.
                IHttpActionResult response = new CreatedAtRouteNegotiatedContentResult<NameIdDto>
                    ("GetSkypeWorkflowDetails", new { workflowId = 0 }, new NameIdDto(), Configuration.Services.GetContentNegotiator(), Request, null);

                // The create validator receives the permission, workflow, line URI, server and
                // server-info transactions, so its checks can consult stored data before anything
                // is provisioned.
                Validator.Skype.CreateSkypeWorkflow skypeWorkflowValidator = new Validator.Skype.CreateSkypeWorkflow(_userPermissionsTransaction, _skypeWorkflowTransaction, _lineUriTransaction, _serversTransaction, _serversInfoTransaction);

                // Validation runs before any mapping or provisioning, so an invalid request never
                // reaches the workflow transaction.
                Common.Validations.Validity validity = skypeWorkflowValidator.Valid(input);

                // Only a valid request reaches the mapping and the provisioning call. Any other
                // request goes to the else branch and gets a 400 listing the validator's message
                // keys.
                if (validity.IsValid == true)
                {
                    
                    // AutoMapper copies the DTO into the API model first. The server list and
                    // arrangement set below are applied to that mapped object afterwards, so they
                    // replace whatever the mapping produced for those two members.
                    Api.Model.SkypeWorkflow input_proxy = Mapper.Map<SkypeWorkflow>(input);
                    // Stays null until the transaction returns. It is only read inside the inner
                    // try, after a successful call.
                    Api.Model.SkypeWorkflow output = null;                    

                    List<Api.Model.Server> _serversList = null;
                    // ServerIds is optional. When it is null, the mapped model keeps its own
                    // Servers and WorkFlowServerArrangement values.
                    if (input.ServerIds != null)
                    {
                        // Only a request naming two or more servers is switched to the
                        // load-balanced arrangement. With one server, or an empty list, the
                        // arrangement stays as mapped. For example, ServerIds [3, 7] has Count 2
                        // and sets the load-balanced constant, while [3] leaves it unchanged.
                        if(input.ServerIds.Count > 1){
                            input_proxy.WorkFlowServerArrangement = Common.Skype.Constants.WORKFLOW_SERVER_LOAD_BALANCED;
                        }
                        // A non-null list always replaces Servers, even when it is empty. An empty
                        // ServerIds therefore clears the mapped servers, but a null ServerIds
                        // leaves them alone.
                        _serversList = new List<Api.Model.Server>();
                        // Each id becomes a Server that carries only its ServerId, in request
                        // order. The loop does not remove repeats, so [3, 3] produces two entries.
                        foreach (var id in input.ServerIds) {
                            _serversList.Add(new Api.Model.Server() { ServerId = id });
                        }
                        input_proxy.Servers = _serversList;
                    }

                    // Read before the inner try so that the success log and every catch below can
                    // include the organization id.
                    int orgId = _userPermissionsTransaction.GetOrganizationId();

                    // The inner try covers the provisioning call, the mapping of its result and
                    // the building of the 201. A failure in any of these becomes a 400 here
                    // instead of reaching the outer catch.
                    try
                    {
                        // The transaction returns the stored workflow. Its SkypeWorkflowId is used
                        // both for the Location link and for the log line.
                        output = _skypeWorkflowTransaction.AddSkypeWorkflow(input_proxy);

                        // Maps the returned workflow to NameIdDto, so the 201 body holds only its
                        // id and name.
                        NameIdDto skypeWorkflow = Mapper.Map<NameIdDto>(output);
                        // Builds a 201 whose Location header comes from the named
                        // GetSkypeWorkflowDetails route filled with the new id. For example,
                        // SkypeWorkflowId 14 gives a link ending in skype/workflows/14, which the
                        // details action below serves.
                        response = new CreatedAtRouteNegotiatedContentResult<NameIdDto>
                            ("GetSkypeWorkflowDetails", new { workflowId = output.SkypeWorkflowId }, skypeWorkflow, Configuration.Services.GetContentNegotiator(), Request, null);

                        // Logged only after the 201 result has been built, so the message is
                        // written only when provisioning and mapping both succeeded.
                        object[] logParams = new object[] { orgId, output.SkypeWorkflowId };
                        Log.Info("Skype workflow provisioned (orgId : {0}, skypeWorkflowId : {1}).", logParams);
                    }
                    catch (ProvisioningFailedError e)
                    {
                        // Uses the message carried by the provisioning failure and falls back to
                        // the fixed provisioning-failed text only when that message is null or
                        // empty.
                        string exceptionMessage = !string.IsNullOrEmpty(e.Message) ? e.Message :
                            WorkflowExceptionMessages.FEDERATION_PROVISIONING_FAILED;
                        string logMessage = string.Format("SkypeWorkflow provisioning failed (orgId : {0}).", orgId);

                        // The caught exception and the log text are passed to the 400 builder
                        // along with the title and the client message, so the request ends with a
                        // response rather than an exception.
                        response = HttpExceptionResult.BadRequest(Request, exceptionTitle, exceptionMessage, logMessage, e);
                    }
                    catch (Api.Exceptions.ValidationError e)
                    {
                        string exceptionMessage = !string.IsNullOrEmpty(e.Message) ? e.Message :
                            WorkflowExceptionMessages.FEDERATION_PROVISIONING_FAILED;
                        // ValidationError also carries a ServiceInstanceTypeId, which is added to
                        // the log text alongside the organization id.
                        string logMessage = string.Format("SkypeWorkflow provisioning failed (orgId : {0}, serviceInstanceTypeId : {1}).", orgId, e.ServiceInstanceTypeId);

                        response = HttpExceptionResult.BadRequest(Request, exceptionTitle, exceptionMessage, logMessage, e);
                    }
                    catch (Exception e)
                    {
                        // This catch must come after the two more specific ones. It turns any
                        // other failure in the inner try into a 400 whose client message is always
                        // the fixed text rather than e.Message.
                        string logMessage = string.Format("SkypeWorkflow provisioning failed (orgId : {0}).", orgId);
                        string exceptionMessage = WorkflowExceptionMessages.FEDERATION_PROVISIONING_FAILED;

                        response = HttpExceptionResult.BadRequest(Request, exceptionTitle, exceptionMessage, logMessage, e);
                    }
                }
                else
                {
                    // Only the message keys go into the response, joined with commas in the order
                    // the validator returned them. For example, two failures with keys A and B
                    // produce the text "A,B".
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                // Runs the chosen action result synchronously to get the HttpResponseMessage this
                // method returns. The token is a default one that can never be cancelled.
                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                // Logs with the action name and then uses throw; so the original stack trace is
                // kept and the Web API pipeline produces the final error response.
                Log.Error("Hosted Communications API Exception in AddSkypeWorkflow", exception);
                throw;
            }
        }

        /// <summary>
        /// List details of Skype Voice Workflows.
        /// </summary>
        /// <param name="searchDetails">searchDetails.SearchString, searchDetails.OrderBy, searchDetails.OrderByAsc, searchDetails.PageNumber</param>
        /// <returns></returns>
        /// <example>
        /// GET /skype/workflows
        /// </example>
        /// <response code="200">
        ///  {
        ///     "TotalRecords":1,
        ///     "PageNumber":1,
        ///     "Items":
        ///     [
        ///         {"Id":9,"Name":"SFB_Workflow"},
        ///         {"Id":10,"Name":"Test Workflow"}
        ///     ],
        ///     "counts":[],
        ///     "codes":[200]
        ///  }
        /// </response>
        /// <response code="400">
        /// <code>InvalidOrder</code>
        /// Order by parameter is not valid. Valid order by parameters are 'name', 'workflowActive', 'lastModified' and empty. The default order by parameter is 'name'.
        /// </response>
        /// <response code="400">
        /// <code>InvalidPageNumber</code>
        /// The page number must be greater than 0.
        /// </response>
        /// <response code="400">
        /// <code>InvalidOrderType</code>
        /// OrderByAsc parameter is not valid. OrderByAsc parameter value must be 'true' or 'false'. Default value is 'true'.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage ListSkypeWorkflows([FromUri] SkypeWorkflowSearchDto searchDetails)
        {
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_LIST_RETRIVAL_FAILED, "Skype Workflow");

                // The list validator receives only the permission transaction and checks
                // searchDetails, which is bound from the query string.
                Validator.Skype.ListSkypeWorkflows listTransactions = new Validator.Skype.ListSkypeWorkflows(_userPermissionsTransaction);
                Common.Validations.Validity validity = listTransactions.Valid(searchDetails);

                IHttpActionResult response;

                if (validity.IsValid == true)
                {
                    // The query-bound search DTO is mapped to the Search model. That model is
                    // passed whole to the transaction, which returns one page of id and name
                    // pairs.
                    Api.Model.Search input_proxy = Mapper.Map<Search>(searchDetails);
                    int orgId = _userPermissionsTransaction.GetOrganizationId();
                    Api.Model.SearchResult<Api.Model.NameId> searchResult = _skypeWorkflowTransaction.ListSkypeWorkflows(input_proxy);
                    // The SearchResult page is mapped to the response DTO, which carries the total
                    // record count and page number along with the items.
                    SkypeWorkflowSearchResultDto result = Mapper.Map<SkypeWorkflowSearchResultDto>(searchResult);

                    response = Ok(result);

                    // Logs the number of items on the returned page, not the total record count,
                    // together with the requested page number. For example, asking for page 2 and
                    // getting 10 items logs a count of 10 and page 2.
                    object[] logParams = new object[] { orgId, searchResult.Items.Count, searchDetails.Page };
                    Log.Info("List of skypeworkflows retrieved (orgId : {0}, skypeWorkflowCount : {1}, pageNumber : {2}).", logParams);
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    // The same comma-joined message-key 400 used by the other actions. An invalid
                    // order or page number never reaches the transaction.
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in ListSkypeWorkflows", exception);
                throw;
            }
        }

        /// <summary>
        /// Returns the details of a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <returns>Skype Workflow - workflowId, workflowName</returns>
        /// <example>
        /// GET /skype/workflows/{workflowId}
        /// </example>
        /// <response code="200">
        ///  {
        ///    "workflowId":9,
        ///    "workflowName":"SFB_Workflow",
        ///    "dateCreated":"2016-10-26T03:17:16.237",
        ///    "lastModified":"2016-10-26T03:20:23.377"
        ///  }
        /// </response>
        /// <response code="404">
        /// <code>WorkflowNotExists</code>
        /// Skype workflow does not exist.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{workflowId:int:min(1)}", Name = "GetSkypeWorkflowDetails")]
        [HttpGet]
        public HttpResponseMessage GetSkypeWorkflowDetails(int workflowId)
        {
            try
            {
                // This action has no validator. The int:min(1) route constraint already keeps ids
                // below 1 from matching the route, so the transaction's null result is the only
                // not-found signal.
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_RETRIVAL_FAILED, "Skype Workflow");
                IHttpActionResult response;

                int orgId = _userPermissionsTransaction.GetOrganizationId();
                // Fetches the workflow by id. The organization id read just above is used only for
                // the log line.
                Api.Model.SkypeWorkflow skypeWorkflow = _skypeWorkflowTransaction.GetSkypeWorkflowDetails(workflowId);

                // A null result becomes a 404 with the workflow-not-exists message. A found
                // workflow is mapped back to the same SkypeWorkflowDto type that the create action
                // accepts.
                if (skypeWorkflow != null)
                {
                    SkypeWorkflowDto result = Mapper.Map<SkypeWorkflowDto>(skypeWorkflow);
                    response = Ok(result);

                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("Skype Workflow details retrieved (organizationId: {0}, skypeWorkflowId: {1})", logParams);
                }
                else
                {
                    response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in GetSkypeWorkflowDetails", exception);
                throw;
            }
        }

        /// <summary>
        /// Delete a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <returns></returns>
        /// <example>
        /// DELETE /skype/workflows/{workflowId}
        /// </example>
        /// <response code="204">Deleted Skype Workflow.</response>
        /// <response code="400">
        /// <code>UserPhoneNumbersExists</code>
        /// Phone numbers belongs to users found with this workflow.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{workflowId:int:min(1)}")]
        [HttpDelete]
        [Audit("SkypeWorkflow", "DeleteSkypeWorkflow", "workflowId", "")]
        public HttpResponseMessage DeleteSkypeWorkflow(int workflowId)
        {
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_DELETION_FAILED, "Skype Workflow");
                IHttpActionResult response;
                // The delete validator gets the permission and workflow transactions so it can
                // refuse the deletion before anything is removed, for example because user phone
                // numbers still depend on the workflow.
                Validator.Skype.DeleteSkypeWorkflow deleteSkypeWorkflowValidator = new Validator.Skype.DeleteSkypeWorkflow(_userPermissionsTransaction, _skypeWorkflowTransaction);

                Common.Validations.Validity validity = deleteSkypeWorkflowValidator.Valid(workflowId);

                // Read before the validity check whatever the outcome, but used only in the
                // success log line.
                int orgId = _userPermissionsTransaction.GetOrganizationId();

                if (validity.IsValid == true)
                {
                    // The delete call returns nothing here, so success is assumed unless it
                    // throws. An exception goes to the outer catch and is rethrown instead of
                    // becoming a 400.
                    _skypeWorkflowTransaction.DeleteSkypeWorkflow(workflowId);
                    // Answers 204 with no body, which matches the documented delete response.
                    response = new StatusCodeResult(HttpStatusCode.NoContent, Request);

                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("Skype Workflow deleted (organizationId: {0}, skypeWorkflowId: {1})", logParams);
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in DeleteSkypeWorkflow", exception);
                throw;
            }
        }

        /// <summary>
        /// Returns a Skype Voice workflow generalSettings such as workflow name, workflow active, federation, anonymity.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <returns></returns>
        /// <example>
        /// GET /skype/workflows/{workflowId}/settings
        /// </example>
        /// <response code="200">
        ///  {
        ///   "workflowName":"SFB_Workflow",
        ///   "workflowActive":true,
        ///   "federation":true,
        ///   "meetMe":false,
        ///   "anonymity":false,
        ///   "pilotNumbers":[
        ///    {"lineUriId":193,"orderId":"332210","number":"<number>"},
        ///    {"lineUriId":194,"orderId":"332211","number":"<number>"}],
        ///   "neverBounceEmailAddress":"","lastModified":"2016-10-15T14:14:49.223",
        ///   "serverDestinationAddress":"<serverAddress>",
        ///   "siteName":"East Coast","london_test":""
        ///  }
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpGet]
        [Route("{workflowId:int:min(1)}/settings", Name = "GetSkypeWorkflowSettings")]
        public HttpResponseMessage GetSkypeWorkflowSettings(int workflowId)
        {
            try
            {
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_RETRIVAL_FAILED, "Skype Workflow Settings");
                IHttpActionResult response;

                int orgId = _userPermissionsTransaction.GetOrganizationId();
                // Reads the settings with no validator, the same way as the details action. A null
                // return is the only not-found case.
                Api.Model.SkypeWorkflowSettings skypeWorkflow = _skypeWorkflowTransaction.GetSkypeWorkflowSettings(workflowId);

                if (skypeWorkflow != null)
                {
                    // Maps the settings model to SkypeWorkflowSettingsDto, the shape shown in the
                    // documented 200 example.
                    SkypeWorkflowSettingsDto result = Mapper.Map<SkypeWorkflowSettingsDto>(skypeWorkflow);
                    response = Ok(result);

                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("Skype Workflow settings retrieved (organizationId: {0}, skypeWorkflowId: {1})", logParams);
                }
                else
                {
                    response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch(Exception exception)
            {
                Log.Error("Hosted Communications API Exception in GetSkypeWorkflowSettings", exception);
                throw;
            }
        }

        /// <summary>
        /// Update activation status of a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="workfloeStatusDto"></param>
        /// <returns></returns>
        /// <remarks>
        /// PUT skype/workflows/{workflowId}/activation
        /// { 
        ///   "workflowActive":true
        /// }
        /// </remarks>
        /// <response code="200">Activation status changed.</response>
        /// <response code="400">
        /// <code>InvalidActivationStatus</code>
        /// Activation status is invalid. Activation status must be 'true' or 'false'.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/activation", Name = "UpdateWorkflowActivationStatus")]
        [Audit("SkypeWorkflow", "UpdateWorkflowActivationStatus", "workflowId", "")]
        public HttpResponseMessage UpdateWorkflowActivationStatus(int workflowId, SkypeWorkflowStatusDto workfloeStatusDto)
        {
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Skype Workflow");
                IHttpActionResult response;
                // The activation validator gets the workflow id and the requested flag, along with
                // the permission and workflow transactions.
                Validator.Skype.UpdateWorkflowActivationStatus validator = new Validator.Skype.UpdateWorkflowActivationStatus(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // workfloeStatusDto must not be null. If it is, reading WorkflowActive throws
                // before validation, and the outer catch logs and rethrows the exception.
                Common.Validations.Validity validity = validator.Valid(workflowId, workfloeStatusDto.WorkflowActive);

                if (validity.IsValid == true)
                {
                    // After validation passes, the transaction's boolean still decides the
                    // response: true gives 200, and false is reported as a 404 because the
                    // workflow does not exist.
                    if (_skypeWorkflowTransaction.UpdateWorkflowActivationStatus(workflowId, workfloeStatusDto.WorkflowActive) == true)
                    {
                        // Read only on the success path, where it feeds the log line.
                        int orgId = _userPermissionsTransaction.GetOrganizationId();
                        object[] logParams = new object[] { orgId, workflowId };
                        Log.Info("Skype Workflow activation status updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                        response = Ok();
                    }
                    else
                    {
                        response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                    }
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowActivationStatus", exception);
                throw;
            }
        }

        /// <summary>
        /// Update federation status of a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="workfloeStatusDto"></param>
        /// <returns></returns>
        /// <remarks>
        /// PUT skype/workflows/{workflowId}/federation
        /// { 
        ///  "federation":true
        /// }
        /// </remarks>
        /// <response code="200">Federation status changed.</response>
        /// <response code="400">
        /// <code>InvalidFederationStatus</code>
        /// Federation status is invalid. Federation status must be 'true' or 'false'.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/federation", Name = "UpdateWorkflowFederationStatus")]
        [Audit("SkypeWorkflow", "UpdateWorkflowFederationStatus", "workflowId", "")]
        public HttpResponseMessage UpdateWorkflowFederationStatus(int workflowId, SkypeWorkflowStatusDto workfloeStatusDto)
        {
            try
            {
                // The title names "Federation" rather than the workflow, so every error from this
                // action reads as a federation modification failure.
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Federation");
                IHttpActionResult response;
                Validator.Skype.UpdateWorkflowFederationStatus validator = new Validator.Skype.UpdateWorkflowFederationStatus(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // The validator receives the nullable Federation value as it is. The cast to bool
                // happens only after the validator has accepted it.
                Common.Validations.Validity validity = validator.Valid(workflowId, workfloeStatusDto.Federation);

                if (validity.IsValid == true)
                {
                    // The cast needs Federation to have a value. It runs only once validation has
                    // passed; a null here would throw InvalidOperationException, which the outer
                    // catch logs and rethrows.
                    if (_skypeWorkflowTransaction.UpdateWorkflowFederationStatus(workflowId, (bool)workfloeStatusDto.Federation) == true)
                    {
                        int orgId = _userPermissionsTransaction.GetOrganizationId();
                        object[] logParams = new object[] { orgId, workflowId };
                        Log.Info("Skype Workflow federation status updated (organizationId: {0}, skypeWorkflowId: {1}).", logParams);

                        response = Ok();
                    }
                    else
                    {
                        response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                    }
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowFederationStatus", exception);
                throw;
            }
        }

        /// <summary>
        /// Update anonymity status of a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="workfloeStatusDto"></param>
        /// <returns></returns>
        /// <remarks>
        /// PUT skype/workflows/{workflowId}/anonymity
        /// { 
        ///  "anonymity":true
        /// }
        /// </remarks>
        /// <response code="200">Anonymity status changed.</response>
        /// <response code="400">
        /// <code>InvalidAnonymityStatus</code>
        /// Anonymity status is invalid. Anonymity status must be 'true' or 'false'.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/anonymity", Name = "UpdateWorkflowAnonymityStatus")]
        [Audit("SkypeWorkflow", "UpdateWorkflowAnonymityStatus", "workflowId", "")]
        public HttpResponseMessage UpdateWorkflowAnonymityStatus(int workflowId, SkypeWorkflowStatusDto workfloeStatusDto)
        {
            try
            {
                // The title names "Anonymity", and this action otherwise mirrors the federation
                // action with the Anonymity flag.
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Anonymity");
                IHttpActionResult response;
                Validator.Skype.UpdateWorkflowAnonymityStatus validator = new Validator.Skype.UpdateWorkflowAnonymityStatus(_userPermissionsTransaction, _skypeWorkflowTransaction);

                Common.Validations.Validity validity = validator.Valid(workflowId, workfloeStatusDto.Anonymity);

                if (validity.IsValid == true)
                {
                    // The same rules apply to this cast: Anonymity must have a value, and a false
                    // return from the transaction becomes a 404.
                    if (_skypeWorkflowTransaction.UpdateWorkflowAnonymityStatus(workflowId, (bool)workfloeStatusDto.Anonymity) == true)
                    {
                        int orgId = _userPermissionsTransaction.GetOrganizationId();
                        object[] logParams = new object[] { orgId, workflowId };
                        Log.Info("Skype Workflow anonymity status updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                        response = Ok();
                    }
                    else
                    {
                        response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                    }
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowAnonymityStatus", exception);
                throw;
            }
        }

        /// <summary>
        /// Update General Settings of a Skype Voice workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="skypeWorkflowSettingsDto">Name, federation, anonymity, greetingMessageText, musicOnHold.</param>
        /// <returns></returns>
        /// <remarks>
        /// PUT /skype/workflows/{workflowId}/settings
        /// { 
        /// "workflowName":"testWorkflow",
        /// "federation":true,
        /// "meetMe":true,
        /// "anonymity":false
        /// }
        /// </remarks>
        /// <response code="200">General settings updated.</response>
        /// <response code="404">
        /// <code>WorkflowNotExists</code>
        /// Skype workflow does not exist.
        /// </response>
        /// <response code="400">
        /// <code>WorkflowNameAlreadyExists</code>
        /// Skype workflow with same names already exists.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/settings", Name = "UpdateSkypeWorkflowSettings")]
        [Audit("SkypeWorkflow", "UpdateSkypeWorkflowSettings", "workflowId", "")]
        public HttpResponseMessage UpdateSkypeWorkflowSettings(int workflowId, SkypeWorkflowGeneralSettingsDto skypeWorkflowSettingsDto)
        {
            try
            {
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Skype Workflow Settings");
                // organizationId is both logged and passed into the settings transaction. The
                // single-flag updates above pass only the workflow id.
                int organizationId = _userPermissionsTransaction.GetOrganizationId();
                Validator.Skype.UpdateWorkflowSettings validator =
                    new Validator.Skype.UpdateWorkflowSettings(_userPermissionsTransaction, _skypeWorkflowTransaction);
                // The validator receives the whole general-settings DTO together with the route
                // id, so checks such as name uniqueness happen before any write.
                Common.Validations.Validity validity = validator.Valid(workflowId, skypeWorkflowSettingsDto);

                IHttpActionResult response;
                if (validity.IsValid)
                {
                    // The nullable flags and the strings are copied as they are, with no defaults
                    // applied here. How a null value is treated is left to the transaction.
                    bool? federation = skypeWorkflowSettingsDto.Federation;
                    bool? anonymity = skypeWorkflowSettingsDto.Anonymity;
                    string greetingMessage = skypeWorkflowSettingsDto.GreetingMessageText;
                    string musicOnHold = skypeWorkflowSettingsDto.MusicOnHold;

                    // A single transaction call writes the name, both flags, the greeting text and
                    // the music-on-hold value. Its false return is reported as a 404.
                    if (_skypeWorkflowTransaction.UpdateSkypeWorkflowSettings(organizationId, workflowId, skypeWorkflowSettingsDto.WorkflowName, federation, anonymity, greetingMessage, musicOnHold) == true)
                    {
                        object[] logParams = new object[] { organizationId, workflowId };
                        Log.Info("Skype Workflow settings updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                        response = Ok();
                    }
                    else
                    {
                        response = HttpExceptionResult.NotFound(Request, exceptionTitle, WorkflowExceptionMessages.SKYPE_WORKFLOW_NOT_EXISTS);
                    }
                }
                else
                {
                    // This query expression produces the same sequence of message keys as the
                    // Select calls in the other actions, and they are joined the same way.
                    IEnumerable<string> errorMsg = from err in validity.Errors select err.MessageKey;
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch(Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateSkypeWorkflowSettings", exception);
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/ivr", Name = "UpdateWorkflowIvrSettings")]
        [Audit("SkypeWorkflow", "UpdateWorkflowIvrSettings", "workflowId", "")]
        public HttpResponseMessage UpdateWorkflowIvrSettings(int workflowId, SkypeWorkflowIvrSettingsDto skypeWorkflowIvrDto)
        {
            try
            {
                IHttpActionResult response;
                // The IVR title uses the settings-modification wording rather than the
                // workflow-modification title used by the other update actions.
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_SETTINGS_MODIFICATION_FAILED, "IVR");
                int organisationId = _userPermissionsTransaction.GetOrganizationId();

                Validator.Skype.UpdateWorkflowIvrSettings ivrSettingsValidator =
                    new Validator.Skype.UpdateWorkflowIvrSettings(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // Validates the route id together with the IVR body before any of the three writes
                // below.
                Common.Validations.Validity validity = ivrSettingsValidator.Valid(workflowId, skypeWorkflowIvrDto);

                if (validity.IsValid == true)
                {
                    // Turns the nullable flag into a plain bool, treating null as true: null gives
                    // true, false gives false, and true gives true. Only an explicit false
                    // produces false.
                    bool userMomSettings = skypeWorkflowIvrDto.UseMusicOnHoldSettings == null ? true : skypeWorkflowIvrDto.UseMusicOnHoldSettings == false ? false : true;
                    // Enabled is cast to bool, so it must have a value once validation passes; a
                    // null would throw into the outer catch. The flags are written first, before
                    // the welcome message and music on hold.
                    _skypeWorkflowTransaction.UpdateSkypeWorkflowIvrSettings(workflowId, (bool)skypeWorkflowIvrDto.Enabled, userMomSettings);

                    // The welcome message and music on hold are optional parts of the body. When
                    // one is absent, no call is made for it and this action leaves that part
                    // unchanged.
                    if (skypeWorkflowIvrDto.WelcomeMessage != null)
                    {
                        // Only Message is copied from the nested welcome-message DTO into the API
                        // model.
                        var workflowWelcomeMessage = new Api.Model.WorkflowWelcomeMessage()
                        {
                            Message = skypeWorkflowIvrDto.WelcomeMessage.Message
                        };

                        _skypeWorkflowTransaction.UpdateSkypeWorkflowWelcomeMessage(workflowId, workflowWelcomeMessage);
                    }

                    if (skypeWorkflowIvrDto.MusicOnHold != null)
                    {
                        // Only MOHPlayType is copied here. The music-on-hold action further down
                        // maps its whole DTO with AutoMapper instead.
                        var workflowMusicOnHold = new Api.Model.WorkflowMusicOnHold()
                        {
                            MOHPlayType = skypeWorkflowIvrDto.MusicOnHold.MOHPlayType
                        };

                        // The updates are separate calls made in order. If a later one throws, the
                        // earlier ones have already been issued and the exception reaches the
                        // outer catch.
                        _skypeWorkflowTransaction.UpdateSkypeWorkflowMusicOnHold(workflowId, workflowMusicOnHold);
                    }
                    
                    // The organization id is read again for the log line, separately from
                    // organisationId above.
                    int orgId = _userPermissionsTransaction.GetOrganizationId();
                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("SkypeWorkflow Ivr Settings updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                    response = Ok();
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowIvrSettings", exception);
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Audit("SkypeWorkflow", "GetWorkflowIvrSettings", "workflowId", "")]
        [Route("{workflowId:int:min(1)}/ivr", Name = "GetWorkflowIvrSettings")]
        [HttpGet]
        public HttpResponseMessage GetWorkflowIvrSettings(int workflowId)
        {
           // Declared outside the try, but it is assigned and executed only inside it.
           IHttpActionResult response;
           
           try
            {
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_SETTINGS_RETRIVAL_FAILED, "IVR");

                Validator.Skype.GetWorkflowIvrSettings ivrSettingsValidator =
                    new Validator.Skype.GetWorkflowIvrSettings(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // Only the route id is validated before the several reads below.
                Common.Validations.Validity validity = ivrSettingsValidator.Valid(workflowId);

                if (validity.IsValid == true)
                {
                    int orgId = _userPermissionsTransaction.GetOrganizationId();

                    // The response is assembled from several separate reads. Each part stays at
                    // its default when the matching read returns null.
                    WorkflowIvrSettings results = new WorkflowIvrSettings();
                    var welcomeMessage = _skypeWorkflowTransaction.GetWorkflowWelcomeMessage(workflowId);
                    
                    if (welcomeMessage != null)
                    {
                        results.WelcomeMessage = Mapper.Map<WorkflowWelcomeMessageDto>(welcomeMessage);
                    }
                    
                    var musicOnHold = _skypeWorkflowTransaction.GetWorkflowMusicOnHoldSettings(workflowId);
                    if (musicOnHold != null)
                    {
                        results.MusicOnHold = Mapper.Map<WorkflowMusicOnHoldDto>(musicOnHold);
                        // UseMusicOnHoldSettings comes from the music-on-hold record, so it stays
                        // at its default when no such record exists.
                        results.UseMusicOnHoldSettings = musicOnHold.UseMusicOnHoldSettings;
                    }

                    // Assigned whatever the transaction returns, with no null check, unlike the
                    // other parts.
                    results.Enabled = _skypeWorkflowTransaction.GetSkypeWorkflowIvrSettings(workflowId);

                    var menuOptions = _skypeWorkflowTransaction.GetWorkflowIvrMenuOptions(workflowId);
                    
                    if (menuOptions != null)
                    {
                        // The menu options are mapped as a whole collection to
                        // WorkflowMenuOptionDto items.
                        results.MenuOptions = Mapper.Map<IEnumerable<WorkflowMenuOptionDto>>(menuOptions);
                    }

                    // Returns 200 with the composed settings, even when every optional part was
                    // missing.
                    response = Ok(results);

                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("SkypeWorkflow IVR Settings retrieved (organizationId: {0}, skypeWorkflowId: {1})", logParams);
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in GetWorkflowIvrSettings", exception);
                throw;
            }
        }

        /// <summary>
        /// Update manager settings for skype workflow.
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="skypeWorkflowSettingsDto">Managers</param>
        /// <returns></returns>
        /// <remarks>
        /// PUT/skype/workflows/{workflowId}/manager
        /// Sample JSON
        /// {
        ///  "Managers":[
        ///   {"Id":320,"Sid":"86e77032-0309-4a00-aa71-2164fdc3a330"},
        ///   {"Id":321,"Sid":"c6db227e-db03-42bf-8c60-0ff962eac296"},
        ///   {"Id":319,"Sid":"37c7e03a-0024-46e1-ab26-80c821caf9f3"}
        ///  ]
        /// }
        /// </remarks>
        /// <response code="200">Manager settings updated.</response>
        /// <response code="400">
        /// <code>UserNotExists</code>
        /// One of the user(s) equivalent to the managerIds does not exists.
        /// </response>
        /// <response code="400">
        /// <code>UsersInvalid</code>
        /// Invalid users (users marked as 'Pending delete' belongs to the given managerIds).
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/manager", Name = "UpdateSkypeWorkflowManager")]
        [Audit("SkypeWorkflow", "UpdateSkypeWorkflowManager", "workflowId", "")]
        public HttpResponseMessage UpdateSkypeWorkflowManager(int workflowId, SkypeWorkflowManagersSettingsDto skypeWorkflowSettingsDto)
        {
            try
            {
                string exceptionTitle = String.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Skype Workflow Manager");
                int organizationId = _userPermissionsTransaction.GetOrganizationId();

                IHttpActionResult response;
                // The manager validator also gets the line URI transaction, so checks on the
                // listed users can consult line data before the update.
                UpdateWorkflowManagerSettings validator = new UpdateWorkflowManagerSettings(_userPermissionsTransaction, _skypeWorkflowTransaction, _lineUriTransaction);

                Common.Validations.Validity validity = validator.Valid(workflowId, skypeWorkflowSettingsDto);

                if (validity.IsValid)
                {                    
                    // Only the Id of each manager is sent to the transaction, and the Sid values
                    // in the body are not forwarded. Managers must not be null once validation
                    // passes, because Select on null throws into the outer catch.
                    _skypeWorkflowTransaction.UpdateSkypeWorkflowManagerSettings(organizationId, workflowId, skypeWorkflowSettingsDto.Managers.Select(sip => sip.Id).ToArray());

                    // The manager ids are joined with '|' for the log in request order. For
                    // example, managers 320, 321 and 319 are logged as "320|321|319".
                    object[] logParams = new object[] { organizationId, workflowId, string.Join("|", skypeWorkflowSettingsDto.Managers.Select(x => x.Id.ToString()).ToArray()) };
                    Log.Info("Skype Workflow managers updated (organizationId: {0}, workflowId: {1}, managerIds: {2})", logParams);

                    response = Ok();
                }
                else
                {
                    IEnumerable<string> errorMsg = from err in validity.Errors select err.MessageKey;
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;

            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateSkypeWorkflowManager", exception);
                throw;
            }
        }

        /// <summary>
        /// Update music on hold settings. MOH Play type values (Greeting = 0, BeforeQueueGreeting = 1, AfterQueueGreeting = 2, Both = 3, Silence = 4).
        /// </summary>
        /// <param name="workflowId"></param>
        /// <param name="skypeWorkflowMusciOnHoldSettingsDto">MOHPlayType.</param>
        /// <returns></returns>
        /// <remarks>
        /// PUT /skype/workflows/{workflowId}/music-on-hold
        /// { 
        /// "MOHPlayType":1,
        /// "useMusicOnHoldSettings":true
        /// }
        /// </remarks>
        /// <response code="200">Music on hold settings updated.</response>
        /// <response code="400">
        /// <code>InvalidMOHPlayType</code>
        /// MOH Play type invalid.
        /// </response>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Audit("SkypeWorkflow", "UpdateWorkflowMusicOnHoldSettings", "workflowId", "")]
        [Route("{workflowId:int:min(1)}/music-on-hold", Name = "UpdateWorkflowMusicOnHoldSettings")]
        [HttpPut]
        public HttpResponseMessage UpdateWorkflowMusicOnHoldSettings(int workflowId, SkypeWorkflowMusicOnHoldSettingsDto skypeWorkflowMusciOnHoldSettingsDto)
        {
            IHttpActionResult response;
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Music on hold");
                // Read at the start but not used later. The log line fetches the id again further
                // down.
                var organizationId = _userPermissionsTransaction.GetOrganizationId();

                Validator.Skype.UpdateWorkflowMusicOnHold ivrSettingsValidator =
                    new Validator.Skype.UpdateWorkflowMusicOnHold(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // Valid must run before the writes below, because it sets UserMomSettings on the
                // validator, which the first write reads.
                Common.Validations.Validity validity = ivrSettingsValidator.Valid(workflowId, skypeWorkflowMusciOnHoldSettingsDto);
                
                if (validity.IsValid)
                {
                    // Passes null as the enabled argument together with the UserMomSettings value
                    // that Valid computed, and then writes the music-on-hold record. The two calls
                    // run in this order, and a failure in the second leaves the first already
                    // issued.
                    _skypeWorkflowTransaction.UpdateSkypeWorkflowIvrSettings(workflowId, null, ivrSettingsValidator.UserMomSettings);

                    // The whole DTO is mapped with AutoMapper here, unlike the IVR action, which
                    // builds the model from MOHPlayType alone.
                    Api.Model.WorkflowMusicOnHold momSettingsProxy = Mapper.Map<Api.Model.WorkflowMusicOnHold>(skypeWorkflowMusciOnHoldSettingsDto);
                    _skypeWorkflowTransaction.UpdateSkypeWorkflowMusicOnHold(workflowId, momSettingsProxy);                  
                    
                    int orgId = _userPermissionsTransaction.GetOrganizationId();
                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("Skype Workflow music on hold settings updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                    response = Ok();
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowMusicOnHoldSettings", exception);
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), HttpPut]
        [Route("{workflowId:int:min(1)}/welcome-message", Name = "UpdateWorkflowWelcomeMessageSettings")]
        public HttpResponseMessage UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsDto inputDto)
        {
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED, "Welcome message");
                var organizationId = _userPermissionsTransaction.GetOrganizationId();

                Validator.Skype.UpdateWorkflowWelcomeMessage updateSkypeWorkflowWelcomeMessage =
                    new Validator.Skype.UpdateWorkflowWelcomeMessage(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // The workflow id in the route decides which workflow is updated.
                inputDto.WorkflowId = Convert.ToInt32(ControllerContext.RouteData.Values["workflowId"]);

                // Validates the route-derived id together with the nested welcome message. A null
                // inputDto would already have thrown when the id was assigned.
                Common.Validations.Validity validity = updateSkypeWorkflowWelcomeMessage.Valid(inputDto.WorkflowId, inputDto.WelcomeMessage);

                IHttpActionResult response;
                if (validity.IsValid)
                {
                    // Only the nested WelcomeMessage is mapped and written; the rest of inputDto
                    // is used only for its id.
                    var workflowWelcomeMessage = Mapper.Map<Api.Model.WorkflowWelcomeMessage>(inputDto.WelcomeMessage);
                    _skypeWorkflowTransaction.UpdateSkypeWorkflowWelcomeMessage(inputDto.WorkflowId, workflowWelcomeMessage);

                    int orgId = _userPermissionsTransaction.GetOrganizationId();
                    object[] logParams = new object[] { orgId, inputDto.WorkflowId };
                    Log.Info("Skype Workflow welcome message updated (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                    response = Ok();
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in UpdateWorkflowWelcomeMessageSettings", exception);
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining), HttpGet]
        [Route("{workflowId:int:min(1)}/welcome-message", Name = "GetWorkflowWelcomeMessageSettings")]
        public HttpResponseMessage GetWorkflowWelcomeMessageSettings(int workflowId)
        {
            try
            {
                string exceptionTitle = string.Format(WorkflowExceptionMessages.EXCEPTION_TITLE_WORKFLOW_SETTINGS_RETRIVAL_FAILED, "Welcome message");
                var organizationId = _userPermissionsTransaction.GetOrganizationId();

                IHttpActionResult response;

                Validator.Skype.GetWorkflowWelcomeMessage getWelcomeMessageValidator =
                    new Validator.Skype.GetWorkflowWelcomeMessage(_userPermissionsTransaction, _skypeWorkflowTransaction);

                // Validates the id before the read, which is how a missing workflow is reported
                // here instead of a null check on the result.
                Common.Validations.Validity validity = getWelcomeMessageValidator.Valid(workflowId);
                
                if (validity.IsValid)
                {  
                    // The transaction's welcome-message model is kept as it is, without mapping it
                    // to a DTO.
                    var welcomeMessageSettings = _skypeWorkflowTransaction.GetWorkflowWelcomeMessage(workflowId);     

                    int orgId = _userPermissionsTransaction.GetOrganizationId();
                    object[] logParams = new object[] { orgId, workflowId };
                    Log.Info("Skype Workflow WelcomeMessage Settings retrieved (organizationId: {0}, skypeWorkflowId: {1})", logParams);

                    // Returns the transaction's model object directly rather than a DTO. If the
                    // read returns null, the 200 response carries null content.
                    response = Ok(welcomeMessageSettings);
                }
                else
                {
                    var errorMsg = validity.Errors.Select(e => e.MessageKey);
                    response = HttpExceptionResult.BadRequest(Request, exceptionTitle, string.Join(",", errorMsg));
                }

                return response.ExecuteAsync(new System.Threading.CancellationToken()).Result;
            }
            catch (Exception exception)
            {
                Log.Error("Hosted Communications API Exception in GetWorkflowWelcomeMessageSettings", exception);
                throw;
            }
        }
    }

}
