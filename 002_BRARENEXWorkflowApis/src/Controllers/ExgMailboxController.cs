/*
 * Serves the HTTP endpoints for Exchange mailboxes: creating them one at a time or in bulk,
 * enabling, disabling and deleting them, reading and changing their settings, and handling PST
 * import and export requests, user photos and signatures. Almost every action follows the same
 * path. It loads the caller-scoped mailbox record, returns the reply built by a validator if a
 * check fails, loads an ExgConfigurationOpContext for the mailbox's organization and location, and
 * delegates to ExgMailboxOp or a transaction. It then wraps the resulting StatusDto in a response.
 * Write actions also run a hook. Add, bulk update, status change and delete also adjust
 * organization mailbox seats.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Commands.Exchange;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Commands.OperationExecution;
using BRARENEX.Workflow.Apis.Commands.ServerResources;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Resources;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Models.UserPermissions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every route below is relative to exchange/mailboxes, and ValidateRights runs before each
    /// action. Constraints such as int:min(1) are checked during routing. A request for mailbox 0
    /// or a negative id therefore never matches those routes, and the action body never sees such
    /// ids. The two async-policies routes have no constraint on the id segment.
    /// </summary>
    [RoutePrefix("exchange/mailboxes")]
    [ValidateRights]
    public class ExgMailboxController : BaseController
    {
        /// <summary>
        /// The transaction services are injected once and never reassigned, because the fields are
        /// readonly. Each action uses only the few it needs and creates fresh op and context
        /// objects per request, so no request state is kept in these fields.
        /// </summary>
        private readonly IUserPermissionsTransaction _usersPermissions;
        /// <summary>
        /// Almost every action starts with this service. GetExgMailboxDetailsAsync(id, UserDto.Id)
        /// loads the stored mailbox record for the calling user. The same instance is handed to
        /// every ExgMailboxOp, ExgMailboxBulkOp and ExgMailboxHookOp the actions create.
        /// </summary>
        private readonly IExgMailboxTransaction _exgMailboxTransaction;
        private readonly IOrganizationTransaction _orgTransaction;
        /// <summary>
        /// Passed into every ExgConfigurationOpContext except the one built by
        /// CheckBulkMailboxFeasibility. It is also used directly to create, list and update the
        /// queued operations behind PST import and export.
        /// </summary>
        private readonly IQueuedOperationTransaction _queuedOperationTx;
        private readonly IServerResourcesReportTransaction _serverResourcesReportTransaction;
        /// <summary>
        /// Used by the bulk actions and the PST and network-share lookups for server role settings,
        /// server details and network share folders.
        /// </summary>
        private readonly IServersTransaction _serverTransaction;
        private readonly IExchangePublicFolderTransaction _exgPublicFolderTransaction;
        /// <summary>
        /// Backs every ExgConfigurationOpContext. It is also called directly for password change,
        /// bulk feasibility, user photo set and remove, and account expiry updates.
        /// </summary>
        private readonly IExgConfTransaction _exgConfTransaction;
        /// <summary>
        /// Supplies the stored PST request details and the per-server-role PST permission settings
        /// read by the PST endpoints.
        /// </summary>
        private readonly IExchangePstFileTransaction _exgPstFileTransaction;
        private readonly IExchangeUserPhotoTransaction _usrPhoTransaction;
        private readonly IUserTransaction _userTransaction;
        /// <summary>
        /// Handed to every hook execution in this controller, both the synchronous
        /// ExgMailboxHookOp.ExecuteHook calls and the background EmailHelper.ExecuteMailboxHook
        /// calls.
        /// </summary>
        private readonly IEmailHelperTransaction _emailHelperTx;

        /// <summary>
        /// Only stores the injected services. The parameter order differs from the field order, so
        /// each assignment below pairs them by name. Reordering the parameters does not change
        /// which field receives which service.
        /// </summary>
        public ExgMailboxController(IExgMailboxTransaction imailboxTransaction,
                                    IUserPermissionsTransaction userPermTransaction,
                                    IOrganizationTransaction organizationTransaction,
                                    IServerResourcesReportTransaction serverResourceTransaction,
                                    IServersTransaction serversTransaction,
                                    IQueuedOperationTransaction queuedOperationTransaction,
                                    IExchangePublicFolderTransaction exgPublicFolderTransaction,
                                    IExgConfTransaction exchangeTransaction,
                                    IExchangePstFileTransaction exchangePstFileTransaction,
                                    IExchangeUserPhotoTransaction exchangeUserPhotoTransaction,
                                    IUserTransaction usersTransaction,
                                    IEmailHelperTransaction emailHelperTransaction)

        {
            _exgMailboxTransaction = imailboxTransaction;
            _usersPermissions = userPermTransaction;
            _orgTransaction = organizationTransaction;
            _exgPublicFolderTransaction = exgPublicFolderTransaction;
            _serverResourcesReportTransaction = serverResourceTransaction;
            _serverTransaction = serversTransaction;
            _exgConfTransaction = exchangeTransaction;
            _queuedOperationTx = queuedOperationTransaction;
            _exgPstFileTransaction = exchangePstFileTransaction;
            _usrPhoTransaction = exchangeUserPhotoTransaction;
            _userTransaction = usersTransaction;
            _emailHelperTx = emailHelperTransaction;
        }

        /// <summary>
        /// Creates one mailbox. The organization must be valid for the caller and the add request
        /// must pass ExgMailboxOp validation against the loaded configuration. Only after both
        /// checks is the mailbox queued. The reply carries the reference number of the queued work,
        /// not the mailbox, and the audit entry records input.DisplayName.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddExgMailbox, "", "input.DisplayName")]
        [ValidateModel()]
        [HttpPost]
        [Route("")]
        public HttpResponseMessage AddExgMailbox(ExgAddMailboxDto input)
        {
            try
            {
                ExgMailboxDto cResDto = new ExgMailboxDto();
                // .Result blocks the request thread until the lookup finishes. A fault in the
                // lookup arrives as an AggregateException and is handled by the catch below like
                // any other exception.
                var organizationDetails = _orgTransaction.GetOrganizationByIdAsync(input.OrganizationId).Result;
                // IsValidOrganization returns true when the organization can be used by this
                // caller. On false it has already built the error reply, so the action returns
                // that reply unchanged.
                if (!organizationDetails.IsValidOrganization(UserDto.Id, out HttpResponseMessage errorResponse))
                    return errorResponse;

                // ExgMailboxOp wraps the mailbox transaction. The actions in this controller
                // create it fresh per request, so it carries no state between calls.
                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                // Load binds the context to input.OrganizationId and input.Location. The
                // validation and AddMailbox calls below therefore act against the Exchange
                // configuration of that location, not of some default one.
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(input.OrganizationId, input.Location);
                // The polarity is the reverse of IsValidOrganization. Every
                // GetValidatedResponseFor... method returns true when it found a problem, and the
                // out parameter then holds the reply. A false result means the request may
                // proceed.
                if (exgMbxOp.GetValidatedResponseForAddMailbox(input, exgMbxConfOpCtx, UserDto.Id, out errorResponse))
                    return errorResponse;

                // Room and equipment mailboxes always get the reset policy disabled and a
                // generated password, overriding what the client sent. Because validation has
                // already run above, that generated password is not passed through
                // GetValidatedResponseForAddMailbox. Every other type keeps input.Password as
                // validated.
                if (input.MailboxType.Equals(ExchangeMailboxType.RoomMailbox.ToString()) ||
                    input.MailboxType.Equals(ExchangeMailboxType.EquipmentMailbox.ToString()))
                {
                    input.DisablePasswordResetPolicy = true;
                    input.Password = GetRandomPassword();
                }

                // AddMailbox returns a DTO with two parts. TargetResourceId identifies the new
                // mailbox in Exchange, and ReferenceNumber identifies the queued work the client
                // can track.
                var exgResDto = exgMbxOp.AddMailbox(input, exgMbxConfOpCtx);
                string resMbxGuid = exgResDto.TargetResourceId;

                if (input.SendWelcomeEmail.GetValueOrDefault())
                    cResDto = exgMbxOp.GetMailboxDetailsAsync(organizationDetails.Id, exgMbxConfOpCtx, resMbxGuid).Result.Mailbox;

                // A 200 here means only that adding has started. The client follows
                // ReferenceNumber to learn whether the mailbox was actually created.
                var response = new StatusDto
                {
                    StatusMessage = CommonMessages.AddingMessage("Exchange mailbox"),
                    ReferenceNumber = exgResDto.ReferenceNumber
                };
                return Request.CreateResponse(HttpStatusCode.OK, response);
            }
            catch (Exception ex)
            {
                // Logs with the display name for context, then rethrows so the Web API pipeline
                // produces the error reply.
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredCreateExgMailboxMessage(input.DisplayName), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Enables or disables a mailbox. If the stored status already equals the requested one,
        /// the action answers 204 and touches nothing else. Otherwise it applies the action,
        /// adjusts the organization's mailbox seat for the new status, and fires an ENABLE_DISABLE
        /// hook on a background task.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateExgMailboxStatus,"exgMailboxId","")]
        [HttpPut]
        [ValidateModel]
        [Route("{exgMailboxId:int:min(1)}/enable-disable")]
        public HttpResponseMessage UpdateExgMailbox(int exgMailboxId, ExgMailboxEnableDisableDto input)
        {
            try
            {
                // The record is loaded for the calling user, so a mailbox the caller cannot see
                // comes back the same as one that does not exist. ValidateNotNullObject then
                // rejects it.
                Task<ExgMailboxDto> mailboxResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(exgMailboxId, UserDto.Id);
                var mbxDetails = mailboxResult.Result;

                // ValidateNotNullObject returns true when the object is present. On false,
                // Response already holds the not-available reply labelled with the message passed
                // in.
                if (!mbxDetails.ValidateNotNullObject("Exchange Mailbox " + Messages.NotAvailableMessage, out HttpResponseMessage Response))
                    return Response;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The general mailbox-action check runs before anything changes and receives the
                // caller id together with the stored record. The same check guards nearly every
                // write in this controller.
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out Response))
                    return Response;

                // ResourceId is always taken from the stored record, so the Exchange action
                // targets the mailbox looked up by exgMailboxId whatever the body contained.
                input.ResourceId = mbxDetails.ResourceId;

                // For example, an enabled mailbox asked to be enabled again returns 204 at this
                // point. ApplyMailboxAction, the seat update and the hook are all skipped, so
                // seats only move when the status really changes.
                if (mbxDetails.MailboxAccountStatus == input.MailboxAccountStatus)
                    return Request.CreateResponse(HttpStatusCode.NoContent);

                // ApplyMailboxAction runs against the context loaded above. Its StatusDto supplies
                // both the reply and the reference number the hook is keyed on.
                var taskResult = exgMbxOp.ApplyMailboxAction(input, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry

                #region Update the Peripheral Seats
                // The seat op is created for an update of this organization. The change comes from
                // GetChangeTypeForMbxStatusUpdate applied to the requested status, and it is
                // charged to the mailbox's own SeatTypeId.
                var productSeatOp = new OrgProductSeatsOpFactory(_orgTransaction).CreateForUpdate(mbxDetails.OrganizationId);
                productSeatOp.UpdatedMailboxSeat(mbxDetails.SeatTypeId, productSeatOp.GetChangeTypeForMbxStatusUpdate(input.MailboxAccountStatus));
                #endregion

                // The hook record is filled on the request thread before the task starts, so it
                // carries this action's reference number. If GetHookDataObject finds nothing for
                // that reference, DataObject is null and the task below does no hook work.
                var currentHook = new DAL.WorkflowHook();
                currentHook.ReferenceType = ApplicationFeature.ExgMailbox;
                currentHook.OrganizationId = mbxDetails.OrganizationId;
                currentHook.ResourceId = exgMailboxId;
                currentHook.ReferenceNumber = taskResult.ReferenceNumber;
                currentHook.CreatedById = UserDto.Id;
                currentHook.DataObject = exgMbxOp.GetHookDataObject(currentHook.ReferenceNumber);
                // StartNew does not wait, so the reply below is returned while the hook may still
                // be running. An exception inside the task never reaches this action's catch
                // block.
                Task.Factory.StartNew(() =>
                {
                    EmailHelper emailHelperHf = new EmailHelper();
                    // The task loads its own configuration context from the same organization and
                    // location rather than reusing exgMbxConfOpCtx from the request.
                    var exgConfOpContext = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                        .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                    if (currentHook.DataObject != null)
                    {
                        // The hook model is created for EXGMAILBOX and ENABLE_DISABLE, then filled
                        // from the stored mailbox by ExgMailboxHookOp. EmailHelper executes it
                        // with the same type and operation, the hook record and the caller id.
                        AddHookModel instanceHook = HookModelFactory.GetHookModelInstance(HookTypes.EXGMAILBOX, HookOperationTypes.ENABLE_DISABLE);
                        instanceHook = new ExgMailboxHookOp(_exgMailboxTransaction, exgConfOpContext).UpdateHookModel(instanceHook, mbxDetails, UserDto.Id);
                        emailHelperHf.ExecuteMailboxHook(
                            hookType: HookTypes.EXGMAILBOX,
                            createOp: HookOperationTypes.ENABLE_DISABLE,
                            entityTransaction: _exgMailboxTransaction,
                            exgConfOpContext,
                            emailHelperTx: _emailHelperTx,
                            currentHook, mbxDetails, UserDto.Id, instanceHook);
                    }
                });
                #endregion
                // The inherited CreateResponseMessage turns the StatusDto from ApplyMailboxAction
                // into the HTTP reply.
                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                // The error is logged with the numeric mailbox id, then rethrown.
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredUpdateExgMailboxMessage(exgMailboxId), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the live Exchange view of one mailbox. The route is named so it can be targeted
        /// by route name. This read uses IsValidMailboxWithOrg instead of the plain not-null check
        /// used by the other reads.
        /// </summary>
        [Route("{exgMailboxId:int:min(1)}", Name = "GetExgMailboxDetails")]
        [HttpGet]
        public HttpResponseMessage GetExgMailboxDetails(int exgMailboxId)
        {
            try
            {
                Task<ExgMailboxDto> mailboxResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(exgMailboxId, UserDto.Id);
                var mbxDetails = mailboxResult.Result;

                // IsValidMailboxWithOrg follows the same pattern: false means Response already
                // holds the reply to return.
                if (!mbxDetails.IsValidMailboxWithOrg(out HttpResponseMessage Response))
                    return Response;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The details are read from Exchange by the stored ResourceId. IsErrorResponse
                // converts a failed read into the reply before the Mailbox property is touched
                // below.
                var mbxDetailsResult = exgMbxOp.GetMailboxDetailsAsync(mbxDetails.OrganizationId, exgMbxConfOpCtx, mbxDetails.ResourceId).Result;

                if (mbxDetailsResult.IsErrorResponse(out Response))
                    return Response;

                // IdsDc exists only on the stored record. It is copied onto the Exchange result so
                // the single reply combines both sources.
                mbxDetailsResult.Mailbox.IdsDc = mbxDetails.IdsDc;

                return Request.CreateResponse(HttpStatusCode.OK, mbxDetailsResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredGetExchMailboxDetailsMessage(exgMailboxId), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Deletes a mailbox through ApplyMailboxDeletion. It then updates the organization's
        /// mailbox seat with the delete change type and fires a DELETE hook on a background task,
        /// following the same steps as enable/disable but without the unchanged-status shortcut.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.DeleteExgMailbox, "exgMailboxId", "")]
        [HttpDelete]
        [Route("{exgMailboxId:int:min(1)}")]
        public HttpResponseMessage DeleteExgMailbox(int exgMailboxId)
        {
            try
            {
                Task<ExgMailboxDto> mailboxResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(exgMailboxId, UserDto.Id);
                var mbxDetails = mailboxResult.Result;

                if (!mbxDetails.ValidateNotNullObject("Exchange Mailbox " + Messages.NotAvailableMessage, out HttpResponseMessage Response))
                    return Response;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out Response))
                    return Response;

                // ApplyMailboxDeletion takes the same DTO type as enable/disable. Only ResourceId
                // is filled, and it comes from the stored record.
                var param = new ExgMailboxEnableDisableDto();
                param.ResourceId = mbxDetails.ResourceId;

                var taskResult = exgMbxOp.ApplyMailboxDeletion(param, exgMbxConfOpCtx);
                StatusDto operationStatus = taskResult;

                #region Add Hook Entry
                #region Update the Peripheral Seats
                // CreateForDelete is used instead of CreateForUpdate. The change type comes from
                // GetChangeTypeForMbxUserDelete, so it does not depend on the mailbox's current
                // status.
                var productSeatOp = new OrgProductSeatsOpFactory(_orgTransaction).CreateForDelete(mbxDetails.OrganizationId);
                productSeatOp.UpdatedMailboxSeat(mbxDetails.SeatTypeId, productSeatOp.GetChangeTypeForMbxUserDelete());
                #endregion

                var currentHook = new DAL.WorkflowHook();
                currentHook.ReferenceType = ApplicationFeature.ExgMailbox;
                currentHook.OrganizationId = mbxDetails.OrganizationId;
                currentHook.ResourceId = exgMailboxId;
                currentHook.ReferenceNumber = taskResult.ReferenceNumber;
                currentHook.CreatedById = UserDto.Id;

                // DataObject is resolved on the request thread. The background task only decides
                // whether to run the hook based on it.
                currentHook.DataObject = exgMbxOp.GetHookDataObject(currentHook.ReferenceNumber);
                // As with enable/disable, the reply does not wait for this task. Hook failures are
                // not reported to the client.
                Task.Factory.StartNew(() =>
                {
                    EmailHelper emailHelperHf = new EmailHelper();
                    var exgConfOpContext = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                        .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                    if (currentHook.DataObject != null)
                    {
                        // The hook model and execution both use the DELETE operation, with a
                        // context freshly loaded inside the task.
                        AddHookModel instanceHook = HookModelFactory.GetHookModelInstance(HookTypes.EXGMAILBOX, HookOperationTypes.DELETE);
                        instanceHook = new ExgMailboxHookOp(_exgMailboxTransaction, exgConfOpContext).UpdateHookModel(instanceHook, mbxDetails, UserDto.Id);
                        emailHelperHf.ExecuteMailboxHook(
                            hookType: HookTypes.EXGMAILBOX,
                            createOp: HookOperationTypes.DELETE,
                            entityTransaction: _exgMailboxTransaction,
                            exgConfOpContext,
                            emailHelperTx: _emailHelperTx,
                            currentHook, mbxDetails, UserDto.Id, instanceHook);
                    }
                });
                #endregion
                return CreateResponseMessage(operationStatus);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredDeleteExgMailboxMessage(exgMailboxId), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists the caller's mailboxes. The search DTO is bound from the query string and passed
        /// through unchanged with the caller id, so filtering and paging happen inside
        /// GetAllExgMailboxsAsync.
        /// </summary>
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllExgMailboxs([FromUri]ExgMailboxSearchDto searchDto)
        {
            try
            {
                // No mailbox lookup or validation happens here. Scoping to the caller is left to
                // the transaction through UserDto.Id.
                var resMbxsResult = _exgMailboxTransaction.GetAllExgMailboxsAsync(UserDto.Id, searchDto);

                return Request.CreateResponse(HttpStatusCode.OK, resMbxsResult.Result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"Exchange mailboxs for organization {searchDto.OrganizationId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Changes a mailbox's ActiveSync policy. Two checks run in order: the general
        /// mailbox-action check, then GetValidatedResponseForUpdateASyncPolicy. The second check
        /// compares the requested policy with the loaded configuration for the mailbox's
        /// ServerRoleId. Either one returning true ends the request with its reply.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateExgMailboxASyncPolicy, "exgMailboxId", "input.ActiveSyncMailboxPolicy")]
        [HttpPut]
        [ValidateModel]
        [Route("{exgMailboxId}/async-policies")]
        public HttpResponseMessage UpdateExgMailboxASyncPolicy(int exgMailboxId, UpdateMailboxASyncDto input)
        {
            try
            {
                var mailboxResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(exgMailboxId, UserDto.Id);
                var mbxDetails = mailboxResult.Result;

                if (!mbxDetails.ValidateNotNullObject("Exchange Mailbox " + Messages.NotAvailableMessage, out HttpResponseMessage response))
                    return response;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out response))
                    return response;

                if (exgMbxOp.GetValidatedResponseForUpdateASyncPolicy(input, exgMbxConfOpCtx, mbxDetails.ServerRoleId, out response))
                    return response;

                // ResourceId is assigned only after both checks pass and always from the stored
                // record, so the update cannot target a mailbox other than the one in the route.
                input.ResourceId = mbxDetails.ResourceId;
                var taskResult = exgMbxOp.UpdateMailboxASyncPolicy(input, exgMbxConfOpCtx);

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredUpdateExgMailboxMessage(exgMailboxId), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the ActiveSync policy. Only the not-null check applies. The lookup uses the stored
        /// record's numeric Id rather than the route value, though both name the same mailbox once
        /// the record is found.
        /// </summary>
        [HttpGet]
        [Route("{exgMailboxId}/async-policies", Name = "GetExgMailboxASyncPolicy")]
        public HttpResponseMessage GetExgMailboxASyncPolicy(int exgMailboxId)
        {
            try
            {
                var mailboxResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(exgMailboxId, UserDto.Id);
                var mbxDetails = mailboxResult.Result;

                if (!mbxDetails.ValidateNotNullObject("Exchange Mailbox " + Messages.NotAvailableMessage, out HttpResponseMessage response))
                    return response;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The call returns a task, and .Result waits for it while building the 200 reply.
                var taskResult = exgMbxOp.GetMailboxASyncPolicyAsync(mbxDetails.Id, exgMbxConfOpCtx);

                return Request.CreateResponse(HttpStatusCode.OK, taskResult.Result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(ApiMessages.ExceptionOccuredGetExchMailboxDetailsMessage(exgMailboxId), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds an archive to an existing mailbox. After the general check,
        /// GetValidatedResponseForAddArchiveMailbox decides from the server role, mailbox id and
        /// configuration whether an archive may be added. Only then does AddArchiveMailbox receive
        /// the stored record and the request.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddArchiveMailbox, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage AddArchiveMailbox(int mailboxId, CreateArchiveMailboxDto arcMbxDet)
        {
            try
            {
                // Loaded the same caller-scoped way as the other actions. The not-available label
                // built below is just the id with a leading space.
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The general check comes first, so a mailbox that fails it is rejected before any
                // archive-specific lookup runs.
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                if (exgMbxOp.GetValidatedResponseForAddArchiveMailbox(mbxDetails.ServerRoleId, mbxDetails.Id, exgMbxConfOpCtx, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddArchiveMailbox(mbxDetails, arcMbxDet, exgMbxConfOpCtx);

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads archive settings. A failed read is returned unchanged. A result whose ArchiveGuid
        /// equals the fixed literal below is answered with 404 and a not-available message. Any
        /// other result returns the settings with 200.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        [HttpGet]
        public HttpResponseMessage GetArchiveMailboxSettings(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var result = exgMbxOp.GetArchiveMailboxDetailsAsync(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                // The match is an Equals call against this exact literal. Any other value passes
                // through to the 200 reply.
                if (result.Mailbox.ArchiveGuid.Equals("00000000-0000-0000-0000-000000000000"))
                    return Request.CreateResponse(HttpStatusCode.NotFound, $"Archive Mailbox settings {Messages.NotAvailableMessage}");

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Changes archive settings. After the general check,
        /// GetValidatedResponseForUpdateArchiveMailbox runs; it needs only the mailbox id and the
        /// context. Neither hook nor seat change follows the update.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddArchiveMailbox, "mailboxId", "")]
        [ValidateModel]
        [HttpPut]
        [Route("{mailboxId:int:min(1)}/archive-mailbox")]
        public HttpResponseMessage UpdateArchiveMailbox(int mailboxId, UpdateArchiveMailboxDto arcMbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                if (exgMbxOp.GetValidatedResponseForUpdateArchiveMailbox(mbxDetails.Id, exgMbxConfOpCtx, out httpResult))
                    return httpResult;

                // UpdateArchiveMailbox receives the full stored record, not just its ResourceId,
                // together with the request DTO.
                var taskResult = exgMbxOp.UpdateArchiveMailbox(mbxDetails, arcMbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                return CreateResponseMessage(lftFlt);

            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Enables or disables the archive with the same two checks as UpdateArchiveMailbox. Unlike
        /// mailbox enable/disable, there is no unchanged-status shortcut, seat change or hook.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateArchiveMailboxStatus, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/archive-mailbox/enable-disable")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdateArchiveMailboxStatus(int mailboxId, UpdateArchiveMailboxStatusDto arcMbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                if (exgMbxOp.GetValidatedResponseForUpdateArchiveMailbox(mbxDetails.Id, exgMbxConfOpCtx, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.UpdateArchiveMailboxStatus(mbxDetails, arcMbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                return CreateResponseMessage(lftFlt);

            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates a mailbox's general properties, then runs a hook through
        /// ExgMailboxHookOp.ExecuteHook. That call is made on the request thread, unlike the
        /// background hooks of enable/disable and delete.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateExgMailboxGeneralProperties, "exgMailboxId", "")]
        [Route("{mailboxId:int:min(1)}/general-properties")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdateExgMailboxGeneralProperties(int mailboxId, UpdateUserGeneralPropertiesDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                // Here the context is built before the mailbox-action check. The order does not
                // matter, because the check does not take the context.
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // The update receives the stored record, the request and the context. Its
                // StatusDto feeds both the hook and the reply.
                var taskResult = exgMbxOp.UpdateUserMailboxGeneralProperties(mbxDetails, input, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                // ExgCommonHookInput is the shape every synchronous hook in this controller fills.
                // It holds the organization, the numeric mailbox id as ResourceId, the action's
                // reference number, the caller, and the Exchange ResourceId as UserResourceId.
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                // The hook op is created with the caller id, the mailbox transaction and the same
                // context used for the update.
                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                // The operation key passed to the hook is the AuditOperations value for the
                // action, so each action's hook is identified the same way as its audit entry.
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateExgMailboxGeneralProperties, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($" mailbox property for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads general properties from Exchange under a named route. Like the other reads, it
        /// applies only the not-null check before the call.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/general-properties", Name = "GetUserMailboxGeneralProperties")]
        [HttpGet]
        public HttpResponseMessage GetUserMailboxGeneralProperties(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                // The result uses the same IsErrorResponse and Mailbox pattern as the other
                // property reads. Only Mailbox is returned on success.
                var result = exgMbxOp.GetUserMailboxGeneralProperties(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox property for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Changes a mailbox password. This action differs from its neighbours in three ways. The
        /// context is loaded by mailbox id alone, the new password is checked against the format
        /// policy from that context, and the change goes straight to _exgConfTransaction instead of
        /// ExgMailboxOp.
        /// </summary>
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.ChangeUserMailboxPassword, "exgMailboxId", "")]
        [Route("{mailboxId:int:min(1)}/change-password")]
        [HttpPut]
        public HttpResponseMessage ChangeUserMailboxPassword(int mailboxId, UserMailboxPasswordDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                // The general check runs before the context exists, because it does not need one.
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // The stored ResourceId is written back onto the request before the policy check,
                // so the validator sees the real target.
                input.ResourceId = mbxDetails.ResourceId;

                // Load(mailboxId) is the overload keyed by the mailbox. Every other action here
                // uses the organization-and-location overload.
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx).Load(mailboxId);

                // This check returns a result object instead of using the out-parameter pattern.
                // IsErrorResponse is a property here, and Response holds the reply to send.
                var validationResult = exgMbxConfOpCtx.ExchUserOps.ValidateFormatPasswordPolicy(input);

                if (validationResult.IsErrorResponse)
                    return validationResult.Response;

                // A separate DTO carries the change. MailboxId is the route id, ResourceId is the
                // stored one, and the new password and both policy flags are copied from the
                // request.
                var input1 = new ExchangeUserPasswordChangeDto();
                input1.MailboxId = mailboxId;
                input1.ResourceId = mbxDetails.ResourceId;
                input1.NewPassword = input.NewPassword;
                input1.MustChangePasswordOnNextLogon = input.MustChangePasswordOnNextLogon;
                input1.DisablePasswordResetPolicy = input.DisablePasswordResetPolicy;

                // The transaction receives the caller id and the full context, and returns the
                // StatusDto used for both the hook and the reply.
                var taskResult = _exgConfTransaction.ChangeUserMailboxPassword(input1, UserDto.Id, exgMbxConfOpCtx);

                #region Add Hook Entry
                // OrganizationId here comes from the context's EProvisioningContext, which was
                // loaded from the mailbox id, while the other hooks read
                // mbxDetails.OrganizationId.
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = exgMbxConfOpCtx.EProvisioningContext.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = input1.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.ChangeUserMailboxPassword, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($" password for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists a mailbox's email addresses from Exchange. Only the not-null check applies.
        /// </summary>
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        public HttpResponseMessage GetUserMailboxEmailAddresses(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserMailboxEmailAddresses(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" email address for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds an email address. After the general check,
        /// GetValidatedResponseForMailboxEmailAddresses checks mbxDet.EmailAddress for this mailbox
        /// against the configuration. SetPrimaryEmailAddresses uses the same check.
        /// </summary>
        [HttpPost]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserMailboxEmailAddresses, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage AddUserMailboxEmailAddresses(int mailboxId, AddUserMailboxEmailAddressDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // The address check runs after the general one, so an address is never validated
                // for a mailbox the caller cannot act on.
                if (exgMbxOp.GetValidatedResponseForMailboxEmailAddresses(mailboxId, exgMbxConfOpCtx, mbxDet.EmailAddress, out httpResult))
                    return httpResult;

                // The add receives the stored record, the request and the context. A hook with
                // AddUserMailboxEmailAddresses follows.
                var taskResult = exgMbxOp.AddUserMailboxEmailAddresses(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserMailboxEmailAddresses, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToAddResMessage($" email address for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes email addresses. The DTO is bound from the query string because of [FromUri].
        /// Instead of the address check used for add and set-primary, it only requires
        /// mbxDet.ResourceId to be present.
        /// </summary>
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.DeleteUserMailboxEmailAddresses, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage DeleteUserMailboxEmailAddresses(int mailboxId, [FromUri]DeleteUserMailboxEmailAddressDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // typeof(List<string>).Name evaluates to "List`1", and that string becomes the
                // label in the not-available reply when ResourceId is null.
                if (!mbxDet.ResourceId.ValidateNotNullObject(typeof(List<string>).Name, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.DeleteUserMailboxEmailAddresses(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.DeleteUserMailboxEmailAddresses, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($" email address for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Makes an address primary, guarded by the same two checks as adding an address. A hook
        /// with SetPrimaryEmailAddresses follows.
        /// </summary>
        [HttpPut]
        [Route("{mailboxId:int:min(1)}/email-addresses")]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.SetPrimaryEmailAddresses, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, SetPrimaryEmailAddressDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                if (exgMbxOp.GetValidatedResponseForMailboxEmailAddresses(mailboxId, exgMbxConfOpCtx, mbxDet.EmailAddress, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.SetPrimaryEmailAddresses(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry

                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.SetPrimaryEmailAddresses, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                // The failure message interpolates the whole DTO through its ToString().
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($" primary email address {mbxDet} for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists the users allowed to send on behalf of this mailbox. Only the not-null check
        /// applies.
        /// </summary>
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        public HttpResponseMessage GetUserSendOnBehalfUsers(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var result = exgMbxOp.GetUserSendOnBehalfUsers(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" send on behalf permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Grants send-on-behalf to the recipients in mbxDet after the general check. The DELETE on
        /// the same route removes them. Both take an ExchangeRecipientListDto and both run a hook
        /// keyed by their own audit operation.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserSendOnBehalfUsers, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage AddUserSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserSendOnBehalfUsers(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserSendOnBehalfUsers, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"send on behalf permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes send-on-behalf recipients. The list is read from the DELETE request body, so a
        /// client must send a body with this DELETE for the binding to find it.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserSendOnBehalfUsers, "mailboxId", "")]
        [HttpDelete]
        [Route("{mailboxId:int:min(1)}/send-on-behalf")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserSendOnBehalfUsers(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserSendOnBehalfUsers(mbxDetails, mbxDet,exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserSendOnBehalfUsers, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($"send on behalf permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads advanced properties under a named route, following the same read pattern as the
        /// general properties.
        /// </summary>
        [HttpGet]
        [Route("{mailboxId:int:min(1)}/advanced-properties", Name = "GetUserMailboxAdvancedProperties")]
        public HttpResponseMessage GetUserMailboxAdvancedProperties(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserMailboxAdvancedProperties(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"advanced properties for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates advanced properties after the general check. UpdateUserMailboxAdvancedProperties
        /// is the only ExgMailboxOp update in this controller that also receives the caller id.
        /// </summary>
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateUserMailboxAdvancedProperties, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/advanced-properties")]
        public HttpResponseMessage UpdateUserMailboxAdvancedProperties(int mailboxId, UserMailboxAdvancedPropertiesDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.UpdateUserMailboxAdvancedProperties(mbxDetails, input, exgMbxConfOpCtx, UserDto.Id);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateUserMailboxAdvancedProperties, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"advanced properties for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates retention policy settings after the general check, then runs a hook keyed by
        /// UpdateRetentionPolicySettings.
        /// </summary>
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateRetentionPolicySettings, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/retention-policy")]
        public HttpResponseMessage UpdateRetentionPolicySettings(int mailboxId, ExchangeRetentionPolicySettingDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // The stored record, the request DTO and the context are passed to the op.
                var taskResult = exgMbxOp.UpdateRetentionPolicySettings(mbxDetails, input, exgMbxConfOpCtx);

                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateRetentionPolicySettings, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"retention policy settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the accepted-senders list from Exchange. Only the not-null check applies.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpGet]
        public HttpResponseMessage GetUserAcceptedSenders(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var result = exgMbxOp.GetUserAcceptedSenders(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"accepted senders for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds accepted senders with PUT after the general check. The DELETE on the same route
        /// removes them.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserAcceptedSenders, "mailboxId", "")]
        public HttpResponseMessage AddUserAcceptedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserAcceptedSenders(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserAcceptedSenders, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToAddResMessage($"accepted sender permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes accepted senders named in the DELETE body, with the same check and hook pattern
        /// as the add.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/accepted-senders")]
        [HttpDelete]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserAcceptedSenders, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserAcceptedSenders(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserAcceptedSenders(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserAcceptedSenders, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($" accepted sender permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the rejected-senders list.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpGet]
        public HttpResponseMessage GetUserRejectedSenders(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserRejectedSenders(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"rejected senders for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds rejected senders with PUT after the general check, then runs a hook keyed by
        /// AddUserRejectedSenders.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserRejectedSenders, "mailboxId", "")]
        public HttpResponseMessage AddUserRejectedSenders(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserRejectedSenders(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserRejectedSenders, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToAddResMessage($" rejected sender permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes rejected senders named in the DELETE body. Here the op's result is passed
        /// straight to CreateResponseMessage without being assigned to a StatusDto variable first.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/rejected-senders")]
        [HttpDelete]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserRejectedSenders, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage RemoveUserRejectedSenders(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserRejectedSenders(mbxDetails, mbxDet, exgMbxConfOpCtx);

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserRejectedSenders, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($" rejected sender permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the full-access permission list for the mailbox.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpGet]
        public HttpResponseMessage GetUserFullAccessPermission(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserFullAccessPermission(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"full access permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Grants full access to the recipients in mbxDet after the general check. The matching
        /// DELETE revokes it.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserFullAccessPermission, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                   .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserFullAccessPermission(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserFullAccessPermission, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($" full access permission for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Revokes full access for the recipients in the DELETE body, following the same check, op
        /// and hook steps as the grant.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/full-access-permissions")]
        [HttpDelete]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserFullAccessPermission, "mailboxId", "")]
        public HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                   .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserFullAccessPermission(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserFullAccessPermission, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($" full access permission for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Grants send-as permission to the recipients in mbxDet after the general check, then runs
        /// a hook keyed by AddUserSendAsPermission.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserSendAsPermission, "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpPut]
        public HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserSendAsPermission(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserSendAsPermission, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"send as permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Revokes send-as permission for the recipients in the DELETE body.
        /// </summary>
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserSendAsPermission, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpDelete]
        public HttpResponseMessage RemoveUserSendAsPermission(int mailboxId, [FromBody]ExchangeRecipientListDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserSendAsPermission(mbxDetails, mbxDet, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserSendAsPermission, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($"send as permissions for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the send-as permission list. Only the not-null check applies.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/send-as-permissions")]
        [HttpGet]
        public HttpResponseMessage GetUserSendAsPermission(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var result = exgMbxOp.GetUserSendAsPermission(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"send as permission for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the forwarding settings.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        [HttpGet]
        public HttpResponseMessage GetUserForwardingAddress(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserForwardingAddress(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"forwarding address for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Changes forwarding. Here the forwarding-specific check runs before the general
        /// mailbox-action check, the reverse of the order used elsewhere. Either check returning
        /// true ends the request.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateUserForwardingAddress, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/forwarding-address")]
        [ValidateModel]
        [HttpPut]
        public HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForAddUserForwardingAddress(exgMbxConfOpCtx, mbxDet, out httpResult))
                    return httpResult;

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                // The four values start at their defaults (null strings, false flags). Only the
                // branch below chosen by IsForwardSet fills some of them.
                var emailAddress = default(string);
                var forwardingSmtpAddress = default(string);
                var discardMailOnEN = default(bool);
                var deliverToBoth = default(bool);

                // With IsForwardSet false, only emailAddress gets mbxDet.EmailAddress, and the
                // forwarding SMTP address and both flags stay null and false. With IsForwardSet
                // true, the same address goes to forwardingSmtpAddress, and DiscardMailOnEN and
                // DeliverToBoth are copied. For example, a request with IsForwardSet true,
                // DeliverToBoth true and an address sends a null emailAddress and that address as
                // forwardingSmtpAddress.
                if (!mbxDet.IsForwardSet)
                {
                    emailAddress = mbxDet.EmailAddress;
                }
                else
                {
                    forwardingSmtpAddress = mbxDet.EmailAddress;
                    discardMailOnEN = mbxDet.DiscardMailOnEN;
                    deliverToBoth = mbxDet.DeliverToBoth;
                }

                // The op receives both address slots and the flag, so it can tell the two cases
                // apart without looking at the DTO again.
                var taskResult = exgMbxOp.UpdateUserForwardingAddress(mbxDetails, mbxDet.IsForwardSet, emailAddress,
                    forwardingSmtpAddress, discardMailOnEN, deliverToBoth, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateUserForwardingAddress, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"forwarding address for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads mailbox statistics from Exchange.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/stats")]
        [HttpGet]
        public HttpResponseMessage GetUserStatistics(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetUserStatistics(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"mailbox statistics for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the litigation hold settings.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/litigation-hold")]
        [HttpGet]
        public HttpResponseMessage GetMailboxLitigationHoldSettings(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var result = exgMbxOp.GetMailboxLitigationHoldSettings(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" litigation hold for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates litigation hold. The only guard before the op call is the not-null check; the
        /// general mailbox-action check is not called here.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/litigation-hold")]
        [HttpPut]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateMailboxLitigationHoldSettings, "mailboxId", "")]
        [ValidateModel]
        public HttpResponseMessage UpdateMailboxLitigationHoldSettings(int mailboxId, LitigationHoldSettingsDto mbxLitigationHoldSettingsDto)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The op's result is used directly for the hook's reference number and for the
                // reply.
                var taskResult = exgMbxOp.UpdateMailboxLitigationHoldSettings(mbxDetails, mbxLitigationHoldSettingsDto, exgMbxConfOpCtx);

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateMailboxLitigationHoldSettings, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($" litigation hold for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists the lists this mailbox belongs to.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpGet]
        public HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var result = exgMbxOp.GetAllListsOfUserMailbox(mbxDetails, exgMbxConfOpCtx);

                if (result.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, result.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"mailbox memberships for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Adds the mailbox to the lists in input after the general check.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddUserMailboxToList, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.AddUserMailboxToList(mbxDetails, input, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.AddUserMailboxToList, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage($"mailbox membership for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes the mailbox from the lists named in the DELETE body.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/memberships")]
        [HttpDelete]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserMailboxFromList, "mailboxId", "")]
        public HttpResponseMessage RemoveUserMailboxFromList(int mailboxId, [FromBody]ExchangeRecipientListDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.RemoveUserMailboxFromList(mbxDetails, input, exgMbxConfOpCtx);
                StatusDto lftFlt = taskResult;

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.RemoveUserMailboxFromList, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(lftFlt);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToDeleteResMessage($" mailbox memberships for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether a bulk mailbox request is feasible for an organization. The reference
        /// mailbox is loaded by inputDto.mailboxId without caller scoping, so access is checked
        /// explicitly afterwards. Failures are not rethrown: the catch answers 400 with the
        /// exception message.
        /// </summary>
        [Route("{organizationId:int:min(1)}/bulk/feasibility")]
        [HttpPut]
        public HttpResponseMessage CheckBulkMailboxFeasibility(int organizationId, ExchangeRecipientListDto inputDto)
        {
            try
            {
                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);
                // GetMailboxDetails is not the caller-scoped lookup the other actions use. The
                // ValidateResourceAccess call below supplies that scoping.
                var resMbxsResult = _exgMailboxTransaction.GetMailboxDetails(inputDto.mailboxId).Result;

                // This three-argument overload takes the label and the not-available message
                // separately. The label names the mailbox type and id from the request.
                if (!resMbxsResult.ValidateNotNullObject($"Exchange Mailbox {inputDto.MailboxType} for Id : '{inputDto.mailboxId.ToString()}'", Messages.NotAvailableMessage, out HttpResponseMessage httpResult))
                    return httpResult;

                // Same pattern again: false means httpResult holds the reply, here for a caller
                // without access to the mailbox.
                if (!resMbxsResult.ValidateResourceAccess(UserDto.Id, out httpResult))
                    return httpResult;

                // This context is built without the queued-operation transaction. It is loaded for
                // the route's organization id but the mailbox's location.
                var exgConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction)
                    .Load(organizationId, resMbxsResult.Location);

                // Returns true when the request should be refused, and httpResult then carries the
                // reply.
                if (exgMbxOp.GetResponseForExchCheckBulkMailboxFeasibility(inputDto, exgConfOpCtx, out httpResult))
                    return httpResult;

                // The feasibility result from the transaction is returned as the 200 body
                // unchanged.
                var acceptedDomainResult = _exgConfTransaction.CheckBulkMailboxFeasibility(inputDto, exgConfOpCtx.EProvisioningContext).Result;

                return Request.CreateResponse(HttpStatusCode.OK, acceptedDomainResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToCreateResMessage("Exchange Bulk Mailbox Feasibility")} for organization id : {organizationId}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                // Unlike most actions, the exception is turned into a 400 reply carrying its
                // message instead of being rethrown.
                return Request.CreateResponse(HttpStatusCode.BadRequest, ex.Message);
            }
        }

        /// <summary>
        /// Queues a bulk creation of mailboxes in three steps: validate, build one
        /// ExchangeAddBulkMailboxDto, then dispatch by mailbox type. Afterwards it updates the
        /// organization's mailbox seat once and replies with the reference number from the chosen
        /// add helper.
        /// </summary>
        [Route("bulk")]
        [HttpPost]
        [ValidateModel()]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.AddExgBulkMailbox, "", "input.OrganizationName")]
        public HttpResponseMessage AddExgBulkMailbox(ExgBulkMailboxesDto input)
        {
            try
            {
                var userDetails = UserDto;

                #region Steps - 1
                /*
                 -> Check Organization Id, 
                 -> Exchange Mailbox Plan assigned to Organization, 
                 -> Server available to provision Mailbox
                 -> Server GUID as Mailbox GUID                      
                */
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx);

                // The context is created but never loaded in this action, and the code below reads
                // DefaultServer, OrgDetails, EProvisioningContext, Organization and
                // ProductSeatDetails from it. It is handed to the bulk op, and
                // GetValidatedResponseForAddBulkMailboxes must run before those reads.
                var exgMbxBulkOp = new ExgMailboxBulkOp(_exgMailboxTransaction, _serverTransaction, _orgTransaction, exgMbxConfOpCtx);
                HttpResponseMessage errResponse;
                // True means validation failed, and errResponse is the reply.
                if (exgMbxBulkOp.GetValidatedResponseForAddBulkMailboxes(input, userDetails.Id, out errResponse))
                    return errResponse;
                #endregion

                #region Step - 2
                // A new GUID string per call becomes the bulk request's ReferenceId. Two identical
                // uploads therefore get different reference ids.
                var guid = Guid.NewGuid().ToString();
                var input1 = new ExchangeAddBulkMailboxDto();

                // Server role settings come from the context's default server. Their ServerRoleId
                // is what each per-type add helper below receives, together with that server's
                // Location.
                var serverRoleSettings = _serverTransaction.GetServerRoleSettings(exgMbxConfOpCtx.DefaultServer.ServerRoleId);

                input1.ReferenceId = guid;
                input1.OrganizationId = exgMbxConfOpCtx.OrgDetails.Id;
                // Location, domain and scoped OU all come from the provisioning context set up
                // during validation, not from the request.
                input1.Location = exgMbxConfOpCtx.EProvisioningContext.OrgUnitPath;
                input1.Domain = exgMbxConfOpCtx.EProvisioningContext.Domain;
                input1.OrgName = exgMbxConfOpCtx.OrgDetails.Name;
                input1.ScopedOu = exgMbxConfOpCtx.EProvisioningContext.ScopedOu;

                input1.MailboxType = input.MailboxType;
                input1.SendWelcomeEmail = input.SendWelcomeEmail;
                input1.HideFromAddressList = input.HideFromAddressList;
                input1.CsvUploadDetail = input.CsvUploadDetail;
                input1.IsInPlaceHoldEnabled = input.IsInPlaceHoldEnabled;

                // Whether a license is required is decided by the context, never by the client.
                input1.IsLicenseRequired = exgMbxConfOpCtx.RequiresLicense();
                input1.ServerId = exgMbxConfOpCtx.DefaultServer.Id;
                input1.AdministratorId = userDetails.Id;
                input1.CurrentUserId = userDetails.Id;
                input1.DisplayCountryInfo = input.DisplayCountryInfo;
                input1.DisableMapiOptions = input.DisableMapiOptions;
                input1.OwaPolicy = input.OwaPolicy;
                #endregion

                #region Step - 3
                Task<StatusDto> taskResult;
                var ereOp = new ExchangeRoleEntitlementOp(exgMbxConfOpCtx.ExchRoleEntsOps);
                var seatOpFactory = new OrgProductSeatsOpFactory(_orgTransaction);
                // Dispatch by mailbox type, compared as exact strings. A linked mailbox keeps the
                // caller's reset-policy and change-on-logon flags and the PST path. Room and
                // equipment mailboxes force DisablePasswordResetPolicy on. Any other type copies
                // input.SharedMailbox into UserAccount and passes false as the helper's last
                // argument. Every branch generates the password itself.
                if (input1.MailboxType.Equals(ExchangeMailboxType.LinkedMailbox.ToString()))
                {
                    input1.DisablePasswordResetPolicy = input.DisablePasswordResetPolicy;
                    input1.RequirePasswordChangeOnLogon = input.RequirePasswordChangeOnLogon;
                    input1.Password = GetRandomPassword();
                    input1.TemplateBasedExtractPstsPath = input.TemplateBasedExtractPstsPath;

                    // Only the linked-mailbox and room/equipment helpers receive the caller id.
                    taskResult = AddLinkedMailbox(input1, exgMbxBulkOp, serverRoleSettings.ServerRoleId, exgMbxConfOpCtx.DefaultServer.Location, ereOp, userDetails.Id);
                }
                else if (input1.MailboxType.Equals(ExchangeMailboxType.RoomMailbox.ToString()) ||
                    input1.MailboxType.Equals(ExchangeMailboxType.EquipmentMailbox.ToString()))
                {
                    input1.DisablePasswordResetPolicy = true;
                    input1.Password = GetRandomPassword();
                    taskResult = AddRoomAndEquipmentMailboxes(input1, exgMbxBulkOp, serverRoleSettings.ServerRoleId, exgMbxConfOpCtx.DefaultServer.Location, ereOp, userDetails.Id);
                }
                else
                {
                    input1.UserAccount = input.SharedMailbox;
                    input1.Password = GetRandomPassword();
                    taskResult = AddSharedMailbox(input1, exgMbxBulkOp, serverRoleSettings.ServerRoleId, exgMbxConfOpCtx.DefaultServer.Location, ereOp, false);
                }

                // .Result waits for the chosen helper's task, so the reference number in the reply
                // belongs to the queued bulk work.
                var exgResDto = taskResult.Result;
                var response = new StatusDto
                {
                    StatusMessage = CommonMessages.BulkAddingMessage("users"),
                    ReferenceNumber = exgResDto.ReferenceNumber
                };

                #region Create Peripheral Seat
                // The seat update runs once per bulk request with the add change type from
                // GetChangeTypeForMbxAdd. It uses the context's Organization.Id and MailboxSeat.Id
                // rather than a count of rows.
                var productSeatOp = seatOpFactory.CreateForAdd(exgMbxConfOpCtx.Organization.Id);
                productSeatOp.UpdatedMailboxSeat(exgMbxConfOpCtx.ProductSeatDetails.MailboxSeat.Id, productSeatOp.GetChangeTypeForMbxAdd());
                #endregion

                return Request.CreateResponse(HttpStatusCode.OK, response);
                #endregion
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.ExceptionOccuredCreateResMessage("Bulk Mailboxes"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Commits a previously uploaded bulk preview identified by inputDto.RefGuid. It updates
        /// server resources per group, runs the mailbox and public-mailbox workflow steps, updates
        /// the resource report for each validating row, and finally adds the summed mailbox count
        /// to the organization's seats.
        /// </summary>
        [Route("{organizationId:int:min(1)}/bulk")]
        [HttpPut]
        [ValidateModel()]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateExgBulkMailbox, "organizationId", "")]
        public HttpResponseMessage UpdateExgBulkMailbox(int organizationId, ExgEditBulkMailboxDto inputDto)
        {
            try
            {
                // As in AddExgBulkMailbox, the context is only filled through the bulk op's
                // validation. ExServersAllDetails and ProductSeatDetails below come from it.
                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx);
                var exgMbxBulkOp = new ExgMailboxBulkOp(_exgMailboxTransaction, _serverTransaction, _orgTransaction, exgMbxConfOpCtx);
                HttpResponseMessage errResponse;
                if (exgMbxBulkOp.GetValidatedResponseForAddUserBulkMailboxes(inputDto, UserDto.Id, out errResponse))
                    return errResponse;

                // The preview is loaded by RefGuid. ClassNotFound returns true and supplies the
                // reply when it is missing.
                var userMbxPreview = (_exgMailboxTransaction.GetExchangeBulkMailboxPreview(inputDto.RefGuid)).Result;

                if (userMbxPreview.ClassNotFound("Bulk preview job request", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxBulkRes = new ExgMailboxBulkRes(_serverTransaction, _serverResourcesReportTransaction, _orgTransaction, exgMbxConfOpCtx);

                // The organization lookup starts here. Its .Result is read two lines further down,
                // after the group ids are collected.
                var organizationResult = _orgTransaction.GetOrganizationById(organizationId);

                // Distinct group ids in the order they first appear in the preview rows. They
                // drive the per-group report loop further down.
                var groupIds = userMbxPreview.UploadedBulkMailboxPreviews.Select(s => s.GroupId).Distinct().ToList();
                Task<ServerResourcesUsedReportDto> updatedVmssResult = null;
                var bulkPreReqInput = new ExchBulkPreRequisitesInput();

                bulkPreReqInput.OrgDetails = organizationResult.Result;
                // An organization whose Id is 0 is rejected with 400 and the formatted ModelState
                // errors.
                if (bulkPreReqInput.OrgDetails.Id == 0)
                    return Request.CreateResponse(HttpStatusCode.BadRequest, ModelState.FormatModelStateErrors());

                bulkPreReqInput.ServerDetails = exgMbxConfOpCtx.ExServersAllDetails;

                // Rows are grouped by GroupId, and each group produces at most one resource task.
                // updatedVmssResult is overwritten on every group that matches a branch, so only
                // the last matching group's task survives the loop. For example, groups 0 and 5
                // with HasToAddGroupId true leave the result for group 5.
                var exGrpTypes = userMbxPreview.UploadedBulkMailboxPreviews.GroupBy(s => s.GroupId).ToList();
                for (var gType = 0; gType < exGrpTypes.Count(); gType++)
                {
                    var exGrpDatas = exGrpTypes[gType].ToList();
                    var groupId = exGrpDatas.FirstOrDefault().GroupId;

                    // Group 0 has its server resources computed from its own rows. Any other group
                    // is updated by its id, but only when HasToAddGroupId, asked with the org's
                    // group-added flag, says so.
                    if (groupId == 0)
                    {
                        updatedVmssResult = exgMbxBulkRes.ComputeMailboxServerResources(bulkPreReqInput.ServerDetails.ServerDetails, exGrpDatas);
                    }
                    else if (exgMbxConfOpCtx.HasToAddGroupId(bulkPreReqInput.IfUserAddedGroup()))
                    {
                        updatedVmssResult = exgMbxBulkRes.UpdateMailboxServerResources(bulkPreReqInput.ServerDetails.ServerDetails, groupId);
                    }
                }
                  
                var srInputDto = new List<ServerResourceReportDto>();

                // Both workflow step runners receive the surviving resource task and the whole
                // preview, mailbox steps first and public-mailbox steps second.
                ExecuteExchangeMailboxWfStepOperations(updatedVmssResult, userMbxPreview);
                ExecuteExchangePublicMailboxWfStepOperations(updatedVmssResult, userMbxPreview);
                var createdCount = 0;

                // For each group, rows with IsValidating false are skipped. Every validating row's
                // resource report update adds its MailboxesCount to createdCount. For example, a
                // group of three rows where two are validating with counts 1 and 1 adds 2.
                foreach (var groupId in groupIds)
                {
                    var mbxPerviews = userMbxPreview.UploadedBulkMailboxPreviews.Where(a => a.GroupId == groupId).ToList();

                    var srInputDtoSingle = new ServerResourceReportDto();

                    foreach (var mbx in mbxPerviews)
                    {
                        if (mbx.IsValidating == false)
                            continue;

                        // tsp.Result blocks per row, so the report updates run one after another.
                        var tsp = exgMbxBulkRes.UpdateMailboxResourceReport(inputDto.CurrentUserId, mbx.ReferenceId, srInputDtoSingle);

                        createdCount += tsp.Result.MailboxesCount;
                    }

                    // The group's report DTO is collected unless the request asked to skip the
                    // VMSS resource update.
                    if (inputDto.IsSkipVmssResUpdate == false)
                        srInputDto.Add(srInputDtoSingle);
                }

                #region Assigning new mailbox seats
                // Seats are updated with createdCount, summed over all groups. A preview with no
                // validating rows passes 0.
                var productSeatOp = new OrgProductSeatsOpFactory(_orgTransaction).CreateForAdd(organizationId);
                productSeatOp.UpdatedMailboxSeat(exgMbxConfOpCtx.ProductSeatDetails.MailboxSeat.Id, createdCount);
                #endregion 

                // The reply is a fixed StatusDto and does not carry a reference to any queued
                // work.
                var response = new StatusDto { ReferenceNumber = "" };

                return Request.CreateResponse(HttpStatusCode.OK, response);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.ExceptionOccuredCreateResMessage("Bulk Mailboxes"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sets automatic reply configuration. Only the not-null check guards it. The whole hook,
        /// including the GetHookDataObject lookup, runs inside the background task and reuses the
        /// request's context.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/auto-reply")]
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.SetUserAutoReplyConfiguration, "mailboxId", "")]
        public HttpResponseMessage SetUserAutoReplyConfiguration(int mailboxId, ExchangeMailboxOutOfOfficeDto mbxDet)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var exgmOp = new ExgMailboxOp(_exgMailboxTransaction);
                // The op receives the request DTO first and the stored record second, the reverse
                // of the other ExgMailboxOp calls here.
                var taskResult = exgmOp.SetUserAutoReplyConfiguration(mbxDet, mbxDetails, exgMbxConfOpCtx);

                #region Add Hook Entry

                // The reply is not held back for this task. The hook record is built inside it
                // from values captured from the request.
                Task.Factory.StartNew(() =>
                {
                    EmailHelper emailHelperHf = new EmailHelper();
                    var currentHook = new DAL.WorkflowHook();
                    currentHook.ReferenceType = ApplicationFeature.ExgMailbox;
                    currentHook.OrganizationId = mbxDetails.OrganizationId;
                    currentHook.ResourceId = mailboxId;
                    currentHook.ReferenceNumber = taskResult.ReferenceNumber;
                    currentHook.CreatedById = UserDto.Id;
                    currentHook.DataObject = exgmOp.GetHookDataObject(currentHook.ReferenceNumber);
                    if (currentHook.DataObject != null)
                    {
                        // The hook model is requested for the CREATE operation, while the
                        // execution below passes SET_AUTO_REPLY_CONFIGURATION as its operation.
                        AddHookModel instanceHook = HookModelFactory.GetHookModelInstance(HookTypes.EXGMAILBOX, HookOperationTypes.CREATE);
                        instanceHook = new ExgMailboxHookOp(_exgMailboxTransaction, exgMbxConfOpCtx).UpdateHookModel(instanceHook, mbxDetails, UserDto.Id);
                        emailHelperHf.ExecuteMailboxHook(
                        hookType: HookTypes.EXGMAILBOX,
                        createOp: HookOperationTypes.SET_AUTO_REPLY_CONFIGURATION,
                        entityTransaction: _exgMailboxTransaction,
                        exgConfOpContext: exgMbxConfOpCtx,
                        emailHelperTx: _emailHelperTx,
                        currentHook, mbxDetails, UserDto.Id, instanceHook);
                    }
                });
                #endregion

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox settings for {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the automatic reply configuration from Exchange.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/auto-reply")]
        [HttpGet]
        public HttpResponseMessage GetMailboxAutoReplyConfiguration(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgmOp = new ExgMailboxOp(_exgMailboxTransaction);
                var res = exgmOp.GetMailboxAutoReplyConfiguration(mbxDetails, exgMbxConfOpCtx);

                if (res.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, res.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox auto reply configuration {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the mailbox's OWA policy. The failure log line appends the exception message to
        /// the usual text.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/owa-policy")]
        [HttpGet]
        public HttpResponseMessage GetExgMailboxOWAPolicy([FromUri]int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgmOp = new ExgMailboxOp(_exgMailboxTransaction);

                var resMessage = exgmOp.GetExgMailboxOWAPolicy(mbxDetails, exgMbxConfOpCtx);

                if (resMessage.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, resMessage.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($"mailbox OWA policy {mailboxId}")}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates the OWA policy with no mailbox-action check. It then builds and runs an
        /// UPDATE_OWA_POLICY hook inside a background task, the same way
        /// SetUserAutoReplyConfiguration does.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/owa-policy")]
        [ValidateModel()]
        [HttpPut]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateMailboxOWAPolicy, "exgMailboxId", "input.OwaMailboxPolicy")]
        public HttpResponseMessage UpdateMailboxOWAPolicy(int mailboxId, MailboxOWAPolicyDto input)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgmOp = new ExgMailboxOp(_exgMailboxTransaction);

                var taskResult = exgmOp.UpdateMailboxOWAPolicy(mbxDetails, input, exgMbxConfOpCtx);

                #region Add Hook Entry

                // The hook record, its data lookup and the hook execution all happen on the
                // background thread. The reply does not wait for them.
                Task.Factory.StartNew(() =>
                {
                    EmailHelper emailHelperHf = new EmailHelper();
                    var currentHook = new DAL.WorkflowHook();
                    currentHook.ReferenceType = ApplicationFeature.ExgMailbox;
                    currentHook.OrganizationId = mbxDetails.OrganizationId;
                    currentHook.ResourceId = mailboxId;
                    currentHook.ReferenceNumber = taskResult.ReferenceNumber;
                    currentHook.CreatedById = UserDto.Id;

                    currentHook.DataObject = exgmOp.GetHookDataObject(currentHook.ReferenceNumber);
                    if (currentHook.DataObject != null)
                    {
                        AddHookModel instanceHook = HookModelFactory.GetHookModelInstance(HookTypes.EXGMAILBOX, HookOperationTypes.UPDATE_OWA_POLICY);
                        instanceHook = new ExgMailboxHookOp(_exgMailboxTransaction, exgMbxConfOpCtx).UpdateHookModel(instanceHook, mbxDetails, UserDto.Id);
                        emailHelperHf.ExecuteMailboxHook(
                            hookType: HookTypes.EXGMAILBOX,
                            createOp: HookOperationTypes.UPDATE_OWA_POLICY,
                            entityTransaction: _exgMailboxTransaction,
                            exgConfOpContext: exgMbxConfOpCtx,
                            emailHelperTx: _emailHelperTx,
                            currentHook, mbxDetails, UserDto.Id, instanceHook);
                    }
                });
                #endregion

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($"mailbox OWA policy {mailboxId}")}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Lists OWA policy plans. Both route values, serverRoleId and userId (which may be 0), are
        /// bound into searchDto through [FromUri], and the caller id is passed separately.
        /// </summary>
        [HttpGet]
        [Route("{serverRoleId:int:min(1)}/all-owa-policies/{userId:int:min(0)}")]
        public HttpResponseMessage GetAllOWAMailboxPolicies([FromUri]ExchangePolicySearchDto searchDto)
        {
            try
            {
                var result = _exgMailboxTransaction.GetUserMailboxOWAPolicyPlans(searchDto, UserDto.Id);

                return Request.CreateResponse(HttpStatusCode.OK, result.Result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"{typeof(AddOnFeatures).Name} List for product option {searchDto.ServerRoleId}, keyword {searchDto.Keyword}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads one OWA policy by server role and the policyName path segment. No mailbox is
        /// loaded, and the transaction's result is returned as the body unchanged.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/owa-policy/{policyName}")]
        [HttpGet]
        public HttpResponseMessage GetOWAPolicySetting(int serverRoleId, string policyName)
        {
            try
            {
                var result = _exgMailboxTransaction.GetExgMailboxOwaPolicyDetails(serverRoleId, policyName);

                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($"mailbox OWA policy {policyName} with ServerRoleId {serverRoleId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Queues a PST export for a mailbox. The mailbox and its server role must both exist, and
        /// the mailbox must not already show an export in progress. The reply is the StatusDto from
        /// creating the queued operation.
        /// </summary>
        [Route("pst-export")]
        [ValidateModel()]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.CreateExchangePstExportRequest, "", "")]
        [HttpPost]
        public HttpResponseMessage CreateExchangePstExportRequest(ExchangeMailboxExportRequestDto inputDto)
        {
            try
            {
                HttpResponseMessage httpResult;

                // The two helpers have opposite polarity. GetMbxDetAndMbxServerRole returns true
                // on success, so it is negated. ValidateIfMbxHasAnyPendingRequests returns true
                // when the request must be refused, so it is not.
                if (!GetMbxDetAndMbxServerRole(inputDto, out ExgMailboxDto mbxDetailsResult, out ServerRoleDto serverRoleSettings, out httpResult))
                    return httpResult;

                if (ValidateIfMbxHasAnyPendingRequests(mbxDetailsResult, out httpResult))
                    return httpResult;

                var operationResult = CreateQueuedOpForExchMbxPstExportRequest(inputDto, mbxDetailsResult);
                return Request.CreateResponse(HttpStatusCode.OK, operationResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($"mailbox pst eport reuest for {inputDto.ExchangeMailboxId}")}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the export log details from the request's ExportDetails and the stored mailbox
        /// Id, wraps them in a WIP queued operation, creates it, and then runs the
        /// CreateExchangePstExportRequest hook. The hook input uses ids from the request itself and
        /// has no OrganizationId.
        /// </summary>
        private StatusDto CreateQueuedOpForExchMbxPstExportRequest(ExchangeMailboxExportRequestDto inputDto, ExgMailboxDto mbxDetailsResult)
        {
            ExgMbPstFileExportDetailsDto logDetails = null;

            logDetails = new ExgMbPstFileExportDetailsDto();

            logDetails.ExgMailboxId = mbxDetailsResult.Id;

            logDetails.LocalMachinePath = inputDto.ExportDetails.LocalMachinePath;
            logDetails.UploadNSPathId = inputDto.ExportDetails.UploadNSPathId;

            logDetails.IncludeFolders = inputDto.ExportDetails.IncludeFolders;
            logDetails.ExcludeFolders = inputDto.ExportDetails.ExcludeFolders;
            logDetails.IncludeOldItems = inputDto.ExportDetails.IncludeOldItems;
            logDetails.SubFoldersData = inputDto.ExportDetails.SubFoldersList;

            // CreatedOn is the server's local time with its offset. CreatedById is the request's
            // ApiUserId, not UserDto.Id.
            logDetails.CreatedOn = DateTimeOffset.Now;
            logDetails.CreatedById = inputDto.ApiUserId;

            var operationDto = CreateMbxPstExportQueuedOperation(mbxDetailsResult, logDetails);

            // The created operation's ReferenceNumber feeds the hook and is what the caller
            // returns to the client.
            var operationResult = _queuedOperationTx.CreateOperation(operationDto);

            #region Add Hook Entry
            var commonHookInput = new ExgCommonHookInput()
            {
                ReferenceType = ApplicationFeature.ExgMailbox,
                ResourceId = inputDto.ExchangeMailboxId,
                ReferenceNumber = operationResult.ReferenceNumber,
                ApiUserId = inputDto.ApiUserId,
                UserResourceId = inputDto.UserResourceId
            };

            // This hook op uses the one-argument constructor, without caller id or configuration
            // context.
            var exgMbbxHookOp = new ExgMailboxHookOp(_exgMailboxTransaction);
            exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.CreateExchangePstExportRequest, _emailHelperTx);
            #endregion 

            return operationResult;
        }

        /// <summary>
        /// Only the export-in-progress flag is consulted, and both export and import creation call
        /// this method. A null flag counts as false through GetValueOrDefault, so a mailbox with no
        /// recorded state passes.
        /// </summary>
        private bool ValidateIfMbxHasAnyPendingRequests(ExgMailboxDto mbxDetailsResult, out HttpResponseMessage httpResult)
        {
            if (mbxDetailsResult.IsPstExportAlreadyInProgress.GetValueOrDefault())
            {
                string responseMessage;

                responseMessage = $"PST export request {Messages.ResourceAlreadyInProgressMessage}";
                httpResult = Request.CreateResponse(HttpStatusCode.BadRequest, responseMessage);
                return true;
            }

            httpResult = null;
            return false;
        }

        /// <summary>
        /// Both out values start assigned because the early returns leave them unset otherwise.
        /// serverRoleSettings stays null when the mailbox lookup fails.
        /// </summary>
        private bool GetMbxDetAndMbxServerRole(ExchangeMailboxExportRequestDto inputDto, out ExgMailboxDto mbxDetailsResult, out ServerRoleDto serverRoleSettings, out HttpResponseMessage httpResult)
        {
            serverRoleSettings = null;
            mbxDetailsResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(inputDto.ExchangeMailboxId, UserDto.Id).Result;

            if (!mbxDetailsResult.ValidateNotNullObject($" {inputDto.ExchangeMailboxId}", out httpResult))
                return false;

            // The role settings are looked up from the stored mailbox's ServerRoleId, not from
            // anything in the request.
            serverRoleSettings = _serverTransaction.GetServerRoleSettings(mbxDetailsResult.ServerRoleId);

            if (!serverRoleSettings.ValidateNotNullObject($" server role {mbxDetailsResult.ServerRoleId}", out httpResult))
                return false;

            return true;
        }

        /// <summary>
        /// Builds the queued operation: the log details as data, the mailbox Id as ItemSourceId,
        /// the WIP status string and the export operation type. The status-read and cancel
        /// endpoints later search on exactly these type, source and status values.
        /// </summary>
        private QueuedOperationDto CreateMbxPstExportQueuedOperation(ExgMailboxDto mbxDetailsResult, ExgMbPstFileExportDetailsDto logDetails)
        {
            var operationItemDc = new OperationItemDataContainer<ExgMbPstFileExportDetailsDto>();
            operationItemDc.Data = logDetails;

            var operationDto = new QueuedOperationDto();
            operationDto.ItemSourceId = mbxDetailsResult.Id;
            operationDto.Status = StepOperationStatus.WIP.ToString();
            operationDto.OperationType = StepOperationTypes.MbxPstExportRequest;
            operationDto.OperationItemDataContainer = operationItemDc;
            return operationDto;
        }

        /// <summary>
        /// Reports the state of a mailbox's PST export. PST request details are fetched first, the
        /// mailbox is then checked, and ProcessStatus is taken from the mailbox's export flag. When
        /// the details model shows an export in progress, the reference number of the oldest WIP
        /// export operation is attached. Otherwise the reply is 204.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/{mailboxId:int:min(1)}/pst-export")]
        [HttpGet]
        public HttpResponseMessage GetExgMbExportReqStatModel(int serverRoleId, int mailboxId)
        {
            try
            {
                HttpResponseMessage httpResult;

                var operationsResult = new List<OperationsDto>();
                ExchangePstRequestDetailsModel resMbxsResult = _exgPstFileTransaction.GetExgMailboxPstRequestDetails(mailboxId, ApplicationType.Exchange, GetObjectType.ExchangeMailboxPstExport).Result;

                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" with Id: '{mailboxId}' for Server Role Id: {serverRoleId}", out httpResult))
                    return httpResult;

                // ProcessStatus mirrors the stored mailbox flag, with null read as false.
                resMbxsResult.ProcessStatus = mbxDetails.IsPstExportAlreadyInProgress.GetValueOrDefault();
                if (resMbxsResult.IsPstExportAlreadyInProgress.GetValueOrDefault())
                {
                    var operationResult = _queuedOperationTx.GetAllOperationsByTypeAndItemSourceId(StepOperationTypes.MbxPstExportRequest, mailboxId).Result;

                    // Statuses are compared in lower case, so a stored "wip" or "WIP" both match
                    // the WIP status.
                    if (operationResult.IsReferenceNotNull())
                        operationsResult = operationResult.Where(x => x.Status.ToLower() == StepOperationStatus.WIP.ToString().ToLower()).ToList();

                    // Operations are ordered by CreatedOn and the first one wins. If two WIP
                    // exports exist, the one created first supplies the number. When the filtered
                    // list is empty, the reference number is set to string.Empty.
                    if (operationsResult.IsReferenceNotNull())
                        resMbxsResult.ReferenceNumber = operationsResult.OrderBy(s => s.CreatedOn).FirstOrDefault().IsReferenceNotNull() ?
                            operationsResult.OrderBy(s => s.CreatedOn).FirstOrDefault().ReferenceNumber : string.Empty;

                    return Request.CreateResponse(HttpStatusCode.OK, resMbxsResult);
                }

                return Request.CreateResponse(HttpStatusCode.NoContent);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" permissions for {serverRoleId}") +
                                                                    $"Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the PST export clean-up details for a server role. The role's stored permission
        /// settings are deserialized, a file transfer token is generated for the shared location,
        /// and the upload path is prefixed with that token. When no settings are found, the reply
        /// is 204.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/pst-export-clean-up-settings")]
        [HttpGet]
        public HttpResponseMessage GetExgMbPstCleanUpSettings(int serverRoleId)
        {
            try
            {
                var servrPrsSttgResult = _exgPstFileTransaction.GetExchangeServerPstPermissionSettings(serverRoleId);

                // The stored settings are used only when the task did not fault and produced a
                // value. Otherwise the method falls through to 204.
                if (!servrPrsSttgResult.IsFaulted && servrPrsSttgResult.Result != null)
                {
                    var srPrsSttngTxtDet = servrPrsSttgResult.Result;

                    if (!srPrsSttngTxtDet.PermissionObjectValue.ValidateNotNullObject($" server settings for {serverRoleId}", out HttpResponseMessage httpResult))
                        return httpResult;

                    // PermissionObjectValue is JSON. It deserializes into the model that supplies
                    // shared location, VSphere id, network share details, upload path and status.
                    var expPerModel = JsonSerializerHelper.DeserializeToObject<ExchangePstPermissionDetailModel>(srPrsSttngTxtDet.PermissionObjectValue);

                    // The token is generated before SharedLocation may be replaced below, so it is
                    // built for the location stored in the settings.
                    var accRevToken = GenerateFileTransferToken(new FileTransferTokenDto()
                    {
                        NsPathLocation = expPerModel.SharedLocation,
                        VSphereId = expPerModel.VSphereId,
                        NetworkShareDetails = expPerModel.NetworkShareDetails,
                        CreatedById = UserDto.Id,
                        StepType = FileTransferStepTypes.MbxPstExportCleanUp
                    });

                    expPerModel.SrPrsDatabaseId = srPrsSttngTxtDet.Id;

                    var sprfFleDtm = _serverTransaction.GetFleDtmForServerResReport(srPrsSttngTxtDet.ResourceReferenceId);
                    // When a resource report value is found for the settings' resource and the
                    // role has a master server, SharedLocation becomes that server's name, a slash
                    // and the value. For example, server "ex1" and value "pst" give "ex1/pst".
                    if (sprfFleDtm.IsReferenceNotNull() && sprfFleDtm.IsReferenceNotNull())
                    {
                        var masterSrvr = _serverTransaction.GetServerRoleMasterByServerRoleId(serverRoleId);
                        if (masterSrvr.IsReferenceNotNull())
                            expPerModel.SharedLocation = string.Concat(masterSrvr.ServerName, "/", sprfFleDtm);

                    }

                    // UploadNSPath concatenates the access token, the shared location and the
                    // stored upload path with no separators added. For example, token "T",
                    // location "ex1/pst" and path "/up" give "Tex1/pst/up".
                    return Request.CreateResponse(HttpStatusCode.OK, new ExchangePstCleanUpDetailModel()
                    {
                        ResourceId = srPrsSttngTxtDet.ResourceReferenceId,
                        ReferenceType = srPrsSttngTxtDet.ObjectKey,
                        UploadNSPath = accRevToken.AccessToken + expPerModel.SharedLocation + expPerModel.UploadNSPath,
                        Status = expPerModel.Status,
                        CreatedON = srPrsSttngTxtDet.CreatedOn,
                        CreatedBy = srPrsSttngTxtDet.CreatedById
                    });
                }

                return Request.CreateResponse(HttpStatusCode.NoContent);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($" permissions for {serverRoleId}")}." +
                                                                    $"Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Queues a PST import for a mailbox. It runs the same mailbox, server-role and
        /// pending-request checks as the export endpoint, written inline. It replies with a new
        /// StatusDto holding a fixed message and the created operation's reference number.
        /// </summary>
        [Route("pst-import")]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.CreateExchangePstImportRequest, "", "")]
        [ValidateModel()]
        [HttpPost]
        public HttpResponseMessage CreateExchangePstImportRequest(ExchangeMailboxImportRequestDto inputDto)
        {
            try
            {
                HttpResponseMessage httpResult;
                ExgMailboxDto mbxDetailsResult;
                ServerRoleDto serverRoleSettings;

                mbxDetailsResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(inputDto.ExchangeMailboxId, UserDto.Id).Result;

                if (!mbxDetailsResult.ValidateNotNullObject($" {inputDto.ExchangeMailboxId}", out httpResult))
                    return httpResult;

                serverRoleSettings = _serverTransaction.GetServerRoleSettings(mbxDetailsResult.ServerRoleId);

                if (!serverRoleSettings.ValidateNotNullObject($" server role {mbxDetailsResult.ServerRoleId}", out httpResult))
                    return httpResult;

                // This is the same helper the export endpoint uses, so an import is refused while
                // an export is in progress.
                if (ValidateIfMbxHasAnyPendingRequests(mbxDetailsResult, out httpResult))
                    return httpResult;

                var operationResult = CreateQueuedOpForExchMbxPstImportRequest(inputDto, mbxDetailsResult);

                return Request.CreateResponse(HttpStatusCode.OK, new StatusDto()
                {
                    StatusMessage = "Exchange Mailbox PST Import" + " " + Messages.AddMessage,
                    ReferenceNumber = operationResult.ReferenceNumber
                });
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($" permissions for {inputDto.ExchangeMailboxId}")}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the import log details, including RequestNameGuid and the upload path from the
        /// request, wraps them in a WIP queued operation of the import type keyed by the mailbox
        /// Id, creates it, and runs the CreateExchangePstImportRequest hook.
        /// </summary>
        private StatusDto CreateQueuedOpForExchMbxPstImportRequest(ExchangeMailboxImportRequestDto inputDto, ExgMailboxDto mbxDetailsResult)
        {
            ExgMbPstFileImportDetailsDto logDetails = null;
            logDetails = new ExgMbPstFileImportDetailsDto();

            logDetails.ExgMailboxId = mbxDetailsResult.Id;
            logDetails.RequestNameGuid = inputDto.RequestNameGuid;
            logDetails.LocalMachinePath = inputDto.ImportDetails.LocalMachinePath;
            logDetails.UploadNSPath = inputDto.ImportDetails.UploadNSPath;

            logDetails.IncludeOldItems = inputDto.ImportDetails.IncludeOldItems;

            logDetails.CreatedOn = DateTimeOffset.Now;
            logDetails.CreatedById = inputDto.ApiUserId;

            var operationItemDc = new OperationItemDataContainer<ExgMbPstFileImportDetailsDto>();
            operationItemDc.Data = logDetails;

            var operationDto = new QueuedOperationDto();
            operationDto.ItemSourceId = mbxDetailsResult.Id;
            operationDto.Status = StepOperationStatus.WIP.ToString();
            operationDto.OperationType = StepOperationTypes.MbxPstImportRequest;
            operationDto.OperationItemDataContainer = operationItemDc;

            var operationResult = _queuedOperationTx.CreateOperation(operationDto);

            #region Add Hook Entry
            var commonHookInput = new ExgCommonHookInput()
            {
                ReferenceType = ApplicationFeature.ExgMailbox,
                ResourceId = inputDto.ExchangeMailboxId,
                ReferenceNumber = operationResult.ReferenceNumber,
                ApiUserId = inputDto.ApiUserId,
                UserResourceId = inputDto.UserResourceId
            };

            var exgMbbxHookOp = new ExgMailboxHookOp(_exgMailboxTransaction);
            exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.CreateExchangePstImportRequest, _emailHelperTx);
            #endregion 
            return operationResult;
        }

        /// <summary>
        /// Reports the state of a mailbox's PST import the same way the export status endpoint
        /// does, using the import flag and the import operation type.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/{mailboxId:int:min(1)}/pst-import")]
        [HttpGet]
        public HttpResponseMessage GetExgMbImportReqStatModel(int serverRoleId, int mailboxId)
        {
            try
            {
                HttpResponseMessage httpResult;

                var operationsResult = new List<OperationsDto>();
                var resMbxsResult = _exgPstFileTransaction.GetExgMailboxPstRequestDetails(mailboxId, ApplicationType.Exchange, GetObjectType.ExchangeMailboxPstImport).Result;

                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" with Id: '{mailboxId}' for Server Role Id: {serverRoleId}", out httpResult))
                    return httpResult;

                // ProcessStatus mirrors the mailbox's import flag. The branch below reads the
                // details model's own IsPstImportAlreadyInProgress.
                resMbxsResult.ProcessStatus = mbxDetails.IsPstImportAlreadyInProgress.GetValueOrDefault();
                if (resMbxsResult.IsPstImportAlreadyInProgress.GetValueOrDefault())
                {
                    var operationResult = _queuedOperationTx.GetAllOperationsByTypeAndItemSourceId(StepOperationTypes.MbxPstImportRequest, mailboxId).Result;

                    if (operationResult.IsReferenceNotNull())
                        operationsResult = operationResult.Where(x => x.Status.ToLower() == StepOperationStatus.WIP.ToString().ToLower()).ToList();

                    // The oldest WIP import operation by CreatedOn supplies the reference number.
                    // An empty list leaves string.Empty.
                    if (operationsResult.IsReferenceNotNull())
                        resMbxsResult.ReferenceNumber = operationsResult.OrderBy(s => s.CreatedOn).FirstOrDefault().IsReferenceNotNull() ?
                                            operationsResult.OrderBy(s => s.CreatedOn).FirstOrDefault().ReferenceNumber : string.Empty;

                    return Request.CreateResponse(HttpStatusCode.OK, resMbxsResult);
                }

                return Request.CreateResponse(HttpStatusCode.NoContent);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError($"{Messages.UnableToGetMessage($"import mailbox request details for {mailboxId}")}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the network shared path for a stored PST request. Network share folders must
        /// exist for the role and the type key. The path is the role's shared location followed by
        /// the request's upload path, and the access token comes from a file transfer token built
        /// for that request.
        /// </summary>
        [Route("{serverRoleId:int:min(1)}/{guid}/nspath-details", Name = "GetNetworkSharedPathDetails")]
        [HttpGet]
        public HttpResponseMessage GetNetworkSharedPathDetails(int serverRoleId, Guid guid)
        {
            try
            {
                // The type key joins the application type and object type with a hyphen. It is
                // both the lookup key for the share folders and the Type in the reply.
                var typeNS = ApplicationType.Exchange + "-" + GetObjectType.NetworkShareDetail;
                var nSRes = _serverTransaction.GetNetworkShareSharedFolders(serverRoleId, typeNS);
                if (!nSRes.ValidateNotNullObject($" serverRoleId {serverRoleId} against Type {typeNS}", out HttpResponseMessage httpResult))
                    return httpResult;

                var prmSttgsRes = _exgPstFileTransaction.GetExchangeServerPstPermissionSettings(serverRoleId);
                // The permission settings task's .Result is deserialized to obtain SharedLocation,
                // the first half of the returned path.
                var exchangePstPermissionSettings = JsonSerializerHelper.DeserializeToObject<ExchangePstPermissionDetailModel>(prmSttgsRes.Result.PermissionObjectValue);

                // Details are looked up by the route guid and must exist. Their UploadNSPath, GId
                // and share details feed the path and the token.
                var prmSttgsResult = _exgPstFileTransaction.GetExchangeServerPstDetails(guid);
                if (!prmSttgsResult.ValidateNotNullObject($" Guid '{prmSttgsResult}' against Type {typeof(ExchangePstPermissionDetailModel).Name}", out httpResult))
                    return httpResult;

                var nspPath = exchangePstPermissionSettings.SharedLocation + prmSttgsResult.UploadNSPath;
                var newlySharedWinAccTkn = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(nspPath));
                LoggingHelper.LogInfo("Successfully received the TOKEN");

                // The token records the EXCHANGE_MAILBOX_EXPORT requestor type and the clean-up
                // step type, along with the caller id.
                var fleTransferToken = GenerateFileTransferToken(new FileTransferTokenDto()
                {
                    NsPathLocation = prmSttgsResult.UploadNSPath,
                    NsPathLocationGuId = prmSttgsResult.GId.ToString(),
                    NetworkShareDetails = prmSttgsResult.NetworkShareDetails,
                    RequestorTypeId = (int)RequestorTypes.EXCHANGE_MAILBOX_EXPORT,
                    CreatedById = UserDto.Id,
                    StepType = FileTransferStepTypes.MbxPstExportCleanUp
                });

                var resultDto = new NetworkSharedPathDetailsDto()
                {
                    Type = typeNS,
                    AccessToken = fleTransferToken.AccessToken,
                    NetworkSharedPath = nspPath
                };

                return Request.CreateResponse(HttpStatusCode.OK, resultDto);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogException(Messages.FailedToRetrieveMessage("Network shared folder path and it's list"), GetType().Name, ex);

                // Failures are not rethrown here. The reply is 500 with an HttpError built from
                // the exception, with error detail included.
                return Request.CreateErrorResponse(HttpStatusCode.InternalServerError, new HttpError(ex, true));
            }
        }

        /// <summary>
        /// Cancels PST work for a mailbox. When either the export or the import flag is set, the
        /// WIP operations of the requested type are re-marked WCA and saved through
        /// UpdateOperation. When neither flag is set, the reply is 200 with an already-completed
        /// message. Exceptions also produce 200, with a file-not-found message.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/pst-cancel-request/{pstRequestType}")]
        [HttpPut]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.CancelPSTRequest, "mailboxId", "pstRequestType")]
        public HttpResponseMessage CancelPSTRequest(int mailboxId, string pstRequestType)
        {
            try
            {
                HttpResponseMessage httpResult;
                var resMbxsResult = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;
                if (!resMbxsResult.ValidateNotNullObject($" : '{mailboxId.ToString()}'", out httpResult))
                    return httpResult;

                StatusDto result = null;
                if (resMbxsResult.IsPstExportAlreadyInProgress.GetValueOrDefault() || resMbxsResult.IsPstImportAlreadyInProgress.GetValueOrDefault())
                {
                    // Export operations are loaded by default and replaced by import operations
                    // only when pstRequestType equals the import operation type. For example, any
                    // other value such as the export type keeps the export list.
                    var operationResult = _queuedOperationTx.GetAllOperationsByTypeAndItemSourceId(StepOperationTypes.MbxPstExportRequest, mailboxId).Result;

                    if (pstRequestType == StepOperationTypes.MbxPstImportRequest)
                        operationResult = _queuedOperationTx.GetAllOperationsByTypeAndItemSourceId(StepOperationTypes.MbxPstImportRequest, mailboxId).Result;

                    var operationsResult = operationResult.Where(x => x.Status.ToLower() == StepOperationStatus.WIP.ToString().ToLower()).ToList();

                    // Only operations still in WIP are changed, and each one's status is set to
                    // WCA before the whole list is saved as JSON.
                    operationsResult.ForEach(x => x.Status = StepOperationStatus.WCA.ToString());
                    // The key for UpdateOperation is derived from the request type and the
                    // mailbox's Exchange ResourceId.
                    var s2Rch = ApplicationConversion.ToString(pstRequestType, resMbxsResult.ResourceId);
                    result = _queuedOperationTx.UpdateOperation(s2Rch, mailboxId, Converter.ToJsonString(operationsResult));

                    return Request.CreateResponse(HttpStatusCode.OK, result);
                }

                result = new StatusDto()
                {
                    StatusMessage = CommonMessages.AlreadyCompleted(pstRequestType),
                };
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToCreateResMessage("request for PST") +
                                       $"Mailbox id {mailboxId}" +
                                       $"Error : {ex.Message}.", GetType().Name, ex);
                // An exception does not become an error status. The client receives 200 with the
                // FileNotFound message instead.
                return Request.CreateResponse(HttpStatusCode.OK, new StatusDto()
                {
                    StatusMessage = ExceptionMessages.FileNotFound,
                });
            }
        }

        /// <summary>
        /// Returns the oldest WIP queued operation of type opType for a mailbox. Its ObjectDetails
        /// is re-read as an ExchangePstRequestDetailsModel, and the result is wrapped as
        /// pendingOperation.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/{opType}/pst-queued-op")]
        [HttpGet]
        public HttpResponseMessage GetPstQueuedOp(int mailboxId, string opType)
        {
            try
            {
                HttpResponseMessage httpResult;

                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;
                if (!mbxDetails.ValidateNotNullObject($" : '{mailboxId.ToString()}'", out httpResult))
                    return httpResult;

                var operationResult = _queuedOperationTx.GetAllOperationsByTypeAndItemSourceId(opType, mailboxId).Result;
                // Statuses are compared case-insensitively and ordered by CreatedOn. When no WIP
                // operation exists, singleOps is null and the check below returns the
                // not-available reply.
                var singleOps = operationResult.Where(x => x.Status.ToLower() == StepOperationStatus.WIP.ToString().ToLower())
                    .OrderBy(s => s.CreatedOn).FirstOrDefault();

                if (!singleOps.ValidateNotNullObject($"Queued Operation for {mbxDetails.MailboxType}", out httpResult))
                    return httpResult;
                // ObjectDetails is turned into a string and deserialized, so the client receives a
                // typed model instead of the raw stored form.
                singleOps.ObjectDetails = JsonSerializerHelper.DeserializeToObject<ExchangePstRequestDetailsModel>(singleOps.ObjectDetails.ToString());

                return Request.CreateResponse(HttpStatusCode.OK, new { pendingOperation = singleOps });
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage("Queued operations request for PST") + $"Mailbox id {mailboxId}.{Environment.NewLine}Error : {ex.Message}.", GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sets a mailbox user's photo. An empty or missing AccessToken is rejected with 400 before
        /// any lookup runs. The photo, both password fields and the file extensions go straight to
        /// _exgConfTransaction with the context's provisioning data.
        /// </summary>
        [Route("set-userphoto")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage SetUserPhoto(ExchangeMailboxUserPhotoDto input)
        {
            try
            {
                if (string.IsNullOrEmpty(input.AccessToken))
                    return Request.CreateResponse(HttpStatusCode.BadRequest, $"'{nameof(input.AccessToken)}' {Messages.CannotBeEmptyMessage}");

                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(input.MailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {input.MailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // The target is identified by the stored ResourceId, not by anything in the
                // request beyond MailboxId.
                var taskResult = _exgConfTransaction.SetUserPhoto(new UserPhotoDto()
                {
                    UserResourceGuid = mbxDetails.ResourceId,
                    ADPasswordDecrypted = input.ADPasswordDecrypted,
                    ADPasswordEncrypted = input.ADPasswordEncrypted,
                    Image = input.Image,
                    FileExtensions = input.FileExtensions
                }, exgMbxConfOpCtx.EProvisioningContext);

                return Request.CreateResponse(HttpStatusCode.OK, taskResult.Result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage(Users.User), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads a user photo through the photo transaction using the mailbox's organization,
        /// ResourceId and location. No configuration context is loaded.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/get-userphoto")]
        [HttpGet]
        public HttpResponseMessage GetUserPhoto(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var taskResult = _usrPhoTransaction.GetUserPhoto(mbxDetails.OrganizationId,
                    mbxDetails.ResourceId, mbxDetails.Location).Result;

                return Request.CreateResponse(HttpStatusCode.OK, taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage(Users.User), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Removes a user photo with two transaction calls in sequence. The first targets the
        /// mailbox's ResourceId. The second passes that ResourceId as OldAdPropertyValue together
        /// with the user-photo role group name. Only the second call's result is returned.
        /// </summary>
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.RemoveUserPhoto, "mailboxId", "")]
        [Route("{mailboxId:int:min(1)}/remove-userphoto")]
        [HttpPost]
        public HttpResponseMessage RemoveUserPhoto(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                // This first call's task is reassigned below without its result being read.
                var taskResult = _exgConfTransaction.RemoveUserPhoto(new UserPhotoDetailDto()
                {
                    UserResourceGuid = mbxDetails.ResourceId
                }, exgMbxConfOpCtx.EProvisioningContext);

                taskResult = _exgConfTransaction.RemoveUserPhoto(new UserPhotoDetailDto()
                {
                    UserResourceGuid = "",
                    OldAdPropertyValue = mbxDetails.ResourceId,
                    GroupName = Role.EXCHANGE_MAILBOX_USER_PHOTO_ROLETYPE
                }, exgMbxConfOpCtx.EProvisioningContext);

                return Request.CreateResponse(HttpStatusCode.OK, taskResult.Result);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage(Users.User), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Changes the mailbox type to the mailboxType path segment after the general check. The
        /// string is passed to the op as given, and a ChangeMailboxType hook follows.
        /// </summary>
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.ChangeMailboxType, "mailboxId", "")]
        [ValidateModel]
        [Route("{mailboxId:int:min(1)}/change-type/{mailboxType}")]
        [HttpPut]
        public HttpResponseMessage ChangeMailboxType(int mailboxId, string mailboxType)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);
                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                if (exgMbxOp.GetValidatedResponseForMailboxActions(mbxDetails, UserDto.Id, out httpResult))
                    return httpResult;

                var taskResult = exgMbxOp.ChangeMailboxType(mbxDetails, mailboxType, exgMbxConfOpCtx);

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = mailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.ChangeMailboxType, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToUpdateResMessage(Users.User), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sets or clears a mailbox's account expiry. The mailbox id is read from the DTO body
        /// rather than from the route segment. The stored MailboxStatus is checked only when an
        /// expiry is being set.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/account-expiry")]
        [HttpPut]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.UpdateAccountExpiryDate, "", "")]
        public HttpResponseMessage UpdateAccountExpiryDate(ExchangeUpdateAccountExpiryDateDto accountExpiryDateDto)
        {
            try
            {
                HttpResponseMessage httpResult;

                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(accountExpiryDateDto.MailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {accountExpiryDateDto.MailboxId}", out httpResult))
                    return httpResult;

                // A null IsAccntExpirySet counts as false, so the status check below is skipped.
                if (accountExpiryDateDto.IsAccntExpirySet.GetValueOrDefault())
                {
                    // MailboxStatus values -1 and 2 block setting an expiry with 400. For example,
                    // status 1 passes, and status 2 with IsAccntExpirySet true is refused.
                    if (mbxDetails.MailboxStatus.Equals(-1) || mbxDetails.MailboxStatus.Equals(2))
                    {
                        return Request.CreateResponse(HttpStatusCode.BadRequest, $"Mailbox cannot be enabled or disabled as it has been deleted.");
                    }
                }

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                // Only the stored ResourceId, the date and the flag are sent, together with the
                // loaded context.
                var taskResult = _exgConfTransaction.UpdateAccountExpiryDate(new ExchangeMailboxDetailsDto()
                {
                    ResourceId = mbxDetails.ResourceId,
                    AccountExpiryDate = accountExpiryDateDto.AccountExpiryDate,
                    IsAccntExpirySet = accountExpiryDateDto.IsAccntExpirySet
                }, exgMbxConfOpCtx);

                #region Add Hook Entry
                // This hook input has no ResourceId, unlike the other synchronous hooks in this
                // controller.
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,                    
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.UpdateAccountExpiryDate, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage(Users.User), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the account expiry date from Exchange.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/account-expiry")]
        [HttpGet]
        public HttpResponseMessage GetAccountExpiryDate(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                var res = exgMbxOp.GetAccountExpiryDate(mbxDetails, exgMbxConfOpCtx);

                if (res.IsErrorResponse(out httpResult))
                    return httpResult;

                return Request.CreateResponse(HttpStatusCode.OK, res.Mailbox);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox account expiry date {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Reads the email signature and maps the numeric SendSignature into the reply's flags. For
        /// example, 2 gives IsActive true, IsMailboxLevel true, MailBoxLeveIsDefault true and
        /// IsDefault false. 1 gives IsActive false. 4 gives IsMailboxLevel false. 3 sets IsDefault
        /// true.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/email-signature")]
        [HttpGet]
        public HttpResponseMessage GetEmailSignature(int mailboxId)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(mailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {mailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                var res = exgMbxOp.GetEmailSignature(mbxDetails, exgMbxConfOpCtx);

                if (res.IsErrorResponse(out httpResult))
                    return httpResult;

                // DefaultSenderOption is the SendSignature number cast to the SendSignature enum
                // and rendered with ToString, so it shows the enum member's name.
                return Request.CreateResponse(HttpStatusCode.OK, new EmailSignatureDto
                {
                    DefaultSenderOption = ((SendSignature)res.Mailbox.SendSignature).ToString(),
                    IsActive = res.Mailbox.SendSignature == 1 ? false : true,
                    IsMailboxLevel = res.Mailbox.SendSignature == 4 ? false : true,
                    MailBoxLeveIsDefault = res.Mailbox.SendSignature == 2 ? true : false,
                    NewAndReplySignatureDetails = new System.Collections.Generic.List<SingatureDetail>
                    {
                        new SingatureDetail {
                            // A single SingatureDetail holds both the new-mail and the reply
                            // signature settings. Its IsDefault is true only when SendSignature is
                            // 3.
                            IsDefault = res.Mailbox.SendSignature == 3 ? true : false,
                            NewMailSignature = res.Mailbox.UseNewSignature,
                            NewMailSignatureText = res.Mailbox.NewSignature,
                            ReplyMailSignature = res.Mailbox.UseReplySignatrure,
                            ReplyMailSignatureText = res.Mailbox.ReplySignature}
                    },
                    UseHtmlSignature = res.Mailbox.UseHtmlSignature,
                    UseReceivedSignatureForReply = res.Mailbox.UseReceivedSignatureForReply
                });
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox email signature {mailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Sets the email signature. The mailbox id is read from the DTO body, and only the
        /// not-null check guards the op call. A SetEmailSignature hook then runs using that body id
        /// as ResourceId.
        /// </summary>
        [Route("{mailboxId:int:min(1)}/email-signature")]
        [ValidateModel]
        [Audit(ApplicationFeature.ExgMailbox, AuditOperations.SetEmailSignature, "", "")]
        [HttpPut]
        public HttpResponseMessage SetEmailSignature(ExchangeMailboxEmailSignatureDto emailSignatureDto)
        {
            try
            {
                var mbxDetails = _exgMailboxTransaction.GetExgMailboxDetailsAsync(emailSignatureDto.MailboxId, UserDto.Id).Result;

                if (!mbxDetails.ValidateNotNullObject($" {emailSignatureDto.MailboxId}", out HttpResponseMessage httpResult))
                    return httpResult;

                var exgMbxConfOpCtx = new ExgConfigurationOpContext(_exgConfTransaction, _queuedOperationTx)
                    .Load(mbxDetails.OrganizationId, mbxDetails.Location);

                var exgMbxOp = new ExgMailboxOp(_exgMailboxTransaction);

                var taskResult = exgMbxOp.SetEmailSignature(mbxDetails, emailSignatureDto, exgMbxConfOpCtx);

                #region Add Hook Entry
                var commonHookInput = new ExgCommonHookInput()
                {
                    ReferenceType = ApplicationFeature.ExgMailbox,
                    OrganizationId = mbxDetails.OrganizationId,
                    ResourceId = emailSignatureDto.MailboxId,
                    ReferenceNumber = taskResult.ReferenceNumber,
                    ApiUserId = UserDto.Id,
                    UserResourceId = mbxDetails.ResourceId
                };

                var exgMbbxHookOp = new ExgMailboxHookOp(commonHookInput.ApiUserId, _exgMailboxTransaction, exgMbxConfOpCtx);
                exgMbbxHookOp.ExecuteHook(commonHookInput, AuditOperations.SetEmailSignature, _emailHelperTx);
                #endregion 

                return CreateResponseMessage(taskResult);
            }
            catch (Exception ex)
            {
                LoggingHelper.LogError(Messages.UnableToGetMessage($" mailbox email signature {emailSignatureDto.MailboxId}"), GetType().Name, ex);
                throw ex;
            }
        }
    }
}
