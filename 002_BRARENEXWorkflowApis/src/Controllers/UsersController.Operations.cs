/*
 * Builds the queue items for user jobs and answers the billing and billing-profile routes. Every
 * Build…Operation method passes its job type and payload to BuildUserOperation, which sets the
 * target user as both UserId and ItemSourceId, records the acting user, and adds one step whose
 * detail is the type and the user id. GetUserBillingResponse runs one of four billing reads,
 * chosen by detail type, and wraps the result in a 200 answer. MapBillingProfile fills in the ids
 * on an incoming profile before it is stored.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Constants.App;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.User;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The helpers of UsersController: the queued operations its jobs hand to the queue worker
    /// (one step each, its data the job's input), the billing answers and the billing profiles.
    /// </summary>
    public partial class UsersController
    {
        private QueuedOperationDto BuildAddUserOperation(HttpContent content, int userId)
        {
            // The raw request body becomes the operation data without being parsed, and .Result
            // blocks until the body is read. Here the acting user is always the caller, while the
            // other builders take apiUserId from their arguments.
            return BuildUserOperation(OperationTypes.ADD_USER, userId, CurrentUser.UserId, content.ReadAsStringAsync().Result);
        }

        private QueuedOperationDto BuildDisableUserOperation(int userId, int apiUserId, UserDisableOptionDto disableOptionDto)
        {
            // A missing option set is replaced by a default one, so the data is always a
            // serialized object.
            return BuildUserOperation(OperationTypes.DISABLE_USER, userId, apiUserId, JsonConvert.SerializeObject(disableOptionDto ?? new UserDisableOptionDto()));
        }

        private QueuedOperationDto BuildEnableUserOperation(int userId, int apiUserId)
        {
            // Enabling, like deleting, needs nothing beyond the user id, so the data stays null.
            return BuildUserOperation(OperationTypes.ENABLE_USER, userId, apiUserId, null);
        }

        private QueuedOperationDto BuildChangePasswordOperation(int userId, int apiUserId, UserChangePasswordDto userPasswordDto)
        {
            return BuildUserOperation(OperationTypes.CHANGE_USER_PASSWORD, userId, apiUserId, JsonConvert.SerializeObject(userPasswordDto));
        }

        private QueuedOperationDto BuildDeleteUserOperation(int userId, int apiUserId)
        {
            return BuildUserOperation(OperationTypes.DELETE_USER, userId, apiUserId, null);
        }

        private static QueuedOperationDto BuildUserOperation(OperationTypes type, int userId, int apiUserId, string data)
        {
            // The enum prints as its member name, so ADD_USER for user 42 gives the step detail
            // "ADD_USER 42".
            return new QueuedOperationDto
            {
                ApiUserId = apiUserId,
                UserId = userId,
                ItemSourceId = userId,
                OperationTypeId = (int)type,
                Data = data,
                Operations = new List<OperationDto> { new OperationDto { OperationsDetail = type + " " + userId } }
            };
        }

        private HttpResponseMessage GetUserBillingResponse(int userId, UserBillingDetailType detailType)
        {
            object result;
            switch (detailType)
            {
                case UserBillingDetailType.BillingSettings:
                    result = _billingConfigTransaction.GetUserBillingSettings(userId);
                    break;
                case UserBillingDetailType.BillingConfig:
                    // Only the config read also takes the caller's id.
                    result = _billingConfigTransaction.GetUserBillingConfig(userId, CurrentUser.UserId);
                    break;
                case UserBillingDetailType.PurchaseLimit:
                    result = _billingConfigTransaction.GetUserPurchaseLimit(userId);
                    break;
                // Any other detail type, including values outside the named ones, falls back to
                // the user's billing details.
                default:
                    result = _userTransaction.GetUserBillingDetails(userId);
                    break;
            }
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>The profile of the caller unless it names its user, changed by the caller.</summary>
        private BillingProfileDto MapBillingProfile(BillingProfileDto input, int billingProfileId = 0)
        {
            // A route id above zero replaces the body's id; the default 0 keeps whatever the body
            // sent.
            if (billingProfileId > 0)
            {
                input.BillingProfileId = billingProfileId;
            }
            if (input.UserId <= 0)
            {
                input.UserId = CurrentUser.UserId;
            }
            // The input object itself is changed and returned, and ModifiedBy is always the
            // caller, whatever the body said.
            input.ModifiedBy = CurrentUser.UserId;
            return input;
        }
    }
}
