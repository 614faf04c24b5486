/*
 * Serves an HTTP API under office365/public-folders for listing, reading and changing Office 365
 * public folders. The folder list and the general or advanced properties are read straight from
 * the public folder transaction. Creation, deletion and every property change become a queued
 * operation, built by a prepareQueuedOperationInput overload and stored by QueueOperation, so the
 * caller gets an acknowledgement or a Guid rather than the finished result. Most change actions
 * first load the folder with GetO365PublicFolder for the authenticated user, so an error or a
 * missing folder stops the request before anything is queued. Sender-list actions may also apply
 * the change directly and add a Track-URL header.
 */
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.CommonModel;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.OperationsHelpers;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("office365/public-folders")]
    [ValidateRights]
    public partial class Office365PublicFolderController : BaseController
    {
        /// <summary>
        /// Used only by the listing action, to check whether a non-admin caller may see the
        /// requested principal's folders.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Passed only into the overload that prepares the queued operation for adding email
        /// addresses.
        /// </summary>
        private readonly IExchangeMailDomainTransaction _mailDomainTransaction;
        /// <summary>
        /// Reads public folders and their properties. When the helper reports no Exchange 2010
        /// compatibility, it also applies accepted and rejected sender changes directly.
        /// </summary>
        private readonly IOffice365PublicFolderTransaction _o365PublicFolderTransaction;
        /// <summary>
        /// Every change action and every queued read goes through this queue. A returned id of zero
        /// or less is treated as a failure to queue.
        /// </summary>
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        /// <summary>
        /// Turns the caller's organization lineage and the search term into the term actually sent
        /// to the folder search.
        /// </summary>
        private readonly IOrganizationTransaction _organizationTransaction;

        /// <summary>
        /// All five dependencies come in through the constructor and are kept in readonly fields.
        /// Nothing here checks them for null, so a missing registration shows up only when an
        /// action first uses that field.
        /// </summary>
        public Office365PublicFolderController(IOrganizationTransaction organizationTransaction,
            IExchangeMailDomainTransaction mailDomainTransaction,
            IUserPermissionsTransaction userPermTransaction,
            IOffice365PublicFolderTransaction o365PublicFolderTransaction,
            IQueuedOperationTransaction queuedOperationTransaction)
        {
            // The fields are set once here and never reassigned, so each request's instance keeps
            // the same set of transactions for its whole life.
            this._userPermTransaction = userPermTransaction;
            this._mailDomainTransaction = mailDomainTransaction;
            this._o365PublicFolderTransaction = o365PublicFolderTransaction;
            this._queuedOperationTransaction = queuedOperationTransaction;
            this._organizationTransaction = organizationTransaction;
        }

        #region Public Folder
        /// <summary>
        /// This method will returns the list of public folders in Office365
        /// </summary>
        /// <param name="searchDto"></param>
        /// <remarks>
        /// This method will returns the list of public folders in Office365
        /// </remarks>
        /// <response code="200">List of public folders has been returned successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllExchangePublicFolders([FromUri] O365PublicFolderSearchDto searchDto)
        {
            // The caller's role, id, organization id and organization lineage all come from this
            // user. Those values decide both the access check and the defaults filled into the
            // search.
            var authenticatedApiUser = this.GetAuthenticatedUser();

            // Non-admin callers must pass a per-principal access check. Admins skip it and only
            // get missing ids filled in.
            if (authenticatedApiUser.Role != Role.Admin)
            {
                // The check runs on the PrincipalId as sent, before any default is applied. So a
                // non-admin who leaves it at 0 is checked against principal 0, not against their
                // own id.
                if (_userPermTransaction.HasAccessToUser(authenticatedApiUser.Id, searchDto.PrincipalId))
                {
                    // A PrincipalId of 0 means the caller named no principal. For example, user 42
                    // sending 0 ends up searching as principal 42.
                    if (searchDto.PrincipalId == 0)
                    {
                        searchDto.PrincipalId = authenticatedApiUser.Id;
                    }
                    // For non-admins the search term is always rewritten with the caller's
                    // lineage, whatever PrincipalId they sent. This keeps their search inside
                    // their own organization's lineage.
                    searchDto.SearchTerm = _organizationTransaction.TranslateToLineageSearchTerm(authenticatedApiUser.Organization.Lineage, searchDto.SearchTerm);
                }
                else
                {
                    // The third argument names the input field the error relates to, here the
                    // PrincipalId the caller could not access.
                    ErrorModel forbiddenError = new ErrorModel(HttpStatusCode.Forbidden, "You are not authorized to access these public folders.", "PrincipalId");
                    return this.Request.CreateResponse(HttpStatusCode.Forbidden, forbiddenError);
                }
            }
            else
            {
                // An admin who sends OrganizationId 0 is scoped to their own organization. A
                // non-zero value is left as sent, which lets an admin target another organization.
                if (searchDto.OrganizationId == 0)
                {
                    searchDto.OrganizationId = authenticatedApiUser.OrganizationId;
                }
                // An admin's term is translated only when PrincipalId was 0. An admin who sends,
                // say, PrincipalId 7 keeps the raw search term.
                if (searchDto.PrincipalId == 0)
                {
                    searchDto.PrincipalId = authenticatedApiUser.Id;
                    searchDto.SearchTerm = _organizationTransaction.TranslateToLineageSearchTerm(authenticatedApiUser.Organization.Lineage, searchDto.SearchTerm);
                }
            }

            // The DTO type is written fully qualified, which ties it to the Office365 models
            // namespace among the several model namespaces imported above. The search runs with
            // both the adjusted DTO and the caller.
            OperationResult<O365PublicFolderSearchCollectionDto<BRARENEX.Workflow.Apis.Models.Office365.O365PublicFolderDto>> operationResult = _o365PublicFolderTransaction.GetO365PublicFolders(searchDto, authenticatedApiUser);
            // Errors come first, and a null result is turned into 404. A non-null result is
            // returned as is, so an empty collection still comes back as 200.
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            else if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }
            else
            {
                return this.Request.CreateResponse(HttpStatusCode.OK, operationResult.Result);
            }
        }

        /// <summary>This method will add the public folder in Office365 </summary>
        /// <param name="input"></param>
        /// <remarks>This method will add the public folder in Office365 </remarks>
        /// <response code="200">Public folder has been added successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("")]
        [HttpPost]
        [ValidateModel]
        [Audit("Office365PublicFolder", "AddO365PublicFolder", "", "input.PFName")]
        public HttpResponseMessage AddExchangePublicFolder(O365PublicFolderDto input)
        {
            // The caller is passed into the prepared input, so the queued creation carries who
            // asked for it.
            var authenticatedApiUser = this.GetAuthenticatedUser();

            // Here subType is only echoed in the response. The overload that takes the DTO and the
            // user is called without it.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.CreateO365PublicFolder;
            var queuedOperationInput = prepareQueuedOperationInput(input, authenticatedApiUser);
            // Creation is not done here. The folder is only added to the queue, and success means
            // the queue accepted it.
            int queuedOpId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            // A queue id of zero or less gives an empty 500. Nothing else is rolled back because
            // nothing else has happened yet.
            if (queuedOpId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The anonymous object gives the client a success flag and the operation subtype
            // instead of the new folder, since the folder does not exist yet.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });
            return responseMessage;
        }

        /// <summary>
        /// This method will return the details of the public folder in Office365
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>
        /// This method will return the details of the public folder in Office365
        /// </remarks>
        /// <response code="200">Public folder details have been returned successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}", Name = "GetOffice365PublicFolderDetails")]
        [HttpGet]
        public HttpResponseMessage GetOffice365PublicFolderDetails(int publicFolderId)
        {
            // GetO365PublicFolder receives the caller along with the id, so whether a folder is
            // visible may depend on who asks.
            var authenticatedApiUser = this.GetAuthenticatedUser();

            OperationResult<PublicFolderDto> operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            // A folder that does not exist, or that this caller cannot see, produces a null result
            // and becomes 404 rather than an error from the transaction.
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }

            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, operationResult.Result);
            return responseMessage;
        }

        /// <summary>
        /// This method will delete the public folder in Office365
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>
        /// This method will delete the public folder in Office365
        /// </remarks>
        /// <response code="200">Public folder has been deleted successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}")]
        [HttpDelete]
        [Audit("Office365PublicFolder", "DeleteO365PublicFolder", "publicFolderId", "")]
        public HttpResponseMessage DeleteExchangePublicFolder(int publicFolderId)
        {
            // Before deletion is queued, the folder is loaded for this caller. An id that resolves
            // to nothing gets 404, and no delete operation is created for it.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }
            // Deletion uses the overload that takes only the folder id and the subtype, because a
            // delete needs no extra data.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.DeleteO365PublicFolder;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queuedOpId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            // Reaching this point means the folder existed when it was checked. Because the delete
            // runs later, a 200 here confirms only that the request was queued.
            if (queuedOpId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The reply carries no Guid and no Track-URL, only the flag and the subtype constant.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }

        /// <summary>This method will update the o365 public folder</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will update the o365 public folder </remarks>
        /// <response code="200">Public folder has been updated successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/general-properties")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "UpdateO365PublicFolderGeneralProperties", "publicFolderId", "")]
        public HttpResponseMessage UpdateExchangePublicFolderGeneralProperties(int publicFolderId, O365PublicFolderGeneralPropertiesDto input)
        {
            // The load-then-queue order matters: the existence check must come before
            // QueueOperation, or a request for a missing folder would still be queued.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }

            // The subtype is never passed to the overload below. The kind of operation is
            // therefore set by the overload chosen for this input type, and the constant is only
            // reported back.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.UpdateO365PublicFolderGeneralProperties;
            // The overload is picked by the type of input, here
            // O365PublicFolderGeneralPropertiesDto, which bundles the id with the new values.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input);
            // Any id at or below zero gives an empty 500, the same as the other queueing actions.
            int qoId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (qoId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }

        /// <summary>
        /// This method will return the general properties of public folder which contains Name, Alias, Owners and Managers.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>
        /// This method will return the general properties of public folder which contains Name, Alias, Owners and Managers. This method will be used on Office 365 public folder detail page 
        /// </remarks>
        /// <response code="200">Public folder has been returned successfully.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/general-properties", Name = "GetOffice365PublicFolderGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetOffice365PublicFolderGeneralProperties(int publicFolderId)
        {
            // Unlike the update actions, this read does not fetch the authenticated user. It
            // passes only the folder id to the transaction.
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolderGeneralProperties(publicFolderId);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            // Both property reads return 404 with the same message and field name as the detail
            // read, whichever part could not be found.
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, operationResult.Result);
        }

        /// <summary>This method will update the o365 public folder advanced properties</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will update the o365 public folder advanced properties </remarks>
        /// <response code="200">Public folder advanced has been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/advanced-properties")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "UpdateO365PublicFolderAdvancedProperties", "publicFolderId", "")]
        public HttpResponseMessage UpdateExchangePublicFolderAdvancedProperties(int publicFolderId, O365PublicFolderAdvancedPropertiesDto input)
        {
            // The update is queued only after the same folder lookup used by the general
            // properties update has passed.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }

            // As with the general properties update, the constant is only placed in the response.
            // The overload below takes no subtype.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.UpdateO365PublicFolderAdvancedProperties;
            // Here the overload is chosen by the type O365PublicFolderAdvancedPropertiesDto.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }

            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }
        /// <summary>
        /// This method will return the advanced properties of the public folder. Advanced properties contain whether user can send to public folder directly, block sender or include sender directly, delivery restriction, hide from addressbook, setting password etc.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>
        /// This method will return the advanced properties of the public folder. Advanced properties contain whether user can send to public folder directly, block sender or include sender directly, delivery restriction, hide from addressbook, setting password etc.
        /// </remarks>
        /// <response code="200">Public folder advanced properties has been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/advanced-properties", Name = "GetOffice365PublicFolderAdvancedProperties")]
        [HttpGet]
        public HttpResponseMessage GetOffice365PublicFolderAdvancedProperties(int publicFolderId)
        {
            // This read, like the general properties read, skips the authenticated user and sends
            // only the id to the transaction.
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolderAdvancedProperties(publicFolderId);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }
            return this.Request.CreateResponse(HttpStatusCode.OK, operationResult.Result);
        }

        /// <summary>
        /// This method will return the Permission properties of the public folder. 
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>
        /// This method will return the permissions of the public folder. 
        /// </remarks>
        /// <response code="200">Public folder permissions have been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/permissions", Name = "GetOffice365PublicFolderPermissions")]
        [HttpGet]
        public HttpResponseMessage GetOffice365PublicFolderPermissions(int publicFolderId)
        {
            // Permissions are not read here at all: the read is itself queued, and the caller gets
            // a Guid for the pending result.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.GetO365PublicFolderPermissions;
            // Reads use the overload that takes the folder id and the subtype. The subtype alone
            // decides what the queued read fetches.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The ToGuid extension turns the queued operation's integer id into the Guid that the
            // client receives for this read.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queuedOperationId.ToGuid() });
            return responseMessage;
        }

        /// <summary>This method will update the o365 public folder permissions</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will update the o365 public folder permissions </remarks>
        /// <response code="200">Public folder permissions have been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/permissions")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "UpdateO365PublicFolderPermissions", "publicFolderId", "")]
        public HttpResponseMessage UpdateExchangePublicFolderPermissions(int publicFolderId, UpdatePFClientPermission input)
        {
            // The folder is loaded and null-checked before the permission change is queued, just
            // as in the property updates.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }

            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.UpdateO365PublicFolderPermissions;
            // The overload is chosen by the type UpdatePFClientPermission, with no subtype passed
            // in.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            // This action alone answers a failed queue with a body. The ErrorModel is tagged
            // QueuedOperation, where the other actions return an empty 500.
            if (queuedOperationId <= 0)
            {
                const string errormessage = "There was an internal server error occured while accessing operation queue.";
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.InternalServerError, errormessage, "QueuedOperation");
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError, errorModel);
            }
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }

        /// <summary>
        ///  This method will return the accepted senders of the public folder.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>This method will return the accepted senders of the public folder.</remarks>
        /// <response code="200">Public folder accepted senders have been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/accepted-senders")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetPublicFolderAcceptedSenders(int publicFolderId)
        {
            // Like the permissions read, this read of accepted senders is queued rather than
            // answered inline.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.AcceptedSenders;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queueOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queueOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // Only the Guid comes back. This read adds no Track-URL header.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queueOperationId.ToGuid() });
            return responseMessage;
        }

        /// <summary>This method will add recipient to the list of public folder accepted senders.</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will add recipient to the list of public folder accepted senders.</remarks>
        /// <response code="200">Public folder accepted senders have been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/accepted-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "AddPublicFolderAcceptedSenders", "publicFolderId", "")]
        public HttpResponseMessage AddPublicFolderAcceptedSenders(int publicFolderId, ExchangeRecipientListDto input)
        {
            // Unlike the update actions, the sender-list actions do not look up the folder first.
            // They queue the change straight away.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.AddPublicFolderAcceptedSenders;
            // This overload takes the recipient list and the subtype, so the subtype does reach
            // the prepared input here.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The operation is queued before this check, so it stays queued whichever branch
            // follows.
            bool compatibility = ExchangeCompatibilityHelper.IsExchange2010Compatible();
            // When compatible, the reply is just the flag and the subtype, and the direct add
            // below is skipped.
            if (compatibility)
            {
                var result = this.Request.CreateResponse(HttpStatusCode.OK, new
                {
                    QueuedOperationSuccessfull = true,
                    QueuedOperationSubType = subType
                });
                return result;
            }
            // The recipient list is enumerated here and again by Count() below, so it must allow
            // repeated enumeration.
            IEnumerable<string> emailAddresses = input.Select(k => k.EmailAddress);
            // The return value is compared with the number of recipients sent. For example,
            // sending 3 addresses and getting 2 back gives 400. The queued operation from above is
            // not withdrawn.
            if (_o365PublicFolderTransaction.AddPublicFolderAcceptedSenders(publicFolderId, emailAddresses) < input.Count())
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.BadRequest, "Some accepted senders could not be added.", "EmailAddress");
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorModel);
            }

            // RequestTracker is built from the folder id, the subtype and the queue transaction,
            // and it supplies the Track-URL value.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queuedOperationId.ToGuid() });
            // Only the non-compatible path reaches this header. The compatible branch returned
            // earlier without it.
            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>This method will remove recipient from the list of accepted senders of the public folder.</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will remove recipient from the list of accepted senders of the public folder.</remarks>
        /// <response code="200">recipient has been removed from the list of accepted senders.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365PublicFolder", "RemovePublicFolderAcceptedSenders", "publicFolderId", "")]
        public HttpResponseMessage RemovePublicFolderAcceptedSenders(int publicFolderId, [FromBody] ExchangeRecipientListDto input)
        {
            // Removal follows the same order as adding: queue first, then check compatibility,
            // then possibly apply directly.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.RemovePublicFolderAcceptedSenders;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // As with adding, compatibility short-circuits to the flag-and-subtype reply.
            bool compatibility = ExchangeCompatibilityHelper.IsExchange2010Compatible();
            if (compatibility)
            {
                var result = this.Request.CreateResponse(HttpStatusCode.OK, new
                {
                    QueuedOperationSuccessfull = true,
                    QueuedOperationSubType = subType
                });
                return result;
            }
            // Only each recipient's EmailAddress is passed on. Other fields of the DTO are ignored
            // by the direct call.
            IEnumerable<string> emailAddresses = input.Select(k => k.EmailAddress);
            // The test is reversed compared with adding. Here any positive return gives 400, for
            // example 1 with two addresses sent, and only 0 or less counts as success.
            if (_o365PublicFolderTransaction.RemovePublicFolderAcceptedSenders(publicFolderId, emailAddresses) > 0)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.BadRequest, "Some accepted senders could not be removed.", "EmailAddress");
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorModel);
            }
            // The tracker is created only after the direct removal has succeeded.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queuedOperationId.ToGuid() });
            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>
        ///  This method will return the rejected senders of the public folder.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>This method will return the rejected senders of the public folder.</remarks>
        /// <response code="200">Rejected senders of the public folder have been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/rejected-senders")]
        [HttpGet]
        public HttpResponseMessage GetPublicFolderRejectedSenders(int publicFolderId)
        {
            // The rejected senders read mirrors the accepted senders read, with its own subtype.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.RejectedSenders;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queueOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queueOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // As with the other queued reads, no Track-URL header is added.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queueOperationId.ToGuid() });
            return responseMessage;
        }

        /// <summary>This method will add recipient to the list of public folder rejected senders.</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will add recipient to the list of public folder rejected senders.</remarks>
        /// <response code="200">Public folder rejected senders have been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/rejected-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "AddPublicFolderRejectedSenders", "publicFolderId", "")]
        public HttpResponseMessage AddPublicFolderRejectedSenders(int publicFolderId, ExchangeRecipientListDto input)
        {
            // The rejected senders add follows the accepted senders add, step by step, with
            // different subtype and transaction calls.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.AddPublicFolderRejectedSenders;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The compatible path again returns right after queueing.
            bool compatibility = ExchangeCompatibilityHelper.IsExchange2010Compatible();
            if (compatibility)
            {
                var result = this.Request.CreateResponse(HttpStatusCode.OK, new
                {
                    QueuedOperationSuccessfull = true,
                    QueuedOperationSubType = subType
                });
                return result;
            }
            // Email addresses are taken out of the DTO list, the same way as in the accepted
            // senders add.
            IEnumerable<string> emailAddresses = input.Select(n => n.EmailAddress);
            // Fewer successes than recipients sent gives 400. For example, 4 sent and 4 returned
            // passes, while 4 sent and 3 returned fails.
            if (_o365PublicFolderTransaction.AddPublicFolderRejectedSenders(publicFolderId, emailAddresses) < input.Count())
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.BadRequest, "Some rejected senders could not be added.", "EmailAddress");
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorModel);
            }
            // The tracker is built only when every recipient was reported as added.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                Guid = queuedOperationId.ToGuid()
            });

            // The body holds only the Guid, and tracking is provided through the header.
            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>This method will remove recipient from the list of rejected senders of the public folder.</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="mbxDet"></param>
        /// <remarks>This method will remove recipient from the list of rejected senders of the public folder.</remarks>
        /// <response code="200">recipient has been removed from the list of rejected senders.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/rejected-senders")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365PublicFolder", "RemovePublicFolderRejectedSenders", "publicFolderId", "")]
        public HttpResponseMessage RemovePublicFolderRejectedSenders(int publicFolderId, [FromBody] ExchangeRecipientListDto mbxDet)
        {
            // The DTO parameter is named mbxDet here. It plays the same role as input in the other
            // sender-list actions.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.RemovePublicFolderRejectedSenders;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, mbxDet, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // When compatible, the reply carries the flag and the subtype, exactly as in the other
            // sender-list actions.
            bool compatibility = ExchangeCompatibilityHelper.IsExchange2010Compatible();
            if (compatibility)
            {
                var result = this.Request.CreateResponse(HttpStatusCode.OK, new
                {
                    QueuedOperationSuccessfull = true,
                    QueuedOperationSubType = subType
                });
                return result;
            }
            // Email addresses are taken out of mbxDet for the direct removal.
            IEnumerable<string> emailAddresses = mbxDet.Select(m => m.EmailAddress);
            // Any positive return gives 400, the same test as the accepted senders removal.
            if (_o365PublicFolderTransaction.RemovePublicFolderRejectedSenders(publicFolderId, emailAddresses) > 0)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.BadRequest, "Some rejected senders could not be removed.", "EmailAddress");
                return this.Request.CreateResponse(HttpStatusCode.BadRequest, errorModel);
            }

            // This success path attaches a Track-URL, but its body holds the flag and the subtype,
            // not a Guid.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });
            
            // The header is added to the flag-and-subtype response, so clients must use the
            // header, not a body Guid, to track this removal.
            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>
        ///  This method will return the email addresses of the public folder.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>This method will return email address of the public folder.</remarks>
        /// <response code="200">Public folder email addresses have been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/email-addresses")]
        [HttpGet]
        public HttpResponseMessage GetPublicFolderEmailAddresses(int publicFolderId)
        {
            // The read of email addresses is queued like the other reads, using the EmailAddresses
            // subtype.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.EmailAddresses;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queueOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queueOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The client gets the Guid and no tracking header.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queueOperationId.ToGuid() });
            return responseMessage;
        }

        /// <summary>This method will add email addresses of the public folder. Email address format should be as follows @domain.onmicrosoft.com.</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will add addresses of the public folder. Email address format should be as follows @domain.onmicrosoft.com.</remarks>
        /// <response code="200">Public folder email addresses have been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/email-addresses")]
        [HttpPost]
        [ValidateModel]
        [Audit("Office365PublicFolder", "AddPublicFolderEmailAddresses", "publicFolderId", "")]
        public HttpResponseMessage AddPublicFolderEmailAddresses(int publicFolderId, AddRecipientEmailAddressDto input)
        {
            // Adding email addresses has no compatibility branch and no direct call. It only
            // queues the change and tracks it.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.AddPublicFolderEmailAddresses;
            // This is the only overload that also takes the mail domain transaction, so domain
            // data can be used while the operation is prepared.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input, _mailDomainTransaction, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }

            // The tracker always gets this subtype constant. That is the same value passed into
            // the prepared input above.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                Guid = queuedOperationId.ToGuid()
            });

            // The reply has both a body Guid and a Track-URL header, unlike most other queueing
            // actions.
            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>This method will remove email address of the public folder</summary>
        /// <param name="publicFolderId"></param>
        /// <param name="mbxDet"></param>
        /// <remarks>This method will remove email address of the public folder.</remarks>
        /// <response code="200">Email address has been removed from the public folder.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/email-addresses")]
        [HttpDelete]
        [ValidateModel]
        [Audit("Office365PublicFolder", "DeletePublicFolderEmailAddresses", "publicFolderId", "")]
        public HttpResponseMessage DeletePublicFolderEmailAddresses(int publicFolderId, [FromUri] DeleteRecipientEmailAddressDto mbxDet)
        {
            // The input is prepared before subType is declared and without it. The overload is
            // chosen by DeleteRecipientEmailAddressDto, which is bound from the URI.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, mbxDet);
            // The constant is used only for the tracker and the response.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.DeletePublicFolderEmailAddress;
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }

            // The removal gets a tracker even though no direct call is made, which differs from
            // the sender-list actions.
            RequestTracker rt = new RequestTracker(publicFolderId, subType, _queuedOperationTransaction);
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            responseMessage.Headers.Add("Track-URL", rt.TrackingURL());
            return responseMessage;
        }

        /// <summary>
        ///  This method will return the forwarding address of the public folder.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <remarks>This method will return forwarding address of the public folder.</remarks>
        /// <response code="200">Public folder forwarding address have been returned.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/forwarding-address")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetPublicFolderForwardingAddress(int publicFolderId)
        {
            // The forwarding address read is queued under the ForwardingAddress subtype.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.ForwardingAddress;
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, subType);
            int queueOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queueOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // As with the other reads, the Guid is all that comes back.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new { Guid = queueOperationId.ToGuid() });
            return responseMessage;
        }

        /// <summary>This method will update forwarding address of the public folder. Email address format should be as follows
        /// @domain.onmicrosoft.com.
        /// </summary>
        /// <param name="publicFolderId"></param>
        /// <param name="input"></param>
        /// <remarks>This method will update forwarding address of the public folder. Email address format should be as follows
        /// @domain.onmicrosoft.com.
        /// </remarks>
        /// <response code="200">Public folder forwarding address has been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        [Route("{publicFolderId:int:min(1)}/forwarding-address")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "UpdatePublicFolderForwardingAddress", "publicFolderId", "")]
        public HttpResponseMessage UpdatePublicFolderForwardingAddress(int publicFolderId, O365PublicFolderForwardingDto input)
        {
            // Before the forwarding change is queued, the folder is loaded and null-checked for
            // the caller.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }

            // Here the subtype is passed to the overload, unlike the property and permission
            // updates.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.UpdateForwardingAddress;
            // This overload takes the forwarding DTO and the subtype together.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, input, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }

        /// <summary>
        /// This method will enable/disable public folder.
        /// </summary>
        /// <remarks>
        /// This method will enable/disable public folder.
        /// </remarks>
        /// <response code="200">Public folder enable or disable status has been updated.</response>
        /// <response code="400">Bad request.</response>
        /// <response code="401">Unauthorized.</response>
        /// <param name="pfDet"></param>
        /// <param name="publicFolderId"></param>
        /// <returns></returns>
        [Route("{publicFolderId:int:min(1)}/enable-disable")]
        [HttpPut]
        [ValidateModel]
        [Audit("Office365PublicFolder", "EnableDisablePublicFolder", "publicFolderId", "")]
        public HttpResponseMessage EnableDisablePublicFolder(int publicFolderId, O365PublicFolderEnableDisableDto pfDet)
        {
            // Enabling or disabling waits until the same lookup has passed, so a folder id that
            // resolves to nothing gives 404 and nothing is queued.
            var authenticatedApiUser = this.GetAuthenticatedUser();
            var operationResult = _o365PublicFolderTransaction.GetO365PublicFolder(publicFolderId, authenticatedApiUser);
            if (operationResult.ErrorOccured)
            {
                return this.CreateErrorResponse(operationResult);
            }
            if (operationResult.Result == null)
            {
                ErrorModel errorModel = new ErrorModel(HttpStatusCode.NotFound, "No public folder found.", "PublicFolder");
                return this.Request.CreateResponse(HttpStatusCode.NotFound, errorModel);
            }
            // Whether the folder is enabled or disabled depends on the DTO contents. The subtype
            // is the same for both.
            const string subType = BRARENEX.Common.Constants.HCOQueuedOperationSubType.EnableDisablePublicFolder;
            // Both the pfDet DTO and the subtype go into the prepared input.
            var queuedOperationInput = prepareQueuedOperationInput(publicFolderId, pfDet, subType);
            int queuedOperationId = _queuedOperationTransaction.QueueOperation(queuedOperationInput);
            if (queuedOperationId <= 0)
            {
                return this.Request.CreateResponse(HttpStatusCode.InternalServerError);
            }
            // The response confirms only that the change was queued, not the folder's new state.
            var responseMessage = this.Request.CreateResponse(HttpStatusCode.OK, new
            {
                QueuedOperationSuccessfull = true,
                QueuedOperationSubType = subType
            });

            return responseMessage;
        }

        #endregion
    }
}
