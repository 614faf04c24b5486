using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Factories;
using BRARENEX.Workflow.Apis.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Transactions.Exchange.Args;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Queue.Args;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Journal Rule Entity Controller
    /// </summary>
    [ValidateRights]
    [RoutePrefix("exchange/organizations")]
    public class ExchangeJournalRuleController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IExchangeJournalRuleTransaction _exchangeJournalRuleTransaction;
        private readonly IOrganizationTransaction _orgTransaction;
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;


        /// <summary>
        /// ExchangeJournalRule Controller Constructor
        /// </summary>        
        /// <param name="exchangeJournalRuleTransaction">Exchange Journal Rule Transaction</param>
        /// <param name="userPermTransaction">User Permissions Transaction</param>
        /// <param name="orgTransaction">Org Transaction</param>
        /// <param name="queuedOperationTransaction">Queued Operation Transaction</param>
        public ExchangeJournalRuleController(IExchangeJournalRuleTransaction exchangeJournalRuleTransaction, IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction, IQueuedOperationTransaction queuedOperationTransaction)
        {
            _exchangeJournalRuleTransaction = exchangeJournalRuleTransaction;
            _userPermTransaction = userPermTransaction;
            _orgTransaction = orgTransaction;
            _queuedOperationTransaction = queuedOperationTransaction;
        }
                
        
        /// <summary>
        /// Create a new exchange journal rule
        /// </summary>
        /// <remarks>
        /// Add a new exchange journal rule. 
        /// The account and organization associated with the API key used to call
        /// this method should be the owner of the exchange journal rule created.
        /// </remarks>   
        /// <param name="organizationId">Organization Id</param>     
        /// <param name="input">Exchange journal rule to create</param>        
        /// <returns>Exchange journal rule created with id field populated</returns>
        /// <response code="201">Action is successfull.</response>
        /// <response code="400">Bad Request</response>   
        /// <response code="401">Unauthorized</response>               
        [HttpPost]
        [Route("{organizationId:int:min(1)}/journal-rules")]
        [ValidateModel]
        [Audit("ExchangeJournalRule", "AddJournalRule", "", "input.JournalingMailbox")]
        public HttpResponseMessage AddExchangeJournalRule(int organizationId, ExchangeJournalRuleDto input)
        {
            // A body that cannot be bound arrives as null; reject it before any lookup so the
            // mapping below never sees null.
            if (input == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Input are required");

            // The organization is loaded before the rights check because its
            // CurrentExchangeServerId is needed later to route the queued operation. A missing
            // organization answers 400, not 404.
            var org = _orgTransaction.GetOrganization(new GetOrganizationArgsDto { OrganizationId = organizationId });
            if (org == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization not found");

            // A user without rights on this organization gets 400 with the permission-denied text
            // rather than 401, even though the class also carries ValidateRights.
            if (!_userPermTransaction.UserOrganizationIsValid(ApiUserId, organizationId))
                return Request.CreateResponse(HttpStatusCode.BadRequest, ResourceResponse.PermissionDenied);

            var addParam = Mapper.Map<AddExchangeJournalRuleArgsDto>(input);
            addParam.OrganizationId = organizationId;
            addParam.ApiUserId = ApiUserId;
            // With IncludeAllInboundMails every command type is switched on and the mapped
            // Exclusions, or null when none were sent, are handed to SetUnCondionol; otherwise the
            // builder's default output is used and Exclusions are ignored.
            addParam.CommandTypes = input.IncludeAllInboundMails ? 
                new TransactionCommandBuilder().EnableAll().
                SetUnCondionol(input.Exclusions == null ? null : input.Exclusions.Select(Mapper.Map<TransactionCommandArgsDto>).ToList()).Build() :
                new TransactionCommandBuilder().Build();

            // A null result from the transaction is treated as a failed store and answered with
            // 500; nothing is queued in that case.
            var res = _exchangeJournalRuleTransaction.AddJournalRule(addParam);
            if (res == null)
                return Request.CreateResponse(HttpStatusCode.InternalServerError);

            // Queue a server update only when the new rule starts enabled; a disabled rule is only
            // stored, and the server is not told until it is switched on through the
            // enable-disable endpoint.
            if (addParam.IsEnabled)
            {
                // The queued arguments carry the organization id and the id of the stored rule, so
                // the queue worker reads the saved rule rather than this request body.
                _queuedOperationTransaction.Add(new AddQueuedOperationArgs
                {
                    OrganizationId = organizationId,
                    QueueCommand = QueuedCommands.UpdateJournalRule,
                    ExchangeServerId = org.CurrentExchangeServerId,
                    Arguments = new
                    {
                        JournalingOrganizationId = organizationId,
                        TransactionCommandId = res.Id
                    }
                });
            }

            return Request.CreateResponse(HttpStatusCode.Created, Mapper.Map<ExchangeJournalRuleDto>(res));
        }

        /// <summary>
        /// Get all exchange journal rules paginated
        /// </summary>
        /// <remarks>
        /// Get all exchange journal rules paginated. Optional parameter organizationId
        /// can be passed to filter results by specific organization.
        /// The account and organization associated with the API key used to call
        /// this method can only access certain exchange journal rules.
        /// </remarks>    
        /// <param name="searchDto">ExchangeJournalRule paginated query</param>
        /// <returns></returns>
        /// <response code="200">Action is successfull.</response>
        /// <response code="400">Bad Request</response>  
        /// <response code="401">Unauthorized</response>
        /// <response code="500">Internal Server Error</response>        
        [HttpGet]
        [Route("journal-rules")]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeJournalRules([FromUri] ExchangeJournalRuleSearchDto searchDto)
        {
            // The caller's id is set after mapping so any ApiUserId in the query string is
            // overwritten; which rules come back for that user is decided inside the transaction.
            var searchParams = Mapper.Map<GetAllExchangeJournalRulePagedArgsDto>(searchDto ?? new ExchangeJournalRuleSearchDto());
            searchParams.ApiUserId = ApiUserId;
            var pagedModel = _exchangeJournalRuleTransaction.GetAllExchangeJournalRule(searchParams);
            // A null page means the query failed, so 500 is returned rather than an empty set.
            if (pagedModel == null)
            {
                return Request.CreateResponse(HttpStatusCode.InternalServerError);
            }

            // Page and count values are copied as they come from the transaction; only the items
            // are mapped to DTOs.
            var res = new PaginationSet<ExchangeJournalRuleDto>
            {
                Page = pagedModel.Page,
                TotalCount = pagedModel.TotalCount,
                TotalPages = pagedModel.TotalPages,
                Items = Mapper.Map<IEnumerable<ExchangeJournalRuleDto>>(pagedModel.Items)
            };
            return Request.CreateResponse(HttpStatusCode.OK, res);
        }

        /// <summary>
        /// Delete the exchange journal rule associated with the organization
        /// </summary>        
        /// <param name="organizationId">Organization Id</param>
        /// <returns></returns>
        /// <response code="200">Action is successfull.</response>
        /// <response code="400">Bad Request</response>  
        /// <response code="401">Unauthorized</response>
        /// <response code="500">Internal Server Error</response>        
        [HttpDelete]
        [Route("{organizationId:int:min(1)}/journal-rules")]
        [ValidateModel]
        [Audit("ExchangeJournalRule", "DeleteExchangeJournalRule", "organizationId", "")]
        public HttpResponseMessage DeleteExchangeJournalRule(int organizationId)
        {
            // Delete uses the same existence and rights checks as add, in the same order.
            var org = _orgTransaction.GetOrganization(new GetOrganizationArgsDto { OrganizationId = organizationId });
            if (org == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization not found");

            if (!_userPermTransaction.UserOrganizationIsValid(ApiUserId, organizationId))
                return Request.CreateResponse(HttpStatusCode.BadRequest, ResourceResponse.PermissionDenied);

            // Only the organization and user ids are passed, so the delete acts on the
            // organization's rule as a whole rather than on a rule id.
            var delParam = new GetExchangeJournalRuleArgsDto
            {
                OrganizationId = organizationId,
                ApiUserId = ApiUserId
            };

            // No queued operation follows the delete; only the stored rule is affected here.
            var res = _exchangeJournalRuleTransaction.DeleteExchangeJournalRule(delParam);
            if (res == null)
                return Request.CreateResponse(HttpStatusCode.InternalServerError);

            return Request.CreateResponse(HttpStatusCode.OK, "ok");
        }

        /// <summary>
        /// Enable or disable the rule
        /// </summary>        
        /// <param name="organizationId">Organization Id</param>
        /// <param name="input">Exchange Journal Rule Dto</param>
        /// <returns></returns>
        /// <response code="200">Action is successfull.</response>
        /// <response code="400">Bad Request</response>  
        /// <response code="401">Unauthorized</response>
        /// <response code="500">Internal Server Error</response>        
        [HttpPut]
        [Route("{organizationId:int:min(1)}/journal-rules/enable-disable")]
        [ValidateModel]
        [Audit("ExchangeJournalRule", "EnableDisableExchangeJournalRule", "organizationId", "")]
        public HttpResponseMessage EnableDisableExchangeJournalRule(int organizationId, ExchangeJournalRuleEnableDisableDto input)
        {
            if (input == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Input are required");

            var org = _orgTransaction.GetOrganization(new GetOrganizationArgsDto { OrganizationId = organizationId });
            if (org == null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, "Organization not found");

            if (!_userPermTransaction.UserOrganizationIsValid(ApiUserId, organizationId))
                return Request.CreateResponse(HttpStatusCode.BadRequest, ResourceResponse.PermissionDenied);

            // Only IsEnabled is taken from the body; organization and user come from the route and
            // the caller, so a body cannot target another organization.
            var updParams = new UpdateExchangeJournalRuleArgsDto
            {
                OrganizationId = organizationId,
                ApiUserId = ApiUserId,                
                IsEnabled = input.IsEnabled,
            };

            // A null result answers 500 and no server change is queued.
            var res = _exchangeJournalRuleTransaction.UpdateJournalRule(updParams);
            if (res == null)
                return Request.CreateResponse(HttpStatusCode.InternalServerError);

            // Unlike add, a change is always queued here, whether the rule is being switched on or
            // off, so the server picks up both states. The target is the organization's current
            // Exchange server at the time of the call.
            _queuedOperationTransaction.Add(new AddQueuedOperationArgs
            {
                OrganizationId = organizationId,
                QueueCommand = QueuedCommands.UpdateJournalRule,
                ExchangeServerId = org.CurrentExchangeServerId,
                Arguments = new
                {
                    JournalingOrganizationId = organizationId,
                    TransactionCommandId = res.Id
                }
            });

            return Request.CreateResponse(HttpStatusCode.OK, Mapper.Map<ExchangeJournalRuleDto>(res));
        }
    }
}
