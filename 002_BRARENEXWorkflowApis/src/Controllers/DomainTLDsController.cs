/*
 * Exposes HTTP endpoints to list, add, update, delete and read domain endings, list their prices
 * and move a registrant's registrations to another ending. Each action first runs the DomainTlds
 * permission check through the user-permissions transaction. The action then maps between the
 * API's DomainTLDDto and the provisioning DomainTLDDto with PropertyMappingHelper on each side of
 * the call to the TLD or price transaction. Migration also uses the registrants transaction to
 * find or create a registration under the new ending before passing both ids to the TLD
 * transaction. Every action catches exceptions, logs them with the method name, caller id and
 * request URL, and answers with an error response.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.DomainRegistrations;
using BRARENEX.Workflow.Apis.Models.DomainTLDs;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action here runs the same gate. A caller without the DomainTlds permission is refused
    /// unless its owner is Callanex, so an Callanex owner passes even when the permission check says
    /// no.
    /// </summary>
    [RoutePrefix("domain-tlds")]
    [ValidateRights]
    public class DomainTLDsController : BaseController
    {
        /// <summary>
        /// Used only for the permission check that opens every action.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        /// <summary>
        /// Handles listing, adding, updating, deleting, reading and migrating TLDs.
        /// </summary>
        private readonly IDomainTLDsTransaction _domainTLDsTransaction;
        /// <summary>
        /// Used only by the prices listing.
        /// </summary>
        private readonly IDomainTLDPricesTransaction _domainTLDsPricesTransaction;
        /// <summary>
        /// Used only by migration, to load the source registrant and to find or create the target
        /// registration.
        /// </summary>
        private readonly IDomainRegistrantsTransaction _domainRegistrantsTransaction;

        public DomainTLDsController(IDomainTLDsTransaction domainTldTransaction,
            IDomainTLDPricesTransaction domainTldPricesTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IDomainRegistrantsTransaction domainRegistrantsTransaction)
        {
            _domainTLDsTransaction = domainTldTransaction;
            _domainTLDsPricesTransaction = domainTldPricesTransaction;
            _userPermissionsTransaction = userPermTransaction;
            _domainRegistrantsTransaction = domainRegistrantsTransaction;
        }

        /// <summary>
        /// Lists TLDs that match the query-string filters. The result page is mapped to API DTOs,
        /// passed through Link.ToCollection, and returned with the paging data from the transaction
        /// result.
        /// </summary>
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllDomainTLDs([FromUri] DomainTLDSearchDto searchDto)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                // Every action here repeats this call with a null user argument and the static
                // DomainTlds permission name.
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                // The Callanex owner bypasses a failed permission check. Any other owner gets the
                // status code and message from the permission result.
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
                }

                // Only the Callanex owner may see inactive endings or prices. For everyone else
                // these flags are forced off, whatever the query string sent.
                if (ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    searchDto.IncludeInactive = false;
                    searchDto.IncludePrices = false;
                }

                // Set after the owner check so the transaction always gets the authenticated
                // caller's id, overwriting any ApiUserId sent in the query.
                searchDto.ApiUserId = ApiUserInfo.User.ApiUserId;

                var domainTLDs = _domainTLDsTransaction.GetDomainTLDs(searchDto);

                if (domainTLDs != null)
                {
                    // The response status is taken from the permission result, not a fixed 200.
                    return CommonHelper.GetResponseMsgWithPageList(
                        Link.ToCollection(
                            BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto, DomainTLDDto>()
                            .Map<List<DomainTLDDto>>(domainTLDs.Results)), domainTLDs, roleResults.HttpStatusCode);
                }

                // A null transaction result is answered with the permission result's status code
                // and no-permission message.
                return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
            }
            catch (System.Exception exception)
            {
                // Logs the failure under the DomainTLD module before the 500 response is built.
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);

                statusCode = HttpStatusCode.InternalServerError;
                return CommonHelper.GetResponseMessage(null, HttpStatusCode.InternalServerError, "Something went wrong. " + exception.Message);
            }
        }

        #region AddTLD

        /// <summary>
        /// Add new TLD
        /// </summary>
        [Audit("DomainTLDs", "AddTLD", "", "input.TLDName")]
        [HttpPost]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddTLD(DomainTLDDto input)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, statusCode, roleResults.NoPermissionMessage);
                }

                var tLDResults = _domainTLDsTransaction.AddTLD(BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<DomainTLDDto, BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>().Map<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>(input),
                                            ApiUserInfo.User.ApiUserId);

                // A null result yields 204, but the response still carries the input object as its
                // body, unchanged.
                if (tLDResults != null)
                {
                    statusCode = HttpStatusCode.OK;
                    BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto, DomainTLDDto>().Map(tLDResults, input);
                }
                else
                    statusCode = HttpStatusCode.NoContent;

                return CommonHelper.GetResponseMessage(input, statusCode);

            }
            catch (Exception exception)
            {
                // The status is set before logging; the response uses the exception message after
                // the fixed prefix.
                statusCode = HttpStatusCode.InternalServerError;
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);
                return CommonHelper.GetResponseMessage(null, statusCode, "Something went wrong. " + exception.Message);
            }
        }

        #endregion AddTLD

        #region UpdateTLD

        /// <summary>
        /// Update existing TLD
        /// </summary>
        [Audit("DomainTLDs", "UpdateTLD", "tldId", "input.TLDName")]
        [Route("{tldId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdateTLD(int tldId, DomainTLDDto input)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, statusCode, roleResults.NoPermissionMessage);
                }

                // The id comes from the route and is passed separately from the mapped body.
                var tLDResults = _domainTLDsTransaction.UpdateTLD(tldId, BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<DomainTLDDto, BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>().Map<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>(input),
                                            ApiUserInfo.User.ApiUserId);

                if (tLDResults != null)
                {
                    // Copies the transaction's returned values onto input, so the response shows
                    // the stored state instead of only what was posted.
                    BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto, DomainTLDDto>().Map(tLDResults, input);
                    statusCode = HttpStatusCode.OK;
                }
                else
                    statusCode = HttpStatusCode.NoContent;

                // Returns input with 200 after the copy-back, or as posted with 204 when the
                // transaction returned null.
                return CommonHelper.GetResponseMessage(input, statusCode);

            }
            catch (Exception exception)
            {
                statusCode = HttpStatusCode.InternalServerError;
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);
                return CommonHelper.GetResponseMessage(null, statusCode, "Something went wrong. " + exception.Message);
            }
        }

        #endregion UpdateTLD

        #region DeleteTLD

        /// <summary>
        /// Delete existing TLD
        /// </summary>
        [HttpDelete]
        [Audit("DomainTLDs", "DeleteTLD", "tldId", "")]
        [Route("{tldId:int:min(1)}")]
        public HttpResponseMessage DeleteTLD(int tldId)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, statusCode, roleResults.NoPermissionMessage);
                }

                // The transaction returns a number that decides the status below.
                var tLDResults = _domainTLDsTransaction.DeleteTLD(tldId, ApiUserInfo.User.ApiUserId);
                // Only an exact -1 becomes 204; any other value, for example 0 or 3, becomes 200.
                // The body is empty either way.
                statusCode = tLDResults == -1 ? HttpStatusCode.NoContent : HttpStatusCode.OK;
                return CommonHelper.GetResponseMessage(null, statusCode);
            }
            catch (BRARENEX.Provisioning.Endpoints.ProvServiceExceptions.PreconditionFailed exception)
            {
                // A PreconditionFailed from the provisioning endpoint becomes 412 with the fixed
                // TldRegistrationExist message instead of the exception text. This clause must
                // stay above the general Exception catch, because C# rejects a specific catch
                // placed after a more general one.
                statusCode = HttpStatusCode.PreconditionFailed;

                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);
                return CommonHelper.GetResponseMessage(null, HttpStatusCode.PreconditionFailed, Constant.Api.DomainTld.TldRegistrationExist);
            }
            catch (Exception exception)
            {
                // Any other failure is logged and answered with 500 and the exception message.
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);
                return CommonHelper.GetResponseMessage(null, HttpStatusCode.InternalServerError, "Something went wrong. " + exception.Message);
            }
        }

        #endregion DeleteTLD

        #region GetTLDDetails

        /// <summary>
        /// Get TLD details
        /// </summary>
        [Route("{tldId:int:min(1)}", Name = "GetTLDDetails")]
        [HttpGet]
        public HttpResponseMessage GetTLDDetails(int tldId)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
                }

                var tldResults = _domainTLDsTransaction.GetTLDById(tldId, ApiUserInfo.User.ApiUserId,includeMigratedResources:true);

                if (tldResults != null)
                {
                    // A single DTO is still sent through GetResponseMsgWithPageList, with the
                    // provisioning result passed as the paging source.
                    return CommonHelper.GetResponseMsgWithPageList(
                        BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto, DomainTLDDto>().Map<DomainTLDDto>(tldResults), tldResults, roleResults.HttpStatusCode);
                }

                // A null result is answered with the permission result's status and no-permission
                // message.
                return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);


            }
            catch (System.Exception exception)
            {
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);

                statusCode = HttpStatusCode.InternalServerError;
                return CommonHelper.GetResponseMessage(null, statusCode, "Something went wrong. " + exception.Message);
            }
        }

        #endregion GetTLDDetails

        #region GetTLDPrices

        /// <summary>
        /// Get Tld prices
        /// </summary>
        [HttpGet]
        [ValidateModel]
        [Route("prices")]
        public HttpResponseMessage GetTLDAllPrices([FromUri]DomainTLDSearchDto searchDto)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
                }

                // The same restriction as in the listing applies to prices: non-Callanex owners get
                // active endings only and prices switched off.
                if (ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    searchDto.IncludeInactive = false;
                    searchDto.IncludePrices = false;
                }

                searchDto.ApiUserId = ApiUserInfo.User.ApiUserId;

                // Prices come from the separate price transaction, using the same adjusted search
                // object as the TLD listing.
                var domainTLDs = _domainTLDsPricesTransaction.GetTLDAllPrices(searchDto);

                if (domainTLDs != null)
                {
                    // Maps the provisioning PriceDto list to the API PriceDto list before wrapping
                    // it as a paged collection.
                    return CommonHelper.GetResponseMsgWithPageList(
                        Link.ToCollection(
                            BRARENEX.Common.Helpers.PropertyMappingHelper.Mapper<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PriceDto, BRARENEX.Workflow.Apis.Models.DomainTLDs.PriceDto>().Map<List<BRARENEX.Workflow.Apis.Models.DomainTLDs.PriceDto>>(domainTLDs.Results)), domainTLDs, roleResults.HttpStatusCode);
                }

                return CommonHelper.GetResponseMessage(null, roleResults.HttpStatusCode, roleResults.NoPermissionMessage);
            }
            catch (System.Exception exception)
            {
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);

                statusCode = HttpStatusCode.InternalServerError;
                return CommonHelper.GetResponseMessage(null, HttpStatusCode.InternalServerError, "Something went wrong. " + exception.Message);
            }
        }

        #endregion GetTLDPrices


        #region MigrateTLD

        /// <summary>
        /// Migrate existing TLDResources to another TLD
        /// </summary>
        [HttpPut]
        [Route("{registrantId:int:min(1)}/migrate")]
        [Audit("DomainTLDs", "MigrateTLDs", "registrantId", "")]
        [ValidateModel]
        public HttpResponseMessage MigrateTLDs(int registrantId, MigrateDomainRegistrationResourcesDto input)
        {
            var statusCode = new HttpStatusCode();
            try
            {
                var roleResults = _userPermissionsTransaction.CheckUserPermissions(null, VariableHelper.DomainTlds);
                if (!roleResults.HasPermission && ApiUserInfo.User.OwnerId != DefaultOwnerIdConstants.Callanex)
                {
                    statusCode = roleResults.HttpStatusCode;
                    return CommonHelper.GetResponseMessage(null, statusCode, roleResults.NoPermissionMessage);
                }

                // The registrant is looked up by its route id, together with the caller's id; null
                // gives 400 RegistrantDoesNotExist.
                var registrant = _domainRegistrantsTransaction.GetDomainRegistrant(null, null, registrantId, ApiUserInfo.User.ApiUserId);
                if(registrant == null)
                    return CommonHelper.GetResponseMessage(null, HttpStatusCode.BadRequest, Constant.Api.DomainTld.RegistrantDoesNotExist);
                // Both the loaded list and the total count must be non-zero, otherwise the action
                // returns 400. This guard also keeps the Results[0] reads below in range.
                if(registrant.DomainRegistrations.Results.Count == 0 || registrant.TotalDomainRegistrations == 0)
                    return CommonHelper.GetResponseMessage(null, HttpStatusCode.BadRequest, Constant.Api.DomainTld.RegistrantHasNoRegistrations);

                // The first registration's domain is the source of the target name.
                var registrantName = registrant.DomainRegistrations.Results[0].Domain;
                    // Keeps everything up to and including the last dot and appends MigrateTo:
                    // "site.org" with MigrateTo "net" becomes "site.net". With no dot, LastIndexOf
                    // gives -1, the prefix is empty, and the name is MigrateTo alone.
                    registrantName = registrantName.Substring(0, registrantName.LastIndexOf(".")+1) + input.MigrateTo;

                // Searches active registrants only, by the derived domain name.
                var domainRegistrants = _domainRegistrantsTransaction.GetDomainRegistrants(new DomainRegistrantSearchDto
                {
                    DomainName = registrantName,
                    IncludeInactive = false
                });

                // Holds the target registration id. It is set from the found or newly created
                // registration; a status from AddDomainRegistrant outside the four checked below
                // leaves it at 0.
                long domainRegId = 0;

                // No active match, or a null search result, leads to creating a new registration.
                if (domainRegistrants == null || domainRegistrants.Results.Count == 0)
                {
                    // The new registration starts in Frozen status and copies the primary,
                    // technical and administrator contacts field by field. It also copies the
                    // first registration's renewal, extension and retired dates. RegistrarLockedYN
                    // becomes true only for exactly "Y"; any other value, including "y" or null,
                    // becomes false.
                    var domainRegistrationsDto = new AddDomainRegistrationsDto
                    {
                        StatusId = (int)Enums.DomainRegistrationStatuses.Frozen,
                        Domains = new List<string> { registrantName },
                        RegistrantContactId = registrant.DomainRegistlrantPrimaryContact.Id,
                        RegistrantOrganization = registrant.DomainRegistlrantPrimaryContact.Organization,
                        RegistrantFirstName = registrant.DomainRegistlrantPrimaryContact.FirstName,
                        RegistrantLastName = registrant.DomainRegistlrantPrimaryContact.LastName,
                        RegistrantEmail = registrant.DomainRegistlrantPrimaryContact.Email,
                        RegistrantPhone = registrant.DomainRegistlrantPrimaryContact.Phone,
                        RegistrantAddress = registrant.DomainRegistlrantPrimaryContact.Address,
                        RegistrantCity = registrant.DomainRegistlrantPrimaryContact.City,
                        RegistrantSuburb = registrant.DomainRegistlrantPrimaryContact.Suburb,
                        RegistrantPostcode = registrant.DomainRegistlrantPrimaryContact.PostCode,
                        RegistrantState = registrant.DomainRegistlrantPrimaryContact.State,
                        RegistrantCountryId = registrant.DomainRegistlrantPrimaryContact.Country.Id,
                        TechContactId = registrant.TechnicalContact.Id,
                        TechOrganization = registrant.TechnicalContact.Organization,
                        TechFirstName = registrant.TechnicalContact.FirstName,
                        TechLastName = registrant.TechnicalContact.LastName,
                        TechEmail = registrant.TechnicalContact.Email,
                        TechPhone = registrant.TechnicalContact.Phone,
                        TechAddress = registrant.TechnicalContact.Address,
                        TechCity = registrant.TechnicalContact.City,
                        TechSuburb = registrant.TechnicalContact.Suburb,
                        TechPostcode = registrant.TechnicalContact.PostCode,
                        TechState = registrant.TechnicalContact.State,
                        TechCountryId = registrant.TechnicalContact.Country.Id,
                        AdminContactId = registrant.AdministratorContact.Id,
                        AdminOrganization = registrant.AdministratorContact.Organization,
                        AdminFirstName = registrant.AdministratorContact.FirstName,
                        AdminLastName = registrant.AdministratorContact.LastName,
                        AdminEmail = registrant.AdministratorContact.Email,
                        AdminPhone = registrant.AdministratorContact.Phone,
                        AdminAddress = registrant.AdministratorContact.Address,
                        AdminCity = registrant.AdministratorContact.City,
                        AdminSuburb = registrant.AdministratorContact.Suburb,
                        AdminPostcode = registrant.AdministratorContact.PostCode,
                        AdminState = registrant.AdministratorContact.State,
                        AdminCountryId = registrant.AdministratorContact.Country.Id,
                        RenewalDate = registrant.DomainRegistrations.Results[0].RenewalDate,
                        ExtensionDate = registrant.DomainRegistrations.Results[0].ExtensionDate,
                        DateRetired = registrant.DomainRegistrations.Results[0].DateRetired,
                        RegistrarLockedYN = registrant.DomainRegistrations.Results[0].RegistrarLockedYN == "Y" ? true : false
    };

                    // Receives the whole authenticated user object, not just its id.
                    var result = _domainRegistrantsTransaction.AddDomainRegistrant(domainRegistrationsDto, ApiUserInfo.User);

                    // Success takes the id of the first entry in Item3. BadRequest, Conflict and
                    // PreconditionFailed return that HTTP status with the registrant id as the
                    // body and the UnableToRegisterDomain text followed by Item2.
                    if (result.Item1 == Enums.AddDomainRegistrantResultStatus.Success) domainRegId = result.Item3[0].Id;
                    else if (result.Item1 == Enums.AddDomainRegistrantResultStatus.BadRequest)  return CommonHelper.GetResponseMessage(registrantId, HttpStatusCode.BadRequest, Constant.Api.DomainRegistrations.UnableToRegisterDomain + " " + result.Item2);
                    else if (result.Item1 == Enums.AddDomainRegistrantResultStatus.Conflict)  return CommonHelper.GetResponseMessage(registrantId, HttpStatusCode.Conflict, Constant.Api.DomainRegistrations.UnableToRegisterDomain + " " + result.Item2);
                    else if (result.Item1 == Enums.AddDomainRegistrantResultStatus.PreconditionFailed)  return CommonHelper.GetResponseMessage(registrantId, HttpStatusCode.PreconditionFailed, Constant.Api.DomainRegistrations.UnableToRegisterDomain + " " + result.Item2);
                }
                else domainRegId = domainRegistrants.Results[0].Id;

                // Migrates from the route's registrant to the target registration id found or
                // created above.
                var tLDResults = _domainTLDsTransaction.MigrateTLDs(registrantId, domainRegId, input,
                                            ApiUserInfo.User.ApiUserId);

                // Success echoes the posted input with 200.
                if(tLDResults.Result == Enums.MigrateSummaryStatus.Success)
                {
                    return CommonHelper.GetResponseMessage(input, HttpStatusCode.OK);
                }
                // UnauthorizedAccess echoes the posted input with 401.
                if(tLDResults.Result == Enums.MigrateSummaryStatus.UnauthorizedAccess)
                {
                    return CommonHelper.GetResponseMessage(input, HttpStatusCode.Unauthorized);
                }
                // Any result other than Success or UnauthorizedAccess is returned as the migration
                // summary with status 200.
                return CommonHelper.GetResponseMessage(tLDResults, HttpStatusCode.OK);

            }
            catch (Exception exception)
            {
                // Any exception, including one thrown while building the new registration, is
                // logged and answered with 500.
                LogHelper.LogActionResult(LogLevel.Error, Enums.Module.DomainTLD.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name,
                    BRARENEX.Workflow.Apis.Services.Interfaces.IAuditLogService.CreateErrorMessageString("Something went wrong. ", exception),
                    ApiUserInfo.User.ApiUserId, System.Web.HttpContext.Current.Request.Url.AbsoluteUri);
                return CommonHelper.GetResponseMessage(null, HttpStatusCode.InternalServerError, "Something went wrong. " + exception.Message);
            }
        }

        #endregion MigrateTLD
    }
}
