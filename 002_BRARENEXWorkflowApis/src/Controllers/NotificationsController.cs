using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Notification;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;

using System.Runtime.CompilerServices;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Notifications Controller
    /// </summary>
    [RoutePrefix("notifications")]
    [ValidateRights]
    public class NotificationsController : BaseController
    {
        /// <summary>
        /// Notifications transactions
        /// defined as a readonly to assign it on controller initialization 
        /// with dependency injection
        /// </summary>
        private readonly INotificationTransaction _notificationTransaction;
        private readonly IUserTransaction _userTransaction;

        /// <summary>
        /// Get Notifications Transaction 
        /// </summary>
        /// <param name="notificationTransaction">notificationTransaction</param>
        /// <param name="userTransaction">userTransaction</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NotificationsController(INotificationTransaction notificationTransaction, IUserTransaction userTransaction)
        {
            this._notificationTransaction = notificationTransaction;
            this._userTransaction = userTransaction;
        }

        /// <summary>
        /// List All Notifications for specific user
        /// </summary>
        /// <param name="searchDto">searchDto</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage ListAllNotifications([FromUri] NotificationSearchDto searchDto)
        {
            // Filled by ListAllNotifications as an out argument, so it holds the full match count,
            // not only the size of the returned page.
            int totalCount;

            //Convert search dto object to search params object
            var searchParamsObj = DtoToQueryStringHelpers.MapSearchProps(searchDto);
            NotificationsListResult result =
                _notificationTransaction.ListAllNotifications(searchParamsObj, out totalCount);
            ListResultModel<NotificationDto> retVal =
                new ListResultModel<NotificationDto>(
                NotificationMapHelpers.MapToListNotificationVM(result), totalCount);

            return ActionOk(retVal);
        }

        /// <summary>
        /// Get Notification details
        /// </summary>
        /// <param name="notificationId">notificationId</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("{notificationId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetNotificationDetail(int notificationId)
        {
            // The lookup is by id only; whether the notification belongs to the caller is
            // checked below.
            NotificationResult result = _notificationTransaction.GetNotificationById(notificationId);

            /*
             * Check if the result contains notification with ActionURL or not, if there's a specific ActionURL related to this notification then mark it as read
             */
            var returnedNotifictaion = result.Notification;

            if (returnedNotifictaion != null)
            {
                if (!IsHost && returnedNotifictaion.ConditionalApiUserId != CurrentUser.ApiUserId)
                {
                    return ActionResultStatusCode("Not allowed", HttpStatusCode.Forbidden);
                }

                // Only notifications with an ActionURL are marked read on open. Others stay unread
                // until the bulk PUT marks all of them.
                if (returnedNotifictaion.ActionURL != null)
                {
                    //Mark Notification with ActionURL as read
                    _notificationTransaction.MarkAsReadNotification(returnedNotifictaion.NotificationId, CurrentUser.ApiUserId);
                }
            }

            /*
             * Map returned viewmodel to match Interface structure
             */
            NotificationVM notificationVM = NotificationMapHelpers.MapToNotificationVM(result);

            return ActionOk(notificationVM);
        }

        /// <summary>
        /// Mark all Notifications as read
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [HttpPut]
        [Route("")]
        [ValidateModel]
        [Audit("Notification", "MarkAsReadNotification")]
        public HttpResponseMessage MarkAsReadNotification()
        {
            // Marks every notification of the calling user as read. No body is read, so
            // [ValidateModel] has nothing to check.
            _notificationTransaction.MarkAllAsRead(CurrentUser.ApiUserId);

            return ActionOk();
        }

        /// <summary>
        /// Delete a Specific notification
        /// </summary>
        /// <param name="notificationId">notificationId</param>
        /// <returns>ServiceResult</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Route("")]
        [Route("{notificationId:int:min(1)}")]
        [HttpDelete]
        [Audit("Notification", "DeleteNotification", "notificationId")]
        public HttpResponseMessage DeleteNotification(int notificationId = 0)
        {
           // Stays 200 when the notification is not found, so deleting a missing id, or calling
           // with no id (default 0), answers OK.
           HttpResponseMessage retVal = ActionOk();

            NotificationResult notificationResult = _notificationTransaction.GetNotificationById(notificationId);

            if (notificationResult.Notification != null)
            {
                // Passes the stored Id rather than the route value, along with the caller and the
                // notification's ConditionalApiUserId, so the delete can refuse callers it does
                // not allow.
                ResultMessage deleteResult = _notificationTransaction.DeleteNotification(
                notificationResult.Notification.Id,
                CurrentUser.ApiUserId, notificationResult.Notification.ConditionalApiUserId);
               

                // Result types not listed here, Successful among them, keep the 200 set above.
                switch (deleteResult.Type)
                {
                    case ResultType.NotExist:
                        retVal = ActionResultStatusCode(deleteResult.Message, HttpStatusCode.NotFound);
                        break;
                    // NotAllowed becomes 403, so a caller cannot delete another user's
                    // notification through this route.
                    case ResultType.NotAllowed:
                        retVal = ActionResultStatusCode(deleteResult.Message, HttpStatusCode.Forbidden);
                        break;
                    case ResultType.Error:
                        retVal = ActionResultStatusCode(deleteResult.Message, HttpStatusCode.InternalServerError);
                        break;
                }
            }

            return retVal;
        }
    }
}
