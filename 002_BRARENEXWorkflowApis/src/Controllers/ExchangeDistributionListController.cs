/*
 * Exposes REST endpoints for managing Exchange distribution lists: creating them singly or in
 * bulk, listing and reading them, and changing administrators, members, accepted and rejected
 * senders, send-on-behalf and send-as users, email addresses and advanced properties. Endpoints
 * keyed by a numeric list id load the stored list, resolve its organization's name and hand the
 * name and list email to the name-based overloads. The "~/RALMEFEN/..." routes accept name-based
 * input, reshape RALMEFEN DTOs into the internal ones and add the caller's email. Creation stores
 * the list first and only then provisions it. Every response is built from a fresh read of the
 * stored list or from the data the transaction returned. The private helpers turn the RALMEFEN
 * shorthand values for members and administrators into explicit member lists, admin lists and
 * numbered permission ranges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL.UserManagement.User;
using BRARENEX.DAL.Workflow;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Process;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("exchange/distribution-lists")]
    public partial class ExchangeDistributionListController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IExchangeDistributionListTransaction _dlTransaction;
        private readonly IOrganizationTransaction _orgTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        /// <summary>
        /// Receives the transaction services through constructor injection and keeps them in
        /// readonly fields, so each request's controller instance uses the same services for its
        /// whole lifetime.
        /// </summary>
        public ExchangeDistributionListController(IExchangeDistributionListTransaction exchangeDistributionListTransaction,
            IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction orgTransaction, IEmailHelperTransaction emailHelperTransaction)
        {
            _userPermTransaction = userPermTransaction;
            _dlTransaction = exchangeDistributionListTransaction;
            _orgTransaction = orgTransaction;
            _emailHelperTransaction = emailHelperTransaction;
        }


        /// <summary>
        /// Add exchange distribution list to the database and provisioning 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="NewList">Identifies whether provision of list needed</param>
        [ValidateModel]
        [HttpPost]
        [Audit("ExchangeDistributionList", "AddExchangeDistributionList", "", "input.DisplayName")]
        [Route("")]
        public HttpResponseMessage AddExchangeDistributionList(ExchangeDistributionListDto input, bool NewList = true)
        {
            //Security, organization validation 
            if (CPermissionCommon.IsSuperAdmin(UserContext.User.Id)) // Check whether user is super admin
            {
                // A super admin always gets full control over the new list, and that flag later
                // decides whether the administrator update below runs.
                input.HasFullControl = true;
            }

            // if list is not exist , add it to the database
            int dlID = (int)_dlTransaction.IsExchangeListExist(input.Organization.Id, input.Email);
            // The caller's email is captured once so it can be added to the accepted senders after
            // provisioning, next to the list admins and members.
            var dlAdmin = ConditionalApiUser.Email;

            // A result of zero or less means no list with this email exists in the organization.
            // Otherwise the method skips creation and returns the existing list's details
            // unchanged.
            if (dlID <= 0)
            {
                // The creation stamp uses UTC and the identity of the logged-in user, not
                // ConditionalApiUser.
                input.CreatedByUserId = UserContext.User.Id;
                input.CreateDateTime = DateTime.UtcNow;

                // Exchange administrators are appended to the admin string with a ';' separator,
                // so "A" becomes "A;C" for a caller C. An empty admin string yields ";C".
                if ((bool)UserContext.User.IsExchangeAdministrator)
                    input.DistributionListAdmin = input.DistributionListAdmin + ";" + UserContext.User.Email;

                // 1. add to database
                var retDto = _dlTransaction.AddExchangeDistributionList(input);

                Logger.Info("List is added to the database..");

                // update assigned administrators to the DL
                if (!(CPermissionCommon.IsSuperAdmin(UserContext.User.Id) && input.HasFullControl == true))
                {
                    // Super admins arrive here with HasFullControl already true, so in practice
                    // this administrator update runs only for non-super-admin callers. It passes
                    // the stored list's email and admin string, and true as the final argument.
                    UpdateExchangeListAdministrators(input.Organization.Id, retDto.Email,
                        new ExchangeDistributionLisAdministratorsDto()
                        {
                            DistributionListAdmin = retDto.DistributionListAdmin
                        }, true);
                }


                // 2. provisioning
                if(NewList)
                { 
                    // Provisioning is skipped when NewList is false, and then the list exists only
                    // in the database. When it runs, the remote list is created from a command
                    // built out of the stored DTO. Settings, accepted senders and rejected senders
                    // are applied only if the status comes back Ready.
                    try
                    { 
                        // The command is built from retDto, the stored record, not from input, so
                        // it carries any values the database step filled in.
                        var listStatus = _dlTransaction.NewExchangeDistributionList(_dlTransaction.BuildDistributionListCommand(retDto));

                        // update provisionStatus of the DL
                        if ((ProvisionStatus)listStatus.ProvisioningStatus == ProvisionStatus.Ready)
                        { 
                            // set list settings
                            UpdateListSettings(input.Organization.Id, listStatus.Entity.Email, ConditionalApiUser.Email, input.UnblockProperties);

                            // accepted senders
                            AddListAcceptedSenders(input.Organization.Id, listStatus.Entity.Email, ConditionalApiUser.Email, new ExchangeRecipientListDto()
                            {
                                // RALMEFEN admin email is preffered for creating the DL
                                SenderList = input.DistributionListAdmin + ";" + dlAdmin + ";" + input.Members

                            }, false, false);

                            // rejected senders 
                            AddListRejectedSenders(input.Organization.Id, listStatus.Entity.Email, ConditionalApiUser.Email, new ExchangeRecipientListDto()
                            {
                                SenderList = input.RefusedSender

                            }, false, false);

                            // With admins "A;B", caller "C" and members "M", the accepted-sender
                            // string above is "A;B;C;M". Rejected senders come only from
                            // input.RefusedSender.
                            Logger.Info("List is provisioned.");
                        }


                        // The provisioned entity replaces the stored DTO, so the returned details
                        // use the id reported by provisioning.
                        retDto = listStatus.Entity;

                        // The list details are read again through GetExchangeDLDetails so that the
                        // caller-specific flags are applied to the response.
                        return GetExchangeDLDetails(retDto.Id);
                    }
                    catch (System.Exception ex)
                    {
                        // A provisioning failure is logged together with the current audit log id
                        // and is not rethrown. The list stays in the database, and the client
                        // still gets its details instead of an error.
                        Logger.Error("Error ocured during provisioning.", new BRARENEX.Common.Logging.AuditedException(ex) { AuditLogID = AuditLogObject.ID });
                        return GetExchangeDLDetails(retDto.Id);
                    }
                }

                // Reached only when NewList is false, with the list stored but not provisioned.
                Logger.Info("List is provided.");
                return GetExchangeDLDetails(retDto.Id);
            }

            Logger.Info("List with same name is exists");
            // A duplicate create is not an error; it returns the existing list found by
            // organization and email.
            return GetExchangeDLDetails(dlID);
        }

        
        /// <summary>
        /// Get list of all distribution list 
        /// </summary>
        /// <param name="searchDto"></param>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        [Route("~/RALMEFEN/exchange/distribution-lists")]
        public HttpResponseMessage GetAllExchangeDistributionLists([FromUri] ExchangeDistributionListSearchDto searchDto)
        {
            // security validation
            if (ConditionalApiUser.LoginProvider == LoginProvider.RALMEFEN)
                searchDto.OrganizationId = _orgTransaction.GetOrganizationByName("RALMEFEN").Id;

            // After the RALMEFEN caller has been pinned to the organization named "RALMEFEN"
            // above, callers who are not Exchange administrators are restricted to
            // security-principal lists by this search flag.
            if (!ConditionalApiUser.IsExchangeAdministrator)
                searchDto.IsSecurityPrincipal = true;

            // Super admins skip the organization permission check below. Everyone else must pass
            // it for the requested OrganizationId, which the cast requires to hold a value.
            searchDto.IsSuperAdmin = CPermissionCommon.IsSuperAdmin(ConditionalApiUser.Id);

            // check security perrmission 
            if (!searchDto.IsSuperAdmin)
                CSecurityCommon.CheckExchangeOrganizationPermissions(ConditionalApiUser.Id, (int)searchDto.OrganizationId);

            // The search DTO carries the organization, security-principal and super-admin filters
            // into the query.
            var data = _dlTransaction.GetExchangeList(searchDto);

            // A list is marked full-control when any of its recipient permissions names the
            // caller's email as trustee. The comparison is an exact, case-sensitive string match.
            foreach (var item in data.List)
            {
                foreach (var objDto in item.RecipientPermission)
                {
                    if (objDto.Trustee == ConditionalApiUser.Email)
                        item.HasFullControl = true;
                }
            }

            // The log line records organization, search term and the number of lists returned, so
            // an empty result appears as "List Count: 0".
            Logger.Info("Get list is returned successfully. "
                + "Organization Id: " + searchDto.OrganizationId + "."
                + "Search term: " + searchDto.SearchTerm + "."
                + "List Count: " + data.List.Count + ".");

            // RALMEFEN callers get the plain response. Others also pass their organization's
            // IsSupportSeparateOrganizationAdministrator setting into BuildResponse.
            return ConditionalApiUser.LoginProvider == LoginProvider.RALMEFEN ? BuildResponse(data) : BuildResponse(data, UserContext.User.Organization.IsSupportSeparateOrganizationAdministrator);
        }


        /// <summary>
        /// Update other administrator of the list 
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="adminsDto"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "AddExchangeListAdministrators", "distributionlistsId", "")]
        [Route("{distributionlistsId:int:min(1)}/administrator")]
        public HttpResponseMessage AddExchangeListAdministrators(int distributionlistsId, ExchangeDistributionLisAdministratorsDto adminsDto)
        {
            // The route constraint min(1) keeps ids below 1 from reaching this code. The stored
            // list supplies both the organization id and the list email that the name-based
            // overload needs.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            // The caller's email is passed along with the organization name, list email and admin
            // DTO.
            return AddExchangeListAdministrators(org.Name, listDetails.Email, ConditionalApiUser.Email, adminsDto);
        }



        /// <summary>
        /// Removes administrators from a list addressed by id. The DTO is read from the request
        /// body even though the verb is DELETE, and the work is handed to the name-based overload
        /// with the caller's email.
        /// </summary>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveExchangeListAdministrators", "distributionlistsId", "")]
        [Route("{distributionlistsId:int:min(1)}/administrator")]
        public HttpResponseMessage RemoveExchangeListAdministrators(int distributionlistsId,
            [FromBody] ExchangeDistributionLisAdministratorsDto adminsDto)
        {
            // Same lookup as the other id-based endpoints: list, then organization, then a
            // name-based call.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return RemoveExchangeListAdministrators(org.Name, listDetails.Email, ConditionalApiUser.Email, adminsDto);
        }



        /// <summary>
        /// Get all administrators of distribution lists
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [ValidateModel]
        [HttpGet]
        [Audit("ExchangeDistributionList", "GetExchangeDLAdministrator", "distributionlistsId", "")]
        [Route("{distributionlistsId:int:min(1)}/administrator")]
        public HttpResponseMessage GetExchangeListAdministrators(int distributionlistsId)
        {
            // Unlike the add and remove variants, reading administrators passes no caller email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetExchangeListAdministrators(org.Name, listDetails.Email);
        }



        /// <summary>
        /// Get distribution list detail by list DL 
        /// </summary>
        /// <param name="distributionlistId"></param>
        [HttpGet]
        [Route("{distributionlistId:int:min(1)}", Name = "GetExchangeDLDetails")]
        public HttpResponseMessage GetExchangeDLDetails(int distributionlistId)
        {
            // The list is read again on every call, and the flags below are computed per caller
            // rather than stored.
            var currentDlDto = _dlTransaction.GetExchangeList(distributionlistId);


            // IsSuperAdmin is reported back to the client, and a super admin also gets full
            // control.
            currentDlDto.IsSuperAdmin = CPermissionCommon.IsSuperAdmin(ConditionalApiUser.Id);

            if (CPermissionCommon.IsSuperAdmin(ConditionalApiUser.Id))
                currentDlDto.HasFullControl = true;


            // A non-super-admin gets full control only when the caller's email exactly matches a
            // trustee in the list's recipient permissions.
            foreach (var item in currentDlDto.RecipientPermission)
            {
                if (item.Trustee == ConditionalApiUser.Email)
                {
                    currentDlDto.HasFullControl = true;
                }
            }

            // Every create path in this controller ends here, so creation responses carry the same
            // shape and flags as a plain detail read.
            return BuildResponse(currentDlDto);

        }



        /// <summary>
        /// Delete distribution list
        /// </summary>
        /// <param name="distributionlistId"></param>
        [HttpDelete]
        [Audit("ExchangeDistributionList", "DeleteExchangeDistributionList", "distributionlistId", "")]
        [Route("{distributionlistId:int:min(1)}")]
        public HttpResponseMessage DeleteExchangeDistributionList(int distributionlistId)
        {
            // The delete goes through the organization name and the list email, not the numeric
            // id.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return DeleteExchangeDistributionList(org.Name, listDetails.Email);
        }


        //------------------------------Get, Add, Remove, and Update distribution list members------------

        /// <summary>
        /// Get all members distribution lists
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/members", Name = "GetExchangeListMembers")]
        public HttpResponseMessage GetExchangeListMembers(int distributionlistsId)
        {
            // Reading members is keyed by the list email inside the named organization.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetExchangeListMembers(org.Name, listDetails.Email);
        }


        /// <summary>
        /// Update members of the distribution list
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="membersDto"></param>
        [ValidateModel]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/members")]
        [Audit("ExchangeDistributionList", "UpdateExchangeListMembers", "distributionlistsId", "")]
        public HttpResponseMessage UpdateExchangeListMembers(int distributionlistsId,
            ExchangeDistributionListMembersDto membersDto)
        {
            // The members DTO is passed through unchanged; only the RALMEFEN overload reshapes
            // members first.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);
            return UpdateExchangeListMembers(org.Name, listDetails.Email, ConditionalApiUser.Email, membersDto);
        }


        /// <summary>
        /// Delete member of the distribution list 
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"> Model that contains member of the list to be deleted</param>
        [ValidateModel]
        [HttpDelete]
        [Route("{distributionlistsId:int:min(1)}/members")]
        [Audit("ExchangeDistributionList", "RemoveListExchangeListMembers", "distributionlistsId", "")]
        public HttpResponseMessage RemoveListExchangeListMembers(int distributionlistsId, [FromBody] ExchangeRecipientListDto listDet)
        {
            // The members to delete come from the request body, as marked by [FromBody] on this
            // DELETE.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);
            return RemoveListExchangeListMembers(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet);
        }



        //---------------------------Get, Add, Remove, and Update accepted senders-------------------

        /// <summary>
        /// Get the accepted senders of the distribution list 
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [ValidateModel]
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        public HttpResponseMessage GetListAcceptedSenders(int distributionlistsId)
        {
            // Resolves the list and its organization, then reads accepted senders by organization
            // name and list email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListAcceptedSenders(org.Name, listDetails.Email);
        }


        /// <summary>
        /// Update list of the accepetd senders
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet">Contain the list of accepted senders</param>
        [ValidateModel]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        [Audit("ExchangeDistributionList", "AddListAcceptedSenders", "distributionlistsId", "")]
        public HttpResponseMessage AddListAcceptedSenders(int distributionlistsId, ExchangeRecipientListDto listDet)
        {
            // The two false flags match the ones the create flow passes when it seeds accepted
            // senders.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return AddListAcceptedSenders(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet, false, false);
        }



        /// <summary>
        /// Delete accepted senders
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpDelete]
        [Route("{distributionlistsId:int:min(1)}/accepted-senders")]
        [Audit("ExchangeDistributionList", "RemoveListAcceptedSenders", "distributionlistsId", "")]
        public HttpResponseMessage RemoveListAcceptedSenders(int distributionlistsId, [FromBody] ExchangeRecipientListDto listDet) 
        {
            // Removal takes the caller's email, like the add.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return RemoveListAcceptedSenders(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet);
        }



        #region Refused senders

        /// <summary>
        /// Get list of refused DL members
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        public HttpResponseMessage GetListRejectedSenders(int distributionlistsId)
        {
            // Rejected senders are read by organization name and list email, with no caller email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListRejectedSenders(org.Name, listDetails.Email);
        }


        /// <summary>
        /// Add refused sender
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        [Audit("ExchangeDistributionList", "AddListRejectedSenders", "distributionlistsId", "")]
        public HttpResponseMessage AddListRejectedSenders(int distributionlistsId, ExchangeRecipientListDto listDet)
        {
            // Uses the same pair of false flags as the accepted-sender add.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return AddListRejectedSenders(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet, false, false);
        }


        /// <summary>
        /// Delete refused sender
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpDelete]
        [Route("{distributionlistsId:int:min(1)}/rejected-senders")]
        [Audit("ExchangeDistributionList", "RemoveListRejectedSenders", "distributionlistsId", "")]
        public HttpResponseMessage RemoveListRejectedSenders(int distributionlistsId, [FromBody] ExchangeRecipientListDto listDet)
        {
            // Removes the senders named in the body from the rejected list.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return RemoveListRejectedSenders(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet);
        }

        #endregion



        //-------------------Get, Add, Remove, and Update users with speical permission to send on behalf---------

        /// <summary>
        /// Get list of users with special permission to send email on behalf of the group
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [ValidateModel]
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        public HttpResponseMessage GetListSendOnBehalfUsers(int distributionlistsId)
        {
            // Reads send-on-behalf users, passing organization name and list email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListSendOnBehalfUsers(org.Name, listDetails.Email);
        }



        /// <summary>
        /// Add new uses to the list of users who are granted to send email on behalf of the group
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        [Audit("ExchangeDistributionList", "AddListSendOnBehalfUsers", "distributionlistsId", "")]
        public HttpResponseMessage AddListSendOnBehalfUsers(int distributionlistsId, ExchangeRecipientListDto listDet)
        {
            // Adds send-on-behalf users, passing the caller's email as well.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return AddListSendOnBehalfUsers(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet);
        }



        /// <summary>
        /// Remove users with special permission to send email on behalf of the group
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpDelete]
        [Route("{distributionlistsId:int:min(1)}/send-on-behalf")]
        [Audit("ExchangeDistributionList", "RemoveListSendOnBehalfUsers", "distributionlistsId", "")]
        public HttpResponseMessage RemoveListSendOnBehalfUsers(int distributionlistsId, [FromBody] ExchangeRecipientListDto listDet)
        {
            // The body lists the send-on-behalf users to drop.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return RemoveListSendOnBehalfUsers(org.Name, listDetails.Email, ConditionalApiUser.Email, listDet);
        }



        //-----------------Get, Add, Remove, and Update security permissions---------
        [Audit("ExchangeDistributionList", "AddListSendAsPermission", "distributionlistsId", "")]
        [HttpPut]
        [Route("{distributionListId:int:min(1)}/send-as-permissions")]
        [ValidateModel]
        public HttpResponseMessage AddListSendAsPermission(int distributionListId, ExchangeRecipientListDto listDet)
        {
            // Send-as changes pass no caller email to the name-based overload, unlike the sender
            // and member endpoints.
            var listDetails = _dlTransaction.GetExchangeList(distributionListId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return AddListSendAsPermission(org.Name, listDetails.Email, listDet);
        }



        /// <summary>
        /// Delete users who have send as permissions
        /// </summary>
        /// <param name="distributionListId"></param>
        /// <param name="listDet"></param>
        [Audit("ExchangeDistributionList", "RemoveListSendAsPermission", "distributionlistsId", "")]
        [HttpDelete]
        [ValidateModel]
        [Route("{distributionListId:int:min(1)}/send-as-permissions/delete")]
        public HttpResponseMessage RemoveListSendAsPermission(int distributionListId, ExchangeRecipientListDto listDet)
        {
            // This DELETE uses a separate ".../delete" route. The DTO is complex, so Web API binds
            // it from the body.
            var listDetails = _dlTransaction.GetExchangeList(distributionListId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return RemoveListSendAsPermission(org.Name, listDetails.Email, listDet);
        }

        /// <summary>
        /// Get security permissions of the distribution list
        /// </summary>
        /// <param name="distributionListId"></param>
        [HttpGet]
        [ValidateModel]
        [Route("{distributionListId:int:min(1)}/send-as-permissions")]
        public HttpResponseMessage GetListSendAsPermission(int distributionListId)
        {
            // Reads the send-as permissions for the resolved organization and list email.
            var listDetails = _dlTransaction.GetExchangeList(distributionListId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListSendAsPermission(org.Name, listDetails.Email);
        }


        //----------------------------Get, Add, Remove, and Update email addressess-------------------

        /// <summary>
        /// Get alias of distribution lisy
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetListEmailAddresses(int distributionlistsId)
        {
            // Reads the list's email addresses; no caller email is involved.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListEmailAddresses(org.Name, listDetails.Email);
        }


        /// <summary>
        /// Adds an email address to a list addressed by id, passing organization name, list email
        /// and the new-address DTO.
        /// </summary>
        [ValidateModel]
        [HttpPost]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        [Audit("ExchangeDistributionList", "AddListEmailAddress", "distributionlistsId", "")]
        public HttpResponseMessage AddListEmailAddress(int distributionlistsId, AddRecipientEmailAddressDto listDet)
        {
            // No caller email is passed for email-address changes.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return AddListEmailAddress(org.Name, listDetails.Email, listDet);
        }


        /// <summary>
        /// Deletes an email address. The DTO is bound from the query string ([FromUri]), not from
        /// the body.
        /// </summary>
        [ValidateModel]
        [Audit("ExchangeDistributionList", "DeleteListEmailAddress", "distributionlistsId", "")]
        [HttpDelete]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        public HttpResponseMessage DeleteListEmailAddress(int distributionlistsId, 
            [FromUri] DeleteRecipientEmailAddressDto listDet)
        {
            // Resolves the list's organization before delegating the address removal.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return DeleteListEmailAddress(org.Name, listDetails.Email, listDet);
        }



        /// <summary>
        /// Set primary email of the list
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [Audit("ExchangeDistributionList", "SetListPrimaryEmailAddress", "distributionlistsId", "")]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/email-addresses")]
        public HttpResponseMessage SetListPrimaryEmailAddress(int distributionlistsId, 
            SetRecipientPrimaryEmailAddressDto listDet)
        {
            // PUT on the email-addresses route sets the primary address, while POST adds one and
            // DELETE removes one.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return SetListPrimaryEmailAddress(org.Name, listDetails.Email, listDet);
        }


        //------------------------------Get and Update list advanced properties--------------------

        /// <summary>
        /// Get list detail 
        /// </summary>
        /// <param name="distributionlistsId"></param>
        [ValidateModel]
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/properties")]
        public HttpResponseMessage GetListProperties(int distributionlistsId)
        {
            // Reads advanced properties by organization name and list email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return GetListProperties(org.Name, listDetails.Email);
        }


        /// <summary>
        /// Updates advanced properties of a list addressed by id. It delegates to the
        /// RALMEFEN-route overload below, which adds the caller's email.
        /// </summary>
        [Audit("ExchangeDistributionList", "UpdateListSettings", "distributionlistsId", "")]
        [ValidateModel]
        [HttpPut]
        [Route("{distributionlistsId:int:min(1)}/properties")]
        public HttpResponseMessage UpdateListSettings(int distributionlistsId, 
            ExchangeDistributionListAdvancePropertiesDto listDet)
        {
            // Organization name and list email take the place of organizationName and groupName in
            // the string overload.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return UpdateListSettings(org.Name, listDetails.Email, listDet);
        }


        /// <summary>
        /// Get the distribution lists managed by the given administrator
        /// </summary>
        /// <param name="administratorDto"></param>
        /// <returns></returns>
        [ValidateModel]
        [Audit("ExchangeDistributionList", "GetExchangeListsByAdministrator", "", "")]
        [Route("~/RALMEFEN/exchange/distribution-lists/by-administrator")]
        [HttpGet]
        [Route("by-administrator")]
        public HttpResponseMessage GetExchangeListsByAdministrator([FromUri] 
            GetExchangeDistributionListByAdministratorDto administratorDto)
        {
            // Lists are matched only by the administrator email given in the query, not by the
            // caller. An empty match yields an empty response list.
            var tempResult = _dlTransaction.GetExchangeListByAdmin(administratorDto.AdministratorEmail);
            var result = new List<RalmefenExchangeDistributionListDetailsDto>(); 
            foreach(var exchangeDistributionListAdvancedPropertiesDto in tempResult)
            {
                // Each advanced-properties result is wrapped in the RALMEFEN details DTO through
                // its constructor, keeping the order the transaction returned.
                result.Add(new RalmefenExchangeDistributionListDetailsDto(exchangeDistributionListAdvancedPropertiesDto));
            }
            return BuildResponse(result);
        }
        
    
        //------------------------Check for user is member of the group or not------------

        /// <summary>
        /// Check whether the given user is a member of the list
        /// </summary>
        /// <param name="distributionlistsId"></param>
        /// <param name="memberDto"></param>
        [ValidateModel]
        [HttpGet]
        [Route("{distributionlistsId:int:min(1)}/is-member")]
        public HttpResponseMessage IsUserDistributionListMember(int distributionlistsId,
            [FromUri] IsUserListMemberDto memberDto)
        {
            // The membership query in memberDto is passed through with the resolved organization
            // name and list email.
            var listDetails = _dlTransaction.GetExchangeList(distributionlistsId);
            var org = _orgTransaction.GetOrganizationById(listDetails.Organization.Id);

            return IsUserDistributionListMember(org.Name, listDetails.Email, memberDto);
        }


        /// <summary>
        /// Checks whether the lists in a bulk request could be created, without an Audit or
        /// ValidateModel attribute. Results are written into each entry of inputDto, and that same
        /// object is returned.
        /// </summary>
        [HttpPut]
        [Route("{organizationId:int:min(1)}/bulk-feasibility")]
        public HttpResponseMessage CheckBulkDistributionListFeasibility(int organizationId, 
            ExchangeBulkDistributionListDto inputDto)
        {
            // The organization is loaded once and shared by every entry's check.
            var org = _orgTransaction.GetOrganizationById(organizationId);

            
            // Each bulk entry becomes a temporary list DTO holding only display name, members,
            // refused senders and organization, and nothing else from the entry reaches the check.
            foreach(var dl in inputDto.BulkList)
            {
                var exchangeDistributionListDto = new ExchangeDistributionListDto();
                exchangeDistributionListDto.DisplayName = dl.Name;
                exchangeDistributionListDto.Members = dl.Members;
                exchangeDistributionListDto.RefusedSender = dl.MembersToBeRefused;
                exchangeDistributionListDto.Organization = org;

                // The feasibility check runs once per entry, in input order.
                var exchangeDistributionListDtoPermissionCheck =
                    _dlTransaction.CheckBulkDistributionListFeasibility(exchangeDistributionListDto);

                // Four result fields are copied back so the client can see, per entry, general and
                // per-member validation results plus members and rejected members that were not
                // found.
                dl.ValidationResults = exchangeDistributionListDtoPermissionCheck.ValidationResults;

                dl.MembersValidationResults = exchangeDistributionListDtoPermissionCheck.MembersValidationResults;

                dl.NotFoundMembers = exchangeDistributionListDtoPermissionCheck.NotFoundMembers;
                dl.NotFoundRejectedMembers = exchangeDistributionListDtoPermissionCheck.NotFoundRejectedMembers;

            }


            // The response echoes the caller's own bulk DTO, now holding the results.
            return BuildResponse(inputDto);
        }




        /// <summary>
        /// Add distribution lists in bulk
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [ValidateModel]
        [HttpPost]
        [Audit("ExchangeDistributionList", "AddExchangeDistributionList", "", "input.DisplayName")]
        [Route("bulk")]
        public HttpResponseMessage AddExchangeBulkDistributionList(ExchangeBulkDistributionListDto input)
        {
            //Security, organization validation 
            if (CPermissionCommon.IsSuperAdmin(UserContext.User.Id)) // Check whether user is super admin
            {
                // For super admins every entry in the bulk list is flagged full control before
                // anything is stored.
                foreach (var dl in input.BulkList)
                {
                    dl.HasFullControl = true;
                }
            }


            // Validation results left over from a feasibility check are cleared before the add.
            // The parallel ForAll only touches each entry's own collections, and those collections
            // must be non-null.
            input.BulkList.AsParallel().ForAll(dl => dl.MembersValidationResults.Clear());
            input.BulkList.AsParallel().ForAll(dl => dl.ValidationResults.Clear());

            // The whole bulk list is stored through one transaction call before the background
            // step starts.
            _dlTransaction.AddExchangeBulkDistributionList(input);

            // The same input object is captured by the background task, so that task and the
            // response below share it.
            AsyncTask.Start("AddExchangeBulkDistributionListAsync", () => AddExchangeBulkDistributionListAsync(input), BackgroundTaskType.None);

            
            // The response is built from input right after the background task has been started.
            return BuildResponse(input);
        }


        /// <summary>
        /// Creates a list from a RALMEFEN DTO by converting it and calling the main create with
        /// NewList left at true, so provisioning always follows.
        /// </summary>
        [ValidateModel]
        [HttpPost]
        [Route("~/RALMEFEN/exchange/distribution-lists")]
        [Audit("ExchangeDistributionList", "AddExchangeDistributionList", "", "input.DisplayName")]
        public HttpResponseMessage AddExchangeDistributionList(RalmefenExchangeDistributionListDto input)
        {
            // The duplicate check, super-admin handling and provisioning rules of the main create
            // all apply unchanged to RALMEFEN input.
            return AddExchangeDistributionList(input.ToExchangeDistributionListDto());
        }



        //--------Add RALMEFEN based Update list method--------------

        /// <summary>
        /// Update advanced list properties
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "UpdateListSettings", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/properties")]
        public HttpResponseMessage UpdateListSettings(string organizationName, string groupName,
            ExchangeDistributionListAdvancePropertiesDto listDet)
        {
            // organizationName is not in the route template, so on this route Web API binds it
            // from the query string. When called from the id-based update, the values are passed
            // directly.
            return UpdateListSettings(organizationName, groupName, ConditionalApiUser.Email, listDet);
        }


        /// <summary>
        /// Add list of accepted senders
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "AddListAcceptedSenders", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/accepted-senders")]
        public HttpResponseMessage AddListAcceptedSenders(string organizationName, string groupName, 
            RalmefenExchangeRecipientListDto listDet)
        {
            // The RALMEFEN member text is normalized by ToExchangeListDto before the add: spaces
            // removed, '|'-separated, duplicates dropped.
            return AddListAcceptedSenders(organizationName, groupName, ConditionalApiUser.Email, ToExchangeListDto(listDet), false, false);
        }



        /// <summary>
        /// Add list of refused senders
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "AddListRejectedSenders", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/rejected-senders")]
        public HttpResponseMessage AddListRejectedSenders(string organizationName, string groupName, 
            RalmefenExchangeRecipientListDto listDet)
        {
            // Rejected senders get the same normalization as accepted senders.
            return AddListRejectedSenders(organizationName, groupName, ConditionalApiUser.Email, 
                ToExchangeListDto(listDet), false, false);
        }


        /// <summary>
        ///  Update list member based on uppdate mode ( ADD,REMOVE,OVERRIDE )
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="membersDto"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "UpdateExchangeListMembers", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/members")]
        public HttpResponseMessage UpdateExchangeListMembers(string organizationName, string groupName,
            RalmefenExchangeRecipientListDto membersDto)
        {
            // Members go through ToExchangeListDtoMember, which expands the "individual members"
            // shorthand into a member list and permission ranges.
            return UpdateExchangeListMembers(organizationName, groupName, ConditionalApiUser.Email,
                ToExchangeListDtoMember(membersDto));
        }


        /// <summary>
        /// Reads a list's members by group name on the RALMEFEN route, with organizationName taken
        /// from the query string.
        /// </summary>
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/members", Name = "GetExchangeListMembersRALMEFEN")]
        [HttpGet]
        public HttpResponseMessage GetExchangeListMembers(string organizationName, string groupName)
        {
            // Adds the caller's email, which the id-based member read does not pass.
            return GetExchangeListMembers(organizationName, groupName, ConditionalApiUser.Email);
        }


        /// <summary>
        /// Check for the given user whether it is member of the list
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="memberDto"></param>
        [ValidateModel]
        [HttpGet]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/is-member")]
        public HttpResponseMessage IsUserDistributionListMember(string organizationName, string groupName, 
            [FromUri] IsUserListMemberDto memberDto)
        {
            // The membership query is passed through with the caller's email added.
            return IsUserDistributionListMember(organizationName, groupName, ConditionalApiUser.Email, memberDto);
        }


        /// <summary>
        /// Add users with send on behalf permissions
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "AddListSendOnBehalfUsers", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/send-on-behalf")]
        public HttpResponseMessage AddListSendOnBehalfUsers(string organizationName, string groupName, 
            RalmefenExchangeRecipientListDto listDet)
        {
            // The users to add are normalized into a '|'-separated list without duplicates.
            return AddListSendOnBehalfUsers(organizationName, groupName, ConditionalApiUser.Email, 
            ToExchangeListDto(listDet));
        }

        /// <summary>
        /// Remove users with send on behalf permissions
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveListSendOnBehalfUsers", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/send-on-behalf")]
        public HttpResponseMessage RemoveListSendOnBehalfUsers(string organizationName, string groupName, 
            [FromBody] RalmefenExchangeRecipientListDto listDet)
        {
            // Normalizes the body's user list the same way before removal.
            return RemoveListSendOnBehalfUsers(organizationName, groupName, ConditionalApiUser.Email, 
            ToExchangeListDto(listDet));
        }


        /// <summary>
        /// Get list of distribution list users with permission for sedn on behalf action
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        [ValidateModel]
        [HttpGet]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/send-on-behalf")]
        public HttpResponseMessage GetListSendOnBehalfUsers(string organizationName, string groupName)
        {
            // Read-only; the caller's email is the only value added.
            return GetListSendOnBehalfUsers(organizationName, groupName, ConditionalApiUser.Email);
        }


        /// <summary>
        /// Reads accepted senders by group name, adding the caller's email that the id-based
        /// variant omits.
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/accepted-senders")]
        public HttpResponseMessage GetListAcceptedSenders(string organizationName, string groupName)
        {
            // organizationName arrives from the query string on this route.
            return GetListAcceptedSenders(organizationName, groupName, ConditionalApiUser.Email);
        }


        /// <summary>
        /// Reads rejected senders by group name, passing the caller's email.
        /// </summary>
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/rejected-senders")]
        [HttpGet]
        public HttpResponseMessage GetListRejectedSenders(string organizationName, string groupName)
        {
            return GetListRejectedSenders(organizationName, groupName, ConditionalApiUser.Email);
        }


        /// <summary>
        /// Delete distribution list
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        [HttpDelete]
        [Audit("ExchangeDistributionList", "DeleteExchangeDistributionList", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}")]
        public HttpResponseMessage DeleteExchangeDistributionList(string organizationName, string groupName)
        {
            // Deletes by organization name and group name, with the caller's email.
            return DeleteExchangeDistributionList(organizationName, groupName, ConditionalApiUser.Email);
        }


        /// <summary>
        /// Update DL's administrator
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="adminsDto"></param>
        [ValidateModel]
        [HttpPut]
        [Audit("ExchangeDistributionList", "AddExchangeListAdministrators", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/administrator")]
        public HttpResponseMessage AddExchangeListAdministrators(string organizationName, string groupName,
            RalmefenExchangeRecipientListDto adminsDto)
        {
            // PUT goes through the name-based administrator overload. ToExchangeListDtoAdmins
            // turns the "individual administartors" shorthand into the self-managed list address.
            return AddExchangeListAdministrators(organizationName, groupName, ConditionalApiUser.Email, 
                ToExchangeListDtoAdmins(adminsDto));
        }

        /// <summary>
        /// Remove administrator of the list
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="adminsDto"></param>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveExchangeListAdministrators", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/administrator")]
        public HttpResponseMessage RemoveExchangeListAdministrators(string organizationName, string groupName,
            [FromBody] RalmefenExchangeRecipientListDto adminsDto)
        {
            // Removal applies the same admin shorthand mapping as the add.
            return RemoveExchangeListAdministrators(organizationName, groupName, ConditionalApiUser.Email,
                ToExchangeListDtoAdmins(adminsDto));
        }

        /// <summary>
        /// Remove members of the list
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet"></param>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveListExchangeListMembers", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/members")]
        public HttpResponseMessage RemoveListExchangeListMembers(string organizationName, string groupName, 
            [FromBody] RalmefenExchangeRecipientListDto listDet)
        {
            // The members to remove are spaces-stripped and de-duplicated on '|'.
            return RemoveListExchangeListMembers(organizationName, groupName,  ConditionalApiUser.Email, 
                ToExchangeListDto(listDet));
        }

        /// <summary>
        /// Delete accepted senders of the list 
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet">Contains list of accepted senders to be deleted</param>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveListAcceptedSenders", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/accepted-senders")]
        public HttpResponseMessage RemoveListAcceptedSenders(string organizationName, string groupName, 
            [FromBody] RalmefenExchangeRecipientListDto listDet)
        {
            // Normalizes the accepted senders to delete before delegating.
            return RemoveListAcceptedSenders(organizationName, groupName, ConditionalApiUser.Email, 
                ToExchangeListDto(listDet));
        }


        /// <summary>
        /// Remove refused senders of the list 
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="listDet">Contains list of refused senders to be deleted</param>
        [ValidateModel]
        [HttpDelete]
        [Audit("ExchangeDistributionList", "RemoveListRejectedSenders", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/rejected-senders")]
        public HttpResponseMessage RemoveListRejectedSenders(string organizationName, string groupName,
            [FromBody] RalmefenExchangeRecipientListDto listDet)
        {
            // Normalizes the rejected senders to delete before delegating.
            return RemoveListRejectedSenders(organizationName, groupName, ConditionalApiUser.Email, 
                ToExchangeListDto(listDet));
        }


        /// <summary>
        /// Add administrators of the list
        /// </summary>
        /// <param name="organizationName"></param>
        /// <param name="groupName"></param>
        /// <param name="adminsDto"></param>
        /// <param name="overWrite">Identifies whether the current administrators are replaced</param>
        [ValidateModel]
        [HttpPost]
        [Audit("ExchangeDistributionList", "AddExchangeListAdministrators", "", "groupName")]
        [Route("~/RALMEFEN/exchange/distribution-lists/{groupName}/administrator")]
        public HttpResponseMessage AddExchangeListAdministrators(string organizationName, string groupName,
            RalmefenExchangeRecipientListDto adminsDto, bool overWrite = true)
        {
            // Unlike the PUT overload, this POST resolves the organization itself and updates
            // administrators by organization id. overWrite defaults to true, the same value the
            // create flow uses.
            var org = _orgTransaction.GetOrganizationByName(organizationName);

            // The admin shorthand is mapped before the update, and groupName is used as the list
            // email.
            return UpdateExchangeListAdministrators(org.Id, groupName, ToExchangeListDtoAdmins(adminsDto), overWrite);
        }

        #region Make members for the individuals
        //*************************************************************************************
        private int IndReg(string orgName, string email, ref int nextFree)
        {
            // Range numbers start at 1000500 and advance by 500, and the caller builds each range
            // as nextFree through nextFree + 499.
            var startPoint = 1000500;
            var increment = 500;

            // The list is looked up by email and organization name. ToExchangeListDtoMember passes
            // the group name as the email.
            var dl = _dlTransaction.GetExchangeListDetails(email, orgName);

            var maxAllocatedRange = 0;


            // Only recipient permissions flagged IsRangeUpdate whose trustee contains "dl.range"
            // count as allocated ranges.
            foreach (var item in dl.RecipientPermission)
            {
                if (item.IsRangeUpdate)
                {
                    var trustee = item.Trustee;

                    if (trustee != null)
                        if (trustee.Contains("dl.range"))
                        {
                            // The number starts right after the "dl.range" marker and ends at the
                            // next '@', or at the end of the string when there is none.
                            var len2Remove = trustee.IndexOf("dl.range") + "dl.range".Length;
                            var numEnd = trustee.IndexOf('@', len2Remove);
                            // Text after the marker that is not a number fails TryParse, leaves
                            // index at 0 and never raises the maximum.
                            if (int.TryParse(trustee.Substring(len2Remove, (numEnd < 0 ? trustee.Length : numEnd) - len2Remove), out var index))
                                nextFree = index;
                            // The highest parsed range wins whatever the order of the entries, so
                            // the value assigned to nextFree inside this loop does not survive.
                            if (index > maxAllocatedRange)
                            {
                                maxAllocatedRange = index;
                            }
                        }
                }
            }

            // Example: trustees holding 1000500 and 1001000 give a maximum of 1001000, so nextFree
            // becomes 1001500. With no range trustees it is 1000500.
            if (maxAllocatedRange > 0)
                nextFree = (maxAllocatedRange > 0) ? maxAllocatedRange + increment : startPoint;
            else
                nextFree = startPoint;

            return nextFree;
        }

        /// <summary>
        /// Turns a RALMEFEN recipient list into a '|'-joined sender list. Members must not be null,
        /// because Replace is called on it.
        /// </summary>
        private ExchangeRecipientListDto ToExchangeListDto(RalmefenExchangeRecipientListDto a)
        {
            var b = new ExchangeRecipientListDto();
            // Example: "A | B|A" loses its spaces, splits into A, B, A and becomes "A|B". Distinct
            // keeps first-seen order and compares case-sensitively.
            var senders = a.Members.Replace(" ", "").Split('|').Distinct();
            b.SenderList = string.Join("|", senders);

            return b;
        }

        /// <summary>
        /// Builds the members DTO. The shorthand "individual members", matched after trimming and
        /// lower-casing, becomes a generated self-managed member list with matching permission
        /// ranges.
        /// </summary>
        private ExchangeDistributionListMembersDto ToExchangeListDtoMember(RalmefenExchangeRecipientListDto a)
        {
            var b = new ExchangeDistributionListMembersDto();
            if (a.Members.Trim().ToLower() == "individual members")
            {
                // Low-volume individual self-managed, all users can post to the DL and “Self-join” and “self-unjoin” are allowed.
                var nextFree = 1000500;
                // The first entry returned supplies the base member list; other entries are
                // ignored.
                var individualList = _dlTransaction.GetRALMEFENDistributionListByMembers();
                if (individualList.Count > 0)
                {
                    // The fixed self-managed list address is appended straight after the first
                    // entry's SenderList with no separator added here, so that SenderList must
                    // already end with one.
                    b.Members = individualList[0].SenderList + "dl.self@mail.example;";
                    // IndReg only runs when a base member list exists. In that case the ref
                    // argument moves nextFree past the highest range already on the group.
                    IndReg(a.OrganizationName, a.GroupName, ref nextFree);
                }
                else
                {
                    // Without a base list the members are just the self-managed address, and
                    // nextFree stays at 1000500.
                    b.Members = "dl.self@mail.example;";
                }

                // Example: nextFree 1001500 gives Add and Remove entries for the range 1001500 to
                // 1001999, both on a "dl.range1001500" trustee.
                b.RecipientPermissionsRanges = "Add,dl.range" + nextFree + "@mail.example," +
                                               (nextFree + 499) + "; Remove, dl.range" + nextFree +
                                               "@mail.example," + (nextFree + 499);
            }
            else
            {
                // Any other value is copied verbatim, so the shorthand word check is the only
                // transformation here.
                b.Members = a.Members;

                // Ranges are copied only when given; otherwise they stay at the new DTO's default.
                if (!string.IsNullOrEmpty(a.RecipientPermissionsRanges))
                    b.RecipientPermissionsRanges = a.RecipientPermissionsRanges;
            }


            return b;
        }


        /// <summary>
        /// Maps RALMEFEN admin input to the admin DTO. Only text containing the "individual
        /// administartors" phrase, after trimming and lower-casing, is replaced.
        /// </summary>
        private ExchangeDistributionLisAdministratorsDto ToExchangeListDtoAdmins(RalmefenExchangeRecipientListDto a)
        {
            var b = new ExchangeDistributionLisAdministratorsDto();
            // The null-or-empty check comes first, so null Members skip the shorthand test and are
            // copied through unchanged.
            if (!string.IsNullOrEmpty(a.Members)
                && a.Members.Trim().ToLower().Contains("individual administartors"))
            {
                // the self-managed list address is the list admin
                b.DistributionListAdmin = "dl.self@mail.example";
            }
            else
            {
                // Every other value, including a ';' or '|' separated admin list, is passed
                // through as-is.
                b.DistributionListAdmin = a.Members;
            }

            return b;
        }
       
        //*************************************************************************************
        #endregion
    }
}
