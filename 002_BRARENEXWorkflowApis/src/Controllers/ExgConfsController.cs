/*
 * Exposes HTTP endpoints under the exchange prefix for mailbox databases and their pools, public
 * folder mailboxes, ActiveSync and OWA policies, Outlook Anywhere, per-organization sync settings
 * and user policy assignment. Each action collects route, query or body values, sometimes maps a
 * DTO to a provisioning request type with AutoMapper, and calls one of four injected services with
 * ConditionalApiUserId as the first argument. The work runs inside a lambda handed to a base-class
 * wrapper: reads use HandleGetRequest, most writes HandleTransactionsWithTransactionAuditsLog,
 * deletes HandleRequest and organization-setting updates HandlePutRequest. On success the lambdas
 * build 200 with the service result for reads and 204 with no body for writes. The controller
 * keeps no state beyond the injected services.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using BRARENEX.Provisioning.Endpoints.InfraApi.Request.ExgMailBoxesDB;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every route below starts with exchange/, and ValidateRights at class level applies to every
    /// action, whereas ValidateModel is attached only to selected actions.
    /// </summary>
    [RoutePrefix("exchange")]
    [ValidateRights]
    public class ExgConfsController : BaseController
    {
        /// <summary>
        /// Each service serves its own routes: _exchangeTransaction most actions,
        /// _organizationTransaction the organizations-settings routes, _userPermTransaction only
        /// GetUserPolicies and _userTransaction only AssignUserPolicies.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IExgConfTransaction _exchangeTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IUserTransaction _userTransaction;

        /// <summary>
        /// Each service is kept in a readonly field, so an instance uses the same four services for
        /// all of its actions.
        /// </summary>
        public ExgConfsController(IExgConfTransaction exchangeTransaction, IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction organizationTransaction, IUserTransaction userTransaction)
        {
            _userPermTransaction = userPermTransaction;
            _exchangeTransaction = exchangeTransaction;
            _organizationTransaction = organizationTransaction;
            _userTransaction = userTransaction;
        }

        /// <summary>
        /// Two templates share this action: exchange/5/mailbox-databases leaves userId at its
        /// default 0, while exchange/5/mailbox-databases/12 binds userId = 12. The first template
        /// is also used by the POST and PUT actions below, and the HTTP verb selects among them.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/mailbox-databases")]
        [Route("{serverRoleId:int:min(1)}/mailbox-databases/{userId:int:min(0)}")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExgMailBoxesDB([FromUri]ExgMailboxDatabaseSearchDto searchDto, int serverRoleId, int userId = 0)
        {
            // searchDto is bound from the query string, so OrganizationId, filters, sorts and
            // paging arrive as query parameters and are forwarded unchanged, between serverRoleId
            // and userId in the service's argument order.
            return HandleGetRequest(response =>
            {
                var exgMbxdbList = _exchangeTransaction.GetAllExgMailbaoxesDB(ConditionalApiUserId, serverRoleId, searchDto.OrganizationId, userId, searchDto.Filters, searchDto.Sorts, searchDto.Page, searchDto.PageSize);
                response = this.CreateHttpResponse<ExgMailBoxesDBDto>(HttpStatusCode.OK, exgMbxdbList);
                return response;
            });
        }

        /// <summary>
        /// userId must be at least 1 here, unlike the GET above which accepts 0. The Audit
        /// attribute receives userId as its third argument and an empty fourth one, unlike the add
        /// and update actions that name a body property.
        /// </summary>
        [Route("mailbox-databases/{userId:int:min(1)}/assign")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "AssignMailBoxDB2User", "userId", "")]
        public HttpResponseMessage AssignMailBoxDB2User(int userId, AssignExgMailboxDatabasesDto input)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                // AutoMapper's static Mapper turns the DTO into AssignExchangeDatabases; a map
                // must be configured for this pair of types, otherwise Map throws before the
                // service is reached.
                var exgMbxdbInput = Mapper.Map<AssignExchangeDatabases>(input);
                _exchangeTransaction.AssignMailboxDatabasesToUser(ConditionalApiUserId, userId, exgMbxdbInput);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        #region Exchange Mailbox Database

        /// <summary>
        /// Same template as the GET above; POST selects this action. Audit's fourth argument is a
        /// dotted path into the body parameter mailboxDto.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/mailbox-databases")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "AddExgMailboxDatabase", "", "mailboxDto.MailboxDatabaseName")]
        public HttpResponseMessage AddExgMailboxDatabase(int serverRoleId, ExgAddMailboxDatabaseDto mailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                // The creation DTO goes to CreateMailBoxesDB as received, with no AutoMapper step,
                // unlike the update below.
                var mailboxes = _exchangeTransaction.CreateMailBoxesDB(ConditionalApiUserId, serverRoleId, mailboxDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        [Route("{serverRoleId:int:min(1)}/mailbox-databases")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExgConfs", "UpdateExgMailboxDatabase", "", "mailboxDto.MailboxDatabaseName")]
        public HttpResponseMessage UpdateExgMailboxDatabase(int serverRoleId, ExgUpdateMailboxDatabaseDto pfMailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                // The update DTO is mapped to UpdateMailBoxDb first, so the service sees only what
                // the configured map copies into that type.
                var input = Mapper.Map<UpdateMailBoxDb>(pfMailboxDto);
                _exchangeTransaction.UpdateMailBoxesDB(ConditionalApiUserId, serverRoleId, input);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        /// <summary>
        /// The database name is taken from the last path segment as an unconstrained string. This
        /// delete runs through HandleRequest instead of the transaction wrapper used by add and
        /// update, while the Audit attribute still names mailboxDatabaseName.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/mailbox-databases/{mailboxDatabaseName}")]
        [HttpDelete]
        [Audit("ExgConfs", "DeleteExgMailboxDatabase", "", "mailboxDatabaseName")]
        public HttpResponseMessage DeleteExgMailboxDatabase(int serverRoleId, string mailboxDatabaseName)
        {
            return HandleRequest(response =>
            {
                _exchangeTransaction.DeleteMailBoxDB(ConditionalApiUserId, serverRoleId, mailboxDatabaseName);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        #endregion Exchange Mailbox Database

        #region Exchange Public Folder Mailboxes

        /// <summary>
        /// serverRoleId allows 0 on this read, so exchange/0/public-folder-mailboxes matches,
        /// whereas every public folder write below requires at least 1; omitting the userId segment
        /// binds userId = 0.
        /// </summary>
        [Route("{serverRoleId:int:min(0)}/public-folder-mailboxes/{userId:int:min(0)}")]
        [Route("{serverRoleId:int:min(0)}/public-folder-mailboxes")]
        [HttpGet]
        public HttpResponseMessage GetAllExgPfMailBoxes(int serverRoleId,int userId = 0)
        {
            return HandleGetRequest(response =>
            {
                var pfMailboxes = _exchangeTransaction.GetAllExgPublicMailbaoxes(ConditionalApiUserId, serverRoleId,userId);
                response = this.CreateHttpResponse(HttpStatusCode.OK, pfMailboxes);
                return response;
            });
        }

        [Route("{serverRoleId:int:min(1)}/public-folder-mailboxes")]
        [HttpPost]
        [Audit("ExgConfs", "AddExgPfMailBox", "", "pfMailboxDto.PfMailboxName")]
        [ValidateModel]
        public HttpResponseMessage AddExgPfMailBox(int serverRoleId, ExchangePfMailboxDto pfMailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                // As with mailbox database creation, the DTO goes to CreatePublicMailBox without
                // mapping and the response is 204.
                var mailboxes = _exchangeTransaction.CreatePublicMailBox(ConditionalApiUserId, serverRoleId, pfMailboxDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        [Route("{serverRoleId:int:min(1)}/public-folder-mailboxes")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExgConfs", "UpdateExgPfMailBox", "", "pfMailboxDto.PfMailboxName")]
        public HttpResponseMessage UpdateExgPfMailBox(int serverRoleId, UpdateExchangePfMailboxDto pfMailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
           {
               // Unlike the mailbox database update, the public folder update DTO is passed
               // straight to the service without AutoMapper.
               _exchangeTransaction.UpdatePublicMailBox(ConditionalApiUserId, serverRoleId, pfMailboxDto);
               return response = Request.CreateResponse(HttpStatusCode.NoContent);

           });
        }

        [Route("{serverRoleId:int:min(1)}/public-folder-mailboxes/{pfMailboxName}")]
        [HttpDelete]
        [Audit("ExgConfs", "DeleteExgPfMailBox", "", "pfMailboxName")]
        public HttpResponseMessage DeleteExgPfMailBox(int serverRoleId, string pfMailboxName)
        {
            // Deletes by the name in the path and returns 204, through HandleRequest like the
            // other deletes.
            return HandleRequest(response =>
            {
                _exchangeTransaction.DeletePublicMailBox(ConditionalApiUserId, serverRoleId, pfMailboxName);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);

            }); }

        /// <summary>
        /// The literal assign segment and the PUT verb keep this apart from DeleteExgPfMailBox,
        /// whose template only answers DELETE. Unlike the add and update actions, there is no
        /// ValidateModel attribute, and Audit gets empty third and fourth arguments.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/public-folder-mailboxes/assign")]
        [HttpPut]
        [Audit("ExgConfs", "AssignExgPfMailBoxes", "", "")]
        public HttpResponseMessage AssignExgPfMailBoxes(int serverRoleId, AssignExchangePfMailboxDto pfMailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                // The DTO is mapped to AssignPfMailBoxUsers and handed to
                // PublicMailboxPermissions.
                var input = Mapper.Map<AssignPfMailBoxUsers>(pfMailboxDto);
                _exchangeTransaction.PublicMailboxPermissions(ConditionalApiUserId, serverRoleId, input);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }


        [Route("{serverRoleId:int:min(1)}/activesync-policies")]
        [HttpGet]
        public HttpResponseMessage ActiveSyncPolicies([FromUri]PolicySearchDto policySearchDetails)
        {
            // FromUri fills policySearchDetails from route values and the query string, so the
            // service takes the server role from policySearchDetails.ServerRoleId instead of from
            // a separate parameter.
            return HandleGetRequest(response =>
            {
                var policies = _exchangeTransaction.GetAllPolicies(ConditionalApiUserId, policySearchDetails.ServerRoleId, policySearchDetails.Filters,
                    policySearchDetails.Sorts, policySearchDetails.Page, policySearchDetails.PageSize);
                response = CreateHttpResponse(HttpStatusCode.OK, policies);
                return response;
            });
        }

        /// <summary>
        /// POST here and PUT below share the template and the ActiveSyncPolicyDto type; only the
        /// verb decides between create and update.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/activesync-policies")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "AddActiveSyncPolicy", "", "policyDto.Name")]
        public HttpResponseMessage AddActiveSyncPolicy(int serverRoleId, ActiveSyncPolicyDto policyDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                _exchangeTransaction.CreateActiveSyncPolicy(ConditionalApiUserId,serverRoleId, policyDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        [Route("{serverRoleId:int:min(1)}/activesync-policies")]
        [HttpPut]
        [ValidateModel]
        [Audit("ExgConfs", "UpdateActiveSyncPolicy", "", "policyDto.Name")]
        public HttpResponseMessage UpdateActiveSyncPolicy(int serverRoleId, ActiveSyncPolicyDto policyDto)
        {
          return  HandleTransactionsWithTransactionAuditsLog(response =>
                       {
                           _exchangeTransaction.UpdateActiveSyncPolicy(ConditionalApiUserId, serverRoleId, policyDto);
                           return response = Request.CreateResponse(HttpStatusCode.NoContent);
                       });
        }

        /// <summary>
        /// set-default is a literal segment, and the activesync-policies/{policyName} template
        /// answers only GET and DELETE, so a PUT to this path reaches only this action.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/activesync-policies/set-default")]
        [HttpPut]
        [Audit("ExgConfs", "SetDefaultActiveSyncPolicy", "", "policyDto.Name")]
        [ValidateModel]
        public HttpResponseMessage SetDefaultActiveSyncPolicy(int serverRoleId, DefaultExchangePolicyDto policyDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
          {
              _exchangeTransaction.SetActiveSyncPolicyAsDefault(ConditionalApiUserId, serverRoleId, policyDto);
              return response = Request.CreateResponse(HttpStatusCode.NoContent);
          });
        }

        [Route("{serverRoleId:int:min(1)}/activesync-policies/{policyName}")]
        [HttpDelete]
        [Audit("ExgConfs", "DeleteActiveSyncPolicy", "", "policyName")]
        public HttpResponseMessage DeleteActiveSyncPolicy(int serverRoleId, string policyName)
        {
           // The 204 response is built in a local instead of assigning the lambda parameter; the
           // returned result is the same.
           return HandleRequest(response =>
           {
               _exchangeTransaction.DeleteActiveSyncPolicy(ConditionalApiUserId, serverRoleId, policyName);
               var response1 = Request.CreateResponse(HttpStatusCode.NoContent);
               return response1;
           });
        }

        /// <summary>
        /// Shares its template with DeleteActiveSyncPolicy; GET selects this action, which returns
        /// the single policy named in the path.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/activesync-policies/{policyName}")]
        [HttpGet]
        public HttpResponseMessage GetActiveSyncPolicy(int serverRoleId, string policyName)
        {
            return HandleGetRequest(response =>
            {
                var policy = _exchangeTransaction.GetActiveSyncPolicy(ConditionalApiUserId, serverRoleId, policyName);
                response = CreateHttpResponse(HttpStatusCode.OK, policy);
                return response;
            });
        }

        #endregion Exchange Public Folder Mailboxes

        /// <summary>
        /// Without the casServer segment the parameter keeps its default empty string, so the
        /// service receives "" rather than null; exchange/5/outlook-anywhere/CAS01 passes "CAS01".
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/outlook-anywhere")]
        [Route("{serverRoleId:int:min(1)}/outlook-anywhere/{casServer}")]
        [HttpGet]
        public HttpResponseMessage GetOutlookAnywhereServers(int serverRoleId,string casServer="")
        {
            return HandleGetRequest(response =>
            {
                var servers = _exchangeTransaction.GetAllOutlookAnywhareServers(ConditionalApiUserId, serverRoleId,casServer);
                response = CreateHttpResponse(HttpStatusCode.OK, servers);
                return response;
            });
        }

        /// <summary>
        /// No ValidateModel here; the body DTO reaches UpdateOutlookAnywhare unmapped, and the
        /// audit value is read from outlookAnywhr.HostName.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/outlook-anywhere")]
        [HttpPut]
        [Audit("ExgConfs", "UpdateOutlookAnywhere", "", "outlookAnywhr.HostName")]
        public HttpResponseMessage UpdateOutlookAnywhere(int serverRoleId,OutlookAnywhrDto outlookAnywhr)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                _exchangeTransaction.UpdateOutlookAnywhare(ConditionalApiUserId, serverRoleId, outlookAnywhr);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }




        /// <summary>
        /// The organizations-settings routes carry no serverRoleId and go to
        /// _organizationTransaction; the list forwards only filters, sorts and paging from the
        /// query string.
        /// </summary>
        [Route("organizations-settings")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangeOrganizations([FromUri]OrganizationSyncSearchDto orgSearch)
        {
            return HandleGetRequest(response =>
            {
                var organizations = _organizationTransaction.GetExchangeOrganizationSettings(ConditionalApiUserId,
                    orgSearch.Filters, orgSearch.Sorts, orgSearch.Page, orgSearch.PageSize);
                response = this.CreateHttpResponse<object>(HttpStatusCode.OK, organizations);
                return response;
            });
        }

        /// <summary>
        /// The route name lets URLs to this action be generated with
        /// Url.Link("GetOrganizationSyncDetails", ...). organizationId may be 0 here, although the
        /// PUT routes below require at least 1.
        /// </summary>
        [Route("organizations-settings/{organizationId:int:min(0)}", Name = "GetOrganizationSyncDetails")]
        [HttpGet]
        public HttpResponseMessage GetOrganizationSyncDetails(int organizationId)
        {
            return HandleGetRequest(response =>
            {
                var org = _organizationTransaction.GetExchangeOrganizationSyncDetails(ConditionalApiUserId, organizationId);
                response = this.CreateHttpResponse<object>(HttpStatusCode.OK, org);
                return response;
            });
        }

        /// <summary>
        /// This action and the next three use HandlePutRequest instead of the transaction audit
        /// wrapper, and each passes the path's organizationId to the service.
        /// </summary>
        [Route("organizations-settings/{organizationId:int:min(1)}")]
        [HttpPut]
        [Audit("ExgConfs", "SaveSyncMailboxDatabase", "organizationId", "input.MailboxDatabaseName")]
        public HttpResponseMessage SaveSyncMailboxDatabase(int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            return HandlePutRequest(response =>
            {
                _organizationTransaction.UpdateExchangeOrganizationSyncDetails(ConditionalApiUserId, organizationId, input);
                response = Request.CreateResponse(HttpStatusCode.NoContent);
                return response;
            });
        }

        /// <summary>
        /// Takes the same ExgUpdateOrganizationADSyncDto as the save and AD-sync actions; the three
        /// are told apart only by path suffix and by the service method they call.
        /// </summary>
        [Route("organizations-settings/{organizationId:int:min(1)}/resource-sync")]
        [HttpPut]
        [Audit("ExgConfs", "UpdateResourceSyncStatus", "organizationId", "")]
        public HttpResponseMessage UpdateResourceSyncStatus(int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            return HandlePutRequest(response =>
            {
                _organizationTransaction.UpdateResourceSyncStatus(ConditionalApiUserId, organizationId, input);
                response = Request.CreateResponse(HttpStatusCode.NoContent);
                return response;
            });
        }

        [Route("organizations-settings/{organizationId:int:min(1)}/ad-sync")]
        [HttpPut]
        [Audit("ExgConfs", "UpdateADSyncStatus", "organizationId", "")]
        public HttpResponseMessage UpdateADSyncStatus(int organizationId, ExgUpdateOrganizationADSyncDto input)
        {
            return HandlePutRequest(response =>
            {
                _organizationTransaction.UpdateADSyncStatus(ConditionalApiUserId, organizationId, input);
                response = Request.CreateResponse(HttpStatusCode.NoContent);
                return response;
            });
        }

        /// <summary>
        /// No body: the path's organization id and the caller id are the only inputs.
        /// </summary>
        [Route("organizations-settings/{organizationId:int:min(1)}/mailboxdb-sync")]
        [HttpPut]
        [Audit("ExgConfs", "UpdateMailboxDatabaseName", "organizationId", "")]
        public HttpResponseMessage UpdateMailboxDatabaseName(int organizationId)
        {
            return HandlePutRequest(response =>
            {
                _organizationTransaction.UpdateMailboxDatabaseName(ConditionalApiUserId, organizationId);
                response = Request.CreateResponse(HttpStatusCode.NoContent);
                return response;
            });
        }
        #region Owa Mailbox Policy

        /// <summary>
        /// FromUri on a simple int adds nothing, since Web API already binds simple types from the
        /// route; the service gets the role id with no filters or paging.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/owa-policies")]
        [HttpGet]
        public HttpResponseMessage GetOWAMailboxPolicies([FromUri]int serverRoleId)
        {
            return HandleGetRequest(response =>
            {
                var policies = _exchangeTransaction.GetAllOwaMailPolicies(ConditionalApiUserId, serverRoleId);
                response = this.CreateHttpResponse<OwaMailboxPolicyDto>(HttpStatusCode.OK, policies);
                return response;
            });
        }

        /// <summary>
        /// userId comes before the user-policies literal, unlike the serverRoleId-first routes:
        /// exchange/12/user-policies/5 binds userId = 12 and serverRoleId = 5.
        /// </summary>
        [Route("{userId:int:min(1)}/user-policies/{serverRoleId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetUserPolicies([FromUri]int userId, int serverRoleId)
        {
            return HandleGetRequest(response =>
            {
                var policies = _userPermTransaction.GetUserExchangePolicies(ConditionalApiUserId, userId,serverRoleId);
                response = this.CreateHttpResponse(HttpStatusCode.OK, policies);
                return response;
            });
        }

        /// <summary>
        /// Assignment goes through _userTransaction, a different service from the read above, which
        /// uses _userPermTransaction.
        /// </summary>
        [Route("{userId:int:min(1)}/user-policies")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "AssignUserPolicies", "", "policyDto.Name")]
        public HttpResponseMessage AssignUserPolicies(int userId, UserPoliciesDto policyDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                _userTransaction.AssignExchangePolicies(ConditionalApiUserId, userId, policyDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        #endregion Owa Mailbox Policy

        #region Exchange MailboxDatabase Pools
        /// <summary>
        /// serverRoleId accepts 0 on both pool reads, while pool creation and update require at
        /// least 1; searchDto supplies organization, filters, sorts and paging from the query
        /// string.
        /// </summary>
        [Route("{serverRoleId:int:min(0)}/mailbox-db-pools")]
        [HttpGet]
        public HttpResponseMessage GetAllExgMailBoxesDBPools([FromUri]int serverRoleId,[FromUri]ExgMailboxDatabasePoolSearchDto searchDto)
        {
            return HandleGetRequest(response =>
            {
                var exgMbxdbpoolList = _exchangeTransaction.GetAllExgMailbaoxesDBPools(ConditionalApiUserId, serverRoleId, searchDto.OrganizationId, searchDto.Filters, searchDto.Sorts, searchDto.Page, searchDto.PageSize);
                response = this.CreateHttpResponse<ExgMailBoxesDBPoolsDto>(HttpStatusCode.OK, exgMbxdbpoolList);
                return response;
            });
        }

        [Route("{serverRoleId:int:min(0)}/mailbox-db-pools/{mailboxDatabasePoolId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetExgMailBoxesDBPool([FromUri]int serverRoleId, [FromUri]int mailboxDatabasePoolid, [FromUri]ExgMailboxDatabasePoolSearchDto searchDto)
        {
            return HandleGetRequest(response =>
            {
                // The service takes the organization id before the pool id, followed by the same
                // filter, sort and paging inputs as the list action.
                var exgMbxdbList = _exchangeTransaction.GetExgMailbaoxesDBPool(ConditionalApiUserId, serverRoleId, searchDto.OrganizationId, mailboxDatabasePoolid, searchDto.Filters, searchDto.Sorts, searchDto.Page, searchDto.PageSize);
                response = this.CreateHttpResponse<ExgMailBoxesDBPoolsDto>(HttpStatusCode.OK, exgMbxdbList);
                return response;
            });
        }



        /// <summary>
        /// Creation takes ExgAssignMailboxDatabaseToPoolDto, the same body type the update action
        /// passes for an existing pool.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/mailbox-db-pools")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "AddExgMailboxDatabasePool", "", "mailboxDto.MailboxDatabasePoolName")]
        public HttpResponseMessage AddExgMailboxDatabasePool(int serverRoleId, ExgAssignMailboxDatabaseToPoolDto mailboxDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                _exchangeTransaction.CreateExchngeMbdbPool(ConditionalApiUserId, serverRoleId, mailboxDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }

        /// <summary>
        /// The update uses POST, not PUT, with the pool id in the path; serverRoleId, pool id and
        /// body are all passed to AssignMailBoxDatabasesToPool.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/mailbox-db-pools/{mailboxDatabasePoolId:int:min(1)}")]
        [HttpPost]
        [ValidateModel]
        [Audit("ExgConfs", "UpdateExgMailboxDatabasePool", "", "mailboxDatabasePoolId")]
        public HttpResponseMessage UpdateExgMailboxDatabasePool(int serverRoleId, int mailboxDatabasePoolid, ExgAssignMailboxDatabaseToPoolDto mbxdbpoolDto)
        {
            return HandleTransactionsWithTransactionAuditsLog(response =>
            {
                _exchangeTransaction.AssignMailBoxDatabasesToPool(ConditionalApiUserId, serverRoleId, mailboxDatabasePoolid, mbxdbpoolDto);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }


        /// <summary>
        /// Deletion needs only the pool id; there is no serverRoleId segment, so
        /// exchange/mailbox-db-pools/7 reaches this action and the service receives no server role.
        /// </summary>
        [Route("mailbox-db-pools/{mailboxDatabasePoolId:int:min(1)}")]
        [HttpDelete]
        [Audit("ExgConfs", "DeleteExgMailboxDatabasePool", "", "mailboxDatabasePoolId")]
        public HttpResponseMessage DeleteExgMailboxDatabasePool(int mailboxDatabasePoolid)
        {
            return HandleRequest(response =>
            {
                _exchangeTransaction.DeleteExchngeMbdbPool(ConditionalApiUserId, mailboxDatabasePoolid);
                return response = Request.CreateResponse(HttpStatusCode.NoContent);
            });
        }
        #endregion Exchange MailboxDatabase Pools
    }
}
