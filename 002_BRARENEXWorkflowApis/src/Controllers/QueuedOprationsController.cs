/*
 * Exposes queued-operation endpoints: listing, detail, start, cancel and delete for the calling
 * API user's own operations, plus an anonymous confirm endpoint keyed by a hash id. Through the
 * confirm endpoint the revert-user flow reports each step as REVERTED or RESTORED. Ownership is
 * checked before any change by looking the operation up together with the ApiUserId claim. The
 * confirm flow runs two private helpers in a fixed order: the first saves and logs the step
 * states, the second moves a still-Queued operation to InProgress. A notification callback passed
 * to both fires from whichever helper finds its matching status.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Newtonsoft.Json;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Models;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Command.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// All routes sit under queued-operations, and the int id routes constrain the id to 1 or more.
    /// </summary>
    [System.Web.Http.RoutePrefix("queued-operations")]
    [ValidateRights]
    public class QueuedOprationsController : BaseController
    {
        #region Constructors

        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IExchangeServicesTransaction _exchangeServicesTransaction;

        /// <summary>
        /// The Exchange services transaction is optional and defaults to null, so
        /// _exchangeServicesTransaction may hold null.
        /// </summary>
        public QueuedOprationsController(
            IQueuedOperationTransaction queuedOperationTransaction
            , IUserPermissionsTransaction userPermTransaction
            , IUserTransaction userTransaction
            , IEmailHelperTransaction emailHelperTransaction
            , IOrganizationTransaction organizationTransaction
            , IServersTransaction serversTransaction
            , IExchangeServicesTransaction mailboxServiceTransaction = null)
        {
            _userPermissionsTransaction = userPermTransaction;
            _queuedOperationTransaction = queuedOperationTransaction;
            _userTransaction = userTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _organizationTransaction = organizationTransaction;
            _serversTransaction = serversTransaction;
            _exchangeServicesTransaction = mailboxServiceTransaction;
        }
        #endregion

        #region Operations Contollers  - Revert User

        /// <summary>
        /// Reachable without authentication. The hash id in the path alone locates the queued
        /// operation, and the audit entry is keyed by it.
        /// </summary>
        [Audit("QueuedOperations", "UpdateQueuedOperation", "hashId", "")]
        [ValidateModel]
        [Route("{hashId}/confirm")]
        [System.Web.Http.HttpPut]
        [AllowAnonymous]
        public HttpResponseMessage UpdateQueuedOperation(string hashId, OperationsDto input)
        {
            var messages = new Dictionary<string, string[]>();


            // Every step must be REVERTED or RESTORED, and a single other value fails the whole
            // request with 400. TrueForAll is true for an empty list, so an empty Operations
            // passes this check and later reaches the "Bad Request!" reply.
            if (!input.Operations.TrueForAll(a => a.Status == "REVERTED" || a.Status == "RESTORED"))
            {
                ModelState.AddModelError("Operations", "The Operations Status is invalid!");
                // Returns all the current model errors
                foreach (var modelState in ModelState)
                {
                    foreach (var error in modelState.Value.Errors)
                        messages.Add(modelState.Key, new[] { error.ErrorMessage });
                }
                return Request.CreateResponse(HttpStatusCode.BadRequest, new
                {
                    success = StatusCodes.Error,
                    data = messages
                });
            }
            //In case everything is ok so, go to main thing!
            var getQueuedOperationsByHashId = _queuedOperationTransaction.GetQueuedOperationByHashId(hashId);
            // An unknown hash id is answered with 404 before any status is touched.
            if (getQueuedOperationsByHashId == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, new
                {
                    success = StatusCodes.Error,
                    data = "There is no task available with such queueId"
                });
            }

            // The operation is fetched by type name and its numeric type id is then checked again.
            // Anything other than a revert-user operation falls through to the final 200 reply
            // with the "Bad Request...!" text.
            var operation = _queuedOperationTransaction.GetOperationByQueuedOperationIdAndOperationType(getQueuedOperationsByHashId.QueuedOperationId, OperationTypes.REVERT_USER.ToString());
            if (operation != null && operation.OperationTypeId == (int)OperationTypes.REVERT_USER)
            {

                // REVERTED is tested first, so a mixed list such as [REVERTED, RESTORED] takes
                // this branch and never reaches the RESTORED one.
                if (input.Operations.Find(a => a.Status == "REVERTED") != null)
                {
                    // Inner Function to send successfully email to reverted user.
                    Action SendSuccessfullEmail = () =>
                    {
                        // The user is loaded twice, once per field. Both loads use the queued
                        // operation's UserId, not anything from the request.
                        _emailHelperTransaction.SendSuccessfulMFARevrtedEmail(
                                _userTransaction.LoadModelById(getQueuedOperationsByHashId.UserId).UserPrincipalName,
                                _userTransaction.LoadModelById(getQueuedOperationsByHashId.UserId).EmailAddress
                                );
                    };
                    // User Reverted from Identity Panel
                    ChangeOperationsStatusAndSaveDetails(input, getQueuedOperationsByHashId, SendSuccessfullEmail);
                    // Send Server Operation if it is not sent yet.
                    SendRevertServerMFACommands(getQueuedOperationsByHashId.UserId, getQueuedOperationsByHashId.QueuedOperationId, SendSuccessfullEmail);
                    // Both helpers have run by now, and their status checks are complementary, so
                    // when the saves succeed only one of them fires the email. Trace: if the
                    // status was Queued, the first helper skips and the second moves the operation
                    // to InProgress and sends; if it was InProgress, the first sends and the
                    // second returns at once. The reply is 200 either way, because neither helper
                    // reports a result.
                    return Request.CreateResponse(HttpStatusCode.OK, new
                    {
                        success = StatusCodes.Success,
                        data = "Data successfully saved"
                    });
                }
                else if (input.Operations.Find(a => a.Status == "RESTORED") != null)
                {

                    // For RESTORED the failure email goes out first, before the save and whatever
                    // its outcome. No callback is passed to either helper below.
                    _emailHelperTransaction.SendFailureMFARevrtedEmail(
                            _userTransaction.LoadModelById(getQueuedOperationsByHashId.UserId).UserPrincipalName,
                            _userTransaction.LoadModelById(getQueuedOperationsByHashId.UserId).EmailAddress
                            );

                    // User Reverted from Identity Panel
                    ChangeOperationsStatusAndSaveDetails(input, getQueuedOperationsByHashId);
                    // Send Server Operation if it is not sent yet.
                    SendRevertServerMFACommands(getQueuedOperationsByHashId.UserId, getQueuedOperationsByHashId.QueuedOperationId, null);
                    // As in the REVERTED branch, the operation is still moved to InProgress here
                    // if it was Queued.
                    return Request.CreateResponse(HttpStatusCode.OK, new
                    {
                        success = StatusCodes.Success,
                        data = "Data successfully saved"
                    });
                }
                else
                {
                    // Reached only when no step is REVERTED or RESTORED, which after the check
                    // above means an empty Operations list. It still answers 200 with the success
                    // flag.
                    return Request.CreateResponse(HttpStatusCode.OK, new
                    {
                        success = StatusCodes.Success,
                        data = "Bad Request!"
                    });
                }

            }
            // Also reached when no operation of the revert type was found, and answered with 200
            // and the success flag.
            return Request.CreateResponse(HttpStatusCode.OK, new
            {
                success = StatusCodes.Success,
                data = "Bad Request...!"
            });
        }


        #endregion Operations Contollers - Revert User

        #region Queued_Operation_Single
        /// <summary>
        /// Moves an owned operation to InProgress whatever its current status. Ownership is checked
        /// first by looking it up with the ApiUserId.
        /// </summary>
        [ValidateModel]
        [Audit("QueuedOperations", "StartQueuedOperation", "queuedOperationId", "")]
        [System.Web.Http.HttpPut]
        [Route("{queuedOperationId:int:min(1)}/start")]
        public HttpResponseMessage StartQueuedOperation(int queuedOperationId)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var ownedQueuedOperation = _queuedOperationTransaction.GetQueuedOperationByQueueOperationIdAndApi(requestApiUserId, queuedOperationId);
            // The full model is loaded only when the ownership lookup found a match, so a foreign
            // id and an unknown id both end in 405.
            var queuedOperation = ownedQueuedOperation == null ? null : _queuedOperationTransaction.LoadModelById(queuedOperationId);
            if (queuedOperation == null)
            {
                return Request.CreateResponse(HttpStatusCode.MethodNotAllowed, new
                {
                    success = StatusCodes.Error,
                    data = "Error starting operation"
                });
            }
            // Only StatusId is changed before the full model is saved back.
            queuedOperation.StatusId = (int)QueuedOperationStatus.InProgress;

            if (_queuedOperationTransaction.SaveQueuedOperation(queuedOperation))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    operationStatus = "IN PROGRESS"
                });
            }

            // A failed save is reported as 500.
            return Request.CreateResponse(HttpStatusCode.InternalServerError, new
            {
                success = StatusCodes.Error,
                data = "Error starting operation"
            });
        }

        /// <summary>
        /// Cancels an owned revert-user operation, once the transaction confirms it can still be
        /// broken, and logs the cancellation.
        /// </summary>
        [ValidateModel]
        [Audit("QueuedOperations", "CancelQueuedOperation", "queuedOperationId", "")]
        [System.Web.Http.HttpPut]
        [Route("{queuedOperationId:int:min(1)}/cancel")]
        public HttpResponseMessage CancelQueuedOperation(int queuedOperationId)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");

            // -------------------------------------
            //  Check Validation of operation with 
            //  - ApiUserId
            //  - QueuedOperationId
            // -------------------------------------
            var queuedOperation = _queuedOperationTransaction.GetQueuedOperationByQueueOperationIdAndApi(requestApiUserId, queuedOperationId);
            if (queuedOperation == null)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = StatusCodes.Error,
                    data = "You do not have break this queued operation."
                });
            }

            // -------------------------------------
            //  Check validation for operation type
            // -------------------------------------
            if (queuedOperation.OperationTypeId != (int)QueueOperationType.RevertUser)
            {
                // Any other operation type is refused with 403, even when the caller owns it.
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = StatusCodes.Error,
                    data = "You only can break revert operation."
                });
            }

            // ------------------------------------------
            //  Check Validation for operation checking
            // ------------------------------------------
            var isOperationValidToBreak = _queuedOperationTransaction.CheckValidOperationForBreak(queuedOperation.QueuedOperationId);
            // An operation that can no longer be broken gets a 200 reply with the success flag and
            // an explanatory text, not an error, and nothing is changed.
            if (isOperationValidToBreak == false)
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = "Task is already running, cannot be broken"
                });
            }

            // -------------------------------------
            //  Break Operation & Logs saving
            // -------------------------------------
            var breakStatus = _queuedOperationTransaction.CancelQueuedOperation(queuedOperation.QueuedOperationId);
            // The log entry is written only after the cancel succeeds. Here string.Format just
            // returns its fixed text.
            if (breakStatus == true)
            {
                _queuedOperationTransaction.AddLogEntry(queuedOperation.QueuedOperationId, string.Format("MFA token revert operation is cancelled."));


                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    isSuccess = true,
                    data = "Revert Operation is Successfully breaked"
                });
            }
            // A false cancel result gives 400, and no log entry is written.
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error occured while cancelling the queued operation."
            });
        }

        /// <summary>
        /// To get the Multiple operation detail with log against a queued operation.
        /// </summary>
        [Route("{queuedOperationId:int:min(1)}", Name = "GetQueuedOperationDetails")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetQueuedOperationDetails(int queuedOperationId)
        {
            // Ownership is enforced by passing the caller id to the detail lookup. A null result
            // gives 404 but still carries the success flag.
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");

            var queuedOperationDetail = _queuedOperationTransaction.SingleQueuedOperationDetail(queuedOperationId, requestApiUserId);
            if (queuedOperationDetail == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, new
                {
                    success = StatusCodes.Success,
                    data = "queued operation not found"
                });

            }

            // The step list is loaded by operation id alone, only after the owned lookup above has
            // found the operation.
            var operationQueuedDetail = _queuedOperationTransaction.GetAllOperationsDetail(queuedOperationId);



            // Seriolizing the Multiple Details according to operation wise.
            if (queuedOperationDetail.OperationType == 3001)
            {
                // Each step becomes its detail text plus a readable status name. Both operation
                // types use the same status mapping but separate item classes.
                var jsonSerializedMultiple3001List = new List<JsonSerilaizeMultiple3001>();


                foreach (var queuedOperationDetails in operationQueuedDetail)
                {
                    var serializedOperation3001Item = new JsonSerilaizeMultiple3001();
                    serializedOperation3001Item.Operation = queuedOperationDetails.OperationsDetail;

                    // These are independent ifs, not else-ifs. A StatusId that matches none of the
                    // seven values leaves Status unset on that item.
                    if (queuedOperationDetails.StatusId == (int)Status.New)
                    {
                        serializedOperation3001Item.Status = "New";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Completed)
                    {
                        serializedOperation3001Item.Status = "Completed";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Reverted)
                    {
                        serializedOperation3001Item.Status = "Reverted";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Queued)
                    {
                        serializedOperation3001Item.Status = "Queued";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.InProgress)
                    {
                        serializedOperation3001Item.Status = "InProgress";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Cancelled)
                    {
                        serializedOperation3001Item.Status = "Cancelled";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.NotStarted)
                    {
                        serializedOperation3001Item.Status = "Not Started";
                    }
                    jsonSerializedMultiple3001List.Add(serializedOperation3001Item);
                }

                // Only the hash id, type and queue date of the header are exposed, with the step
                // list as DataBag.
                var jsonSerialized = new
                {
                    HashId = queuedOperationDetail.HashId,
                    OperationType = queuedOperationDetail.OperationType,
                    DateQueuedUtc = queuedOperationDetail.DateQueuedUtc,

                    DataBag = jsonSerializedMultiple3001List
                };
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = jsonSerialized,
                });
            }
            if (queuedOperationDetail.OperationType == 3002) // Restore Operation
            {
                var jsonSerializedMultiple3002List = new List<JsonSerilaizeMultiple3002>();


                foreach (var queuedOperationDetails in operationQueuedDetail)
                {
                    var serializedOperation3002Item = new JsonSerilaizeMultiple3002();
                    serializedOperation3002Item.Operation = queuedOperationDetails.OperationsDetail;

                    if (queuedOperationDetails.StatusId == (int)Status.New)
                    {
                        serializedOperation3002Item.Status = "New";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Completed)
                    {
                        serializedOperation3002Item.Status = "Completed";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Reverted)
                    {
                        serializedOperation3002Item.Status = "Reverted";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Queued)
                    {
                        serializedOperation3002Item.Status = "Queued";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.InProgress)
                    {
                        serializedOperation3002Item.Status = "InProgress";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.Cancelled)
                    {
                        serializedOperation3002Item.Status = "Cancelled";
                    }
                    if (queuedOperationDetails.StatusId == (int)Status.NotStarted)
                    {
                        serializedOperation3002Item.Status = "Not Started";
                    }
                    jsonSerializedMultiple3002List.Add(serializedOperation3002Item);
                }
                var jsonSerialized = new
                {
                    HashId = queuedOperationDetail.HashId,
                    OperationType = queuedOperationDetail.OperationType,
                    DateQueuedUtc = queuedOperationDetail.DateQueuedUtc,

                    DataBag = jsonSerializedMultiple3002List
                };
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = jsonSerialized,
                });
            }

            // Any operation type other than the two handled above gets 400.
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "there is nothing to show"
            });
        }

        #endregion


        #region  Queued_Operation_All

        /// <summary>
        /// The list is always scoped to the caller's ApiUserId, and the filters come from the query
        /// string.
        /// </summary>
        [ValidateModel]
        [Route("")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetAllQueuedOperations([System.Web.Http.FromUri]QueuedOperationSearchDto searchDto)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            return Request.CreateResponse(HttpStatusCode.OK, new
            {
                success = StatusCodes.Success,
                data = _queuedOperationTransaction.GetAllQueuedOperations(requestApiUserId, searchDto)
            });
        }
        #endregion

        #region Queued_Operation_Delete
        [Audit("QueuedOperations", "DeleteQueuedOperation", "queuedOperationId", "")]
        [Route("{queuedOperationId:int:min(1)}")]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteQueuedOperation(int queuedOperationId)
        {
            var requestApiUserId = (int)TokenUtil.GetClaim("ApiUserId");
            var queuedOperation = _queuedOperationTransaction.GetQueuedOperationByQueueOperationIdAndApi(requestApiUserId, queuedOperationId);

            // Unowned and unknown ids alike are answered with 404.
            if (queuedOperation == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound, new
                {
                    success = StatusCodes.Error,
                    data = "Queued operation Detail not found."
                });
            }

            // An InProgress operation is refused with 403, and any other status may be deleted.
            if (queuedOperation.StatusId == (int)QueuedOperationStatus.InProgress)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden, new
                {
                    success = StatusCodes.Error,
                    data = "Cannot delete operation in progress."
                });
            }



            // Deletes by the id of the owned record found above, and a false result gives 400.
            if (_queuedOperationTransaction.DeleteQueuedOperation(queuedOperation.QueuedOperationId))
            {
                return Request.CreateResponse(HttpStatusCode.OK, new
                {
                    success = StatusCodes.Success,
                    data = ApiResponseCodes.Codes[(int)ApiResponseCodes.ItemDeletedSuccessfully].Item2
                });
            }
            return Request.CreateResponse(HttpStatusCode.BadRequest, new
            {
                success = StatusCodes.Error,
                data = "Error occured while deleting the queued operation."
            });
        }
        #endregion

        /// <summary>
        /// Sets the operation's steps to the states the input gives and logs it; onSaved runs when
        /// they are saved and the operation has already been handed to its servers.
        /// </summary>
        private void ChangeOperationsStatusAndSaveDetails(OperationsDto input, QueuedOperationDto queuedOperation, Action onSaved = null)
        {
            // The queue id comes from the hash lookup, so the update targets that operation
            // whatever id the body carried.
            input.QueuedOperationId = queuedOperation.QueuedOperationId;
            var status = _queuedOperationTransaction.UpdateQueuedOperation(input);
            // The entry is logged whatever the outcome. For example, two REVERTED steps with a
            // failed update log "Operations set to REVERTED, REVERTED: " followed by the returned
            // message.
            _queuedOperationTransaction.AddLogEntry(queuedOperation.QueuedOperationId, "Operations set to " + string.Join(", ", input.Operations.ConvertAll(a => a.Status)) + (status.Success ? "" : ": " + status.Message));
            // The operation is reloaded to read its current status. The callback runs only when
            // the update succeeded and the status is no longer Queued, which is exactly the case
            // the hand-off helper skips.
            if (status.Success && _queuedOperationTransaction.LoadModelById(queuedOperation.QueuedOperationId).StatusId != (int)QueuedOperationStatus.Queued)
            {
                onSaved?.Invoke();
            }
        }

        /// <summary>
        /// Hands a still-queued revert operation of the user to its servers (in progress from then
        /// on) and logs it; onSent runs when it is handed on now.
        /// </summary>
        private void SendRevertServerMFACommands(int userId, int queuedOperationId, Action onSent)
        {
            var queuedOperation = _queuedOperationTransaction.LoadModelById(queuedOperationId);
            // A missing operation, or any status other than Queued, returns without changes, so
            // onSent does not run.
            if (queuedOperation == null || queuedOperation.StatusId != (int)QueuedOperationStatus.Queued)
            {
                return;
            }
            queuedOperation.StatusId = (int)QueuedOperationStatus.InProgress;
            // The log entry and the callback follow only a successful save. If the save fails, the
            // method returns silently.
            if (_queuedOperationTransaction.SaveQueuedOperation(queuedOperation))
            {
                _queuedOperationTransaction.AddLogEntry(queuedOperationId, "MFA token revert of user " + userId + " handed to its servers.");
                onSent?.Invoke();
            }
        }
    }
}
