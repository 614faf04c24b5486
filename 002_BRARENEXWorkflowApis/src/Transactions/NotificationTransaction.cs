/*
 * Stores users' notifications and hands them out: listing, reading, marking read, deleting and
 * pushing them to devices. Two sets of entry points share the same Notification rows: one works on
 * search dictionaries and view models, and the DTO overloads wrap it through the mapping helpers.
 * A row with UserId 0 holds a bare message; SaveNotificationDetails copies it into one row per
 * notifier, and SendDeviceNotifications later pushes the unread rows and marks the delivered ones
 * read. Marking read uses set-based updates that change rows in the database without loading them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Notification;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The users' notifications (Notification rows); a user reads and deletes only its own.</summary>
    public class NotificationTransaction : TransactionBase, INotificationTransaction
    {
        public NotificationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Newest first; UserId and IsRead filter when set; a page of Page/PageSize.</summary>
        public NotificationsListResult ListAllNotifications(Dictionary<string, object> searchParams, out int totalCount)
        {
            // Filters are added to the query before it runs, so both the count and the page are
            // computed in the database.
            var query = new UnitOfWork().Repository<Notification>().AsQueryable();
            // A missing or zero UserId leaves every user's notifications in the list.
            var userId = searchParams.GetInt("UserId");
            if (userId > 0)
            {
                query = query.Where(x => x.UserId == userId);
            }
            if (searchParams.ContainsKey("IsRead"))
            {
                query = query.Where(x => x.IsRead);
            }
            // The total is counted before paging, so it reports all matches and not just the size
            // of the page.
            totalCount = query.Count();
            // The order is fixed before Page is applied so that pages follow one another
            // consistently; ToList reads the page before ToVM maps it in memory.
            return new NotificationsListResult { Notifications = query.OrderByDescending(x => x.Id).Page(searchParams).ToList().Select(ToVM).ToList() };
        }

        public NotificationResult GetNotificationById(int notificationId)
        {
            var notification = new UnitOfWork().Repository<Notification>().Get(notificationId);
            // An unknown id gives a result whose Notification is null rather than an error.
            return new NotificationResult { Notification = notification == null ? null : ToVM(notification) };
        }

        public void MarkAsReadNotification(int notificationId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Only a row that belongs to the given user is updated; for someone else's
                // notification the update matches no row, and nothing changes and nothing fails.
                new UnitOfWork().Repository<Notification>().Where(x => x.Id == notificationId && x.UserId == apiUserId).Set(x => x.IsRead, true).Update();
                scope.Complete();
            }
        }

        public void MarkAllAsRead(int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Marks every notification of the user, read or not, in a single update statement.
                new UnitOfWork().Repository<Notification>().Where(x => x.UserId == apiUserId).Set(x => x.IsRead, true).Update();
                scope.Complete();
            }
        }

        /// <summary>Refused (NotAllowed) unless the notification is the caller's.</summary>
        public ResultMessage DeleteNotification(int notificationId, int apiUserId, int conditionalApiUserId)
        {
            // conditionalApiUserId is the owner to compare with; when it differs from the caller
            // the delete is refused before the database is touched.
            if (conditionalApiUserId != apiUserId)
            {
                return new ResultMessage { Type = ResultType.NotAllowed, Message = "permission denied", RefrenceId = notificationId };
            }
            using (var scope = new UnitOfWorkScope())
            {
                // Delete returns the number of rows removed; zero means the id did not exist and
                // gives NotExist.
                var deleted = new UnitOfWork().Repository<Notification>().Where(x => x.Id == notificationId).Delete() > 0;
                scope.Complete();
                return new ResultMessage { Type = deleted ? ResultType.Successful : ResultType.NotExist, RefrenceId = notificationId };
            }
        }

        public NotificationsDto ListAllNotifications(NotificationSearchDto searchDto)
        {
            int totalCount;
            // The search DTO is turned into the dictionary form the other overload reads, and its
            // total count is carried into TotalRecords.
            var result = ListAllNotifications(DtoToQueryStringHelpers.MapSearchProps(searchDto), out totalCount);
            return new NotificationsDto { Notifications = NotificationMapHelpers.MapToListNotificationVM(result), TotalRecords = totalCount, Success = true };
        }

        public NotificationDto AddNotification(NotificationDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Add returns the stored entity, whose Id is then used to read the notification
                // back in the shape of a NotificationDto.
                var notification = new UnitOfWork().Repository<Notification>().Add(new Notification
                {
                    UserId = input.UserId, Title = input.Title, Description = input.Description, ActionURL = input.ActionURL, CreatedDate = DateTime.Now
                });
                scope.Complete();
                return GetNotificationDetails(notification.Id);
            }
        }

        public NotificationDto AddNotification(int ownerId, string notificationType, string title, string referenceUrl, bool isread, List<DetailKeyValuePairDto> detail, string reportXml = "")
        {
            // Example: type "Alert", one detail Disk = 90% and an empty reportXml give "Alert" and
            // "Disk: 90%" on two lines; empty parts are dropped before joining.
            var lines = new[] { notificationType }.Concat((detail ?? new List<DetailKeyValuePairDto>()).Select(x => x.Key + ": " + x.Value)).Concat(new[] { reportXml });
            var notification = AddNotification(new NotificationDto { UserId = ownerId, Title = title, ActionURL = referenceUrl, Description = string.Join(Environment.NewLine, lines.Where(x => !string.IsNullOrEmpty(x))) });
            // The row is always created unread; when isread is set, a second update marks it read.
            // A null result skips that step.
            if (isread && notification != null)
            {
                MarkAsReadNotification(notification.NotificationId, ownerId);
            }
            return notification;
        }

        public NotificationDto GetNotificationDetails(int notificationId)
        {
            var result = GetNotificationById(notificationId);
            // The single view model is wrapped in a list result so the list mapping helper can be
            // reused, and Single takes its one element back out.
            return result.Notification == null ? null : NotificationMapHelpers.MapToListNotificationVM(new NotificationsListResult { Notifications = new List<NotificationVM> { result.Notification } }).Single();
        }

        public UpdateNotificationDto MarkAsReadNotification(UpdateNotificationDto input)
        {
            MarkAsReadNotification(input.NotificationId, input.UserId);
            // IsRead is set on the answer whether or not a row matched the id and user.
            input.IsRead = true;
            input.Success = true;
            return input;
        }

        public StatusDto DeleteNotification(int apiUserId, int notificationId)
        {
            // The notification's owner is passed as the id to compare with. When the notification
            // is missing, the caller's own id is passed instead, so the check passes and the
            // delete reports NotExist.
            var result = DeleteNotification(notificationId, apiUserId, GetNotificationById(notificationId).Notification?.ConditionalApiUserId ?? apiUserId);
            return new StatusDto { Success = result.Type == ResultType.Successful, Message = result.Message };
        }

        private static NotificationVM ToVM(Notification x)
        {
            // ConditionalApiUserId carries the row's UserId, which the StatusDto form of
            // DeleteNotification compares with the caller.
            return new NotificationVM
            {
                NotificationId = x.Id, ConditionalApiUserId = x.UserId, Title = x.Title, Description = x.Description, ActionURL = x.ActionURL, IsRead = x.IsRead, CreatedDate = x.CreatedDate
            };
        }
        #region As ServicesController calls them

        /// <summary>Stores the message (a notification of no user) and returns its id.</summary>
        public int SaveNotificationMessage(NotificationMessageDto message)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // UserId 0 marks the row as a message with no owner; its id is what
                // SaveNotificationDetails later receives as NotificationMessageId.
                var row = new UnitOfWork().Repository<Notification>().Add(new Notification { UserId = 0, Title = "Notification", Description = message.EventMessage, CreatedDate = DateTime.Now });
                scope.Complete();
                return row.Id;
            }
        }

        /// <summary>Who is notified of the panel's alerts: its active host administrators.</summary>
        public List<NotifierDto> GetNotifirersForNAlert(int alertType, FrequencyType frequency) =>
            new UnitOfWork().Repository<User>().Where(u => u.IsHost == true && u.IsActive).ToList().Select(u => new NotifierDto { NotifierId = u.Id, EmailAddress = u.Email }).ToList();

        /// <summary>Gives each notifier its own unread copy of the message.</summary>
        public void SaveNotificationDetails(List<NotificationNotifierDetailDto> details)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<Notification>();
                // Details with IsShowMessage false get no row.
                foreach (var detail in details.Where(d => d.IsShowMessage))
                {
                    // A message id with no row still creates a copy, with a null title and
                    // description.
                    var message = rows.FirstOrDefault(x => x.Id == detail.NotificationMessageId);
                    // IsDelivered becomes IsRead, so a detail already delivered is stored as read
                    // and is not pushed again by SendDeviceNotifications.
                    rows.Add(new Notification { UserId = detail.NotifierId, Title = message?.Title, Description = message?.Description, IsRead = detail.IsDelivered, CreatedDate = DateTime.Now });
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Pushes each unread notification to the devices its user signed in from, through the push service
        /// (DeviceNotificationHelper); what reached every device is marked read.
        /// </summary>
        public StatusDto SendDeviceNotifications()
        {
            var uow = new UnitOfWork();
            // All device rows are loaded and filtered in memory; rows with no DeviceId are
            // dropped, so their users get nothing pushed.
            var devices = uow.Repository<UserDevices>().ToList().Where(d => !string.IsNullOrEmpty(d.DeviceId)).ToList();
            var userIds = devices.Select(d => d.UserId).Distinct().ToList();
            // Only unread notifications of users with at least one device are taken; those of
            // other users stay unread.
            var unread = uow.Repository<Notification>().Where(n => !n.IsRead && userIds.Contains(n.UserId)).ToList();
            var push = new BRARENEX.Workflow.Apis.Helper.DeviceNotificationHelper();
            var sent = 0;
            foreach (var notification in unread)
            {
                // Each of the owner's devices is sent a JSON payload with to, title and body. The
                // send call comes before "&& ok" so that every device is tried even after one
                // fails; all ends true only when every send succeeded.
                var all = devices.Where(d => d.UserId == notification.UserId).Aggregate(true, (ok, d) => push.SendNotifications(d.DeviceId,
                    Newtonsoft.Json.JsonConvert.SerializeObject(new { to = d.DeviceId, notification = new { title = notification.Title, body = notification.Description } })) && ok);
                if (all)
                {
                    // Only a notification that reached all of its user's devices is marked read;
                    // the rest stay unread for a later call.
                    MarkAsReadNotification(notification.Id, notification.UserId);
                    sent++;
                }
            }
            // Example: 3 unread and 2 pushed give "2 of 3 notification(s) pushed" with BadGateway.
            // With nothing unread, 0 of 0 gives OK.
            return Status(sent == unread.Count ? System.Net.HttpStatusCode.OK : System.Net.HttpStatusCode.BadGateway, sent + " of " + unread.Count + " notification(s) pushed");
        }

        #endregion
    }
}
