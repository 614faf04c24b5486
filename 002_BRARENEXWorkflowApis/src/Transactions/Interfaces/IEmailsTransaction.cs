/*
 * Declares stored-email operations: add or update, search, fetch, and delete by id, recipient
 * address, email type or send date. SendEmails returns nothing. The MessageCenterController
 * members build UserDto bind data from a subject, a message and a name. They also send general
 * notifications to one address or to a list.
 */
using BRARENEX.Workflow.Apis.Models.Emails;
using BRARENEX.Workflow.Apis.Models.Shared;
using System;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IEmailsTransaction
    {
        EmailDto AddUpdateEmail(EmailDto email);
        EmailsDto GetAllEmails(EmailsSearchDto emailsSearchDto);
        StatusDto DeleteEmail(int emailId, int apiUserId);
        EmailDto GetEmailDetails(int emailId);
        StatusDto DeleteSentToEmail(string toaddress, int apiUserId);
        StatusDto DeleteEmailType(string emailtype, int apiUserId);
        /// <summary>
        /// Deletes by a cut-off DateTime rather than an id; like the other deletes, it takes the
        /// acting apiUserId.
        /// </summary>
        StatusDto DeleteSentBefore(DateTime sentbefore, int apiUserId);
        void SendEmails();
        EmailDeliverySettingsDto GetEmailDeliverySettings(int userId);

        // As MessageCenterController calls them
        Models.User.UserDto GetMessageNotificationBindData(string subject, string message, string firstName, string surname);
        /// <summary>
        /// Shares its signature with the other two bind-data builders; only the notification kind
        /// in the name differs.
        /// </summary>
        Models.User.UserDto GetReplyNotificationBindData(string subject, string message, string firstName, string surname);
        Models.User.UserDto GetNewReplyNotificationBindData(string subject, string message, string firstName, string surname);
        bool SendGeneralNotifications(string subject, string message, string emailAddress);
        /// <summary>
        /// This overload adds contentArgs and takes a list of addresses where the other takes one
        /// string.
        /// </summary>
        bool SendGeneralNotifications(string subject, string message, string[] contentArgs, System.Collections.Generic.IList<string> emailAddresses);
    }
}
