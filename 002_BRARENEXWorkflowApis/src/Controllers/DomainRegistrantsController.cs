/*
 * Serves the Web API routes for domain registrants: listing, details, delete, enable/disable,
 * configuration and privacy. Each action resolves the caller's API user id from the request with
 * GetApiUserId, hands the work to IDomainRegistrantsTransaction and wraps the outcome in
 * ReplySuccess. The permission check differs by action. The list action asks RequestValidator, the
 * write actions call IsCallerAuthorized, and the configuration and privacy reads call
 * HasPermission for the List function. The details action makes no permission call of its own.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.DomainRegistrants;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The int:min(1) route constraints below make a zero, negative or non-numeric id match no
    /// route. The configuration and privacy reads use min(0), so they also accept 0.
    /// </summary>
    [RoutePrefix("domain-registrant")]
    [ValidateRights]
    public class DomainRegistrantsController : BaseController
    {
        /// <summary>
        /// Used in two ways: handed to IsCallerAuthorized by the write actions, and queried
        /// directly through HasPermission by the configuration and privacy reads.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IDomainRegistrantsTransaction _domainRegistrantsTransaction;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DomainRegistrantsController(IDomainRegistrantsTransaction domainRegistrantsTransaction,
            IUserPermissionsTransaction userPermTransaction)
        {
            this._domainRegistrantsTransaction = domainRegistrantsTransaction;
            this._userPermissionsTransaction = userPermTransaction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpGet]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage GetAllDomainRegistrants([FromUri]DomainRegistrantSearchDto searchDto)
        {
            // Only a Forbidden status stops the request. Any other status the validator returns
            // lets the search go ahead.
            if (RequestValidator.ValidateRequest(Request) == HttpStatusCode.Forbidden)
            {
                return ReplyForbidden();
            }

            // Replaces any ApiUserId bound from the query string, so the search always runs as the
            // user resolved from the request.
            searchDto.ApiUserId = GetApiUserId(Request);

            var result = _domainRegistrantsTransaction.GetAllDomainRegistrants(searchDto);
            return ReplySuccess(result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpDelete]
        [Route("{registrantId:int:min(1)}")]
        [Audit("DomainRegistrants", "DeleteRegistrant", "registrantId", "")]
        public HttpResponseMessage DeleteRegistrant(int registrantId)
        {
            // The user id is resolved before authorization because IsCallerAuthorized needs it
            // alongside the request and the permissions transaction.
            int ApiUserId = GetApiUserId(Request);
            if (!_domainRegistrantsTransaction.IsCallerAuthorized(Request, _userPermissionsTransaction, ApiUserId))
            {
                return ReplyForbidden();
            }

            var result = _domainRegistrantsTransaction.DeleteDomainRegistrant(registrantId);
            return ReplySuccess(result);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("{registrantId:int:min(1)}", Name = "GetDomainRegistrantDetails")]
        public HttpResponseMessage GetDomainRegistrantDetails(int registrantId)
        {
            var item = _domainRegistrantsTransaction.GetDomainRegistrant(registrantId);

            // The item is wrapped with a Key equal to the route name, so the client gets a
            // labelled value rather than the bare registrant.
            var result = new {Key = "GetDomainRegistrantDetails", Value = item};
            return ReplySuccess(result);
        }

  		[MethodImpl(MethodImplOptions.NoInlining)]
  		[Audit("DomainRegistrants", "UpdateDomainRegistrant", "", "")]
  		[ValidateModel]
  		[HttpPut]
  		[Route("{registrantId:int:min(1)}")]
  		public HttpResponseMessage UpdateDomainRegistrant(int registrantId, DomainRegistrantEnableDisableDto input)
  		{
            // The route id and the body id must match. For example, PUT domain-registrant/5 with
            // RegistrantId 6 returns a bad-model reply before any authorization or data call.
            if (registrantId != input.RegistrantId)
            {
                return ReplyBadModel();
            }

            int ApiUserId = GetApiUserId(Request);
            if (!_domainRegistrantsTransaction.IsCallerAuthorized(Request, _userPermissionsTransaction, ApiUserId))
            {
                return ReplyForbidden();
            }
 			
            // Only disabling checks dependencies. If any are found, they are returned in a success
            // reply and the registrant is not disabled, so the client must read the body to tell
            // the two outcomes apart.
            if (input.Active == false)
            {
                var dependencies = _domainRegistrantsTransaction.CheckDependencies(registrantId);
                if (_domainRegistrantsTransaction.HasNoDependencies(dependencies)) {
                    var result = _domainRegistrantsTransaction.DisableDomainRegistrant(registrantId);
                    return ReplySuccess(result);
                }
                    return ReplySuccess(dependencies);
  			}
 
            // Any other Active value goes straight to ActivateDeActivateRegistrant without a
            // dependency check.
            return ReplySuccess(_domainRegistrantsTransaction.ActivateDeActivateRegistrant(input));
  		}
 
		[MethodImpl(MethodImplOptions.NoInlining)]
		[HttpGet]
		[ValidateModel]
		[Route("configuration/{registrantId:int:min(0)}")]
		public HttpResponseMessage GetDomainRegistrantConfiguration(int registrantId, [FromUri]DomainRegistrantSearchDto searchDto) 
        {
		    searchDto.ApiUserId = GetApiUserId(Request);
		    // The permission task is awaited synchronously through .Result, and a false result
		    // means Forbidden.
		    if (_userPermissionsTransaction.HasPermission((int)ModuleConstants.DomainRegistrants,
	            searchDto.ApiUserId, (int) FunctionConstants.List).Result == false)
	        {
                return ReplyForbidden();
            }
            var result = _domainRegistrantsTransaction.GetDomainRegistrantConfiguration(registrantId, searchDto);

            return ReplySuccess(result);
		}
 
		[MethodImpl(MethodImplOptions.NoInlining)]
        [Audit("DomainRegistrants", "AddDomainRegistrantConfiguration", "", "input.VariableName")]
		[Route("configuration")]
        [HttpPost]
		[ValidateModel]
        public HttpResponseMessage AddDomainRegistrantConfiguration(DomainRegistrantConfigurationDto input)
		{
		    int ApiUserId = GetApiUserId(Request);
		    if (!_domainRegistrantsTransaction.IsCallerAuthorized(Request, _userPermissionsTransaction, ApiUserId))
		    {
		        return ReplyForbidden();
		    }

            // The id is stamped only after authorization succeeds, so the stored configuration
            // carries the user resolved from the request rather than a value sent by the client.
            input.ApiUserId = ApiUserId;

            var result = _domainRegistrantsTransaction.AddConfiguration(input);
            return ReplySuccess(result);
 		}

		[MethodImpl(MethodImplOptions.NoInlining)]
        [HttpPost]
        [Audit("DomainRegistrants", "SetDomainRegistrantPrivacy", "input.RegistrantPrivacyId", "")]
		[ValidateModel]
		[Route("privacy")]
		public HttpResponseMessage SetDomainRegistrantPrivacy(DomainRegistrantPrivacyDto input)
		{
		    int ApiUserId = GetApiUserId(Request);
		    if (!_domainRegistrantsTransaction.IsCallerAuthorized(Request, _userPermissionsTransaction, ApiUserId))
		    {
		        return ReplyForbidden();
		    }

            // As with configuration, the authorized caller's id replaces whatever ApiUserId the
            // body carried before SetPrivacy runs.
            input.ApiUserId = ApiUserId;

            var result = _domainRegistrantsTransaction.SetPrivacy(input);
            return ReplySuccess(result);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[ValidateModel]
		[HttpGet]
  		[Route("privacy/{registrantId:int:min(0)}")]
		public HttpResponseMessage GetDomainRegistrantPrivacy(int registrantId, [FromUri]DomainRegistrantPrivacySearchDto searchDto) 
        {
		    searchDto.ApiUserId = GetApiUserId(Request);

            // Uses the same module and List-function check as the configuration read, so one
            // permission governs both lookups.
            if (_userPermissionsTransaction.HasPermission((int)ModuleConstants.DomainRegistrants,
                    searchDto.ApiUserId, (int)FunctionConstants.List).Result == false)
                {
                    return ReplyForbidden();
                }
            var result = _domainRegistrantsTransaction.GetDomainRegistrantPrivacy(registrantId, searchDto);
            return ReplySuccess(result);
		}

    }


}
