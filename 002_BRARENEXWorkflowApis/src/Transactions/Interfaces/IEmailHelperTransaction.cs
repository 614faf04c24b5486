using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for building and sending templated e-mails and event notifications.
    /// </summary>
    public interface IEmailHelperTransaction
    {
        /// <summary>
        /// ownerId defaults to 0 and subject to an empty string when omitted.
        /// </summary>
        bool SendEmail(string emailTemplateName, int userId, object mailData,int ownerId = 0, string subject = "");
        /// <summary>
        /// Same as the overload above but takes the user details directly instead of a user id.
        /// </summary>
        bool SendEmail(string emailTemplateName, UserDto userDetails, object mailData,int ownerId = 0, string subject = "");
        string ReplaceTempleteTags(string templeteBody, int userId, object mailData);
        /// <summary>
        /// Maps a language name to its numeric id.
        /// </summary>
        int GetLanguageId(string langName);
        bool SendNotificationEmail(EventNotificationDetailsDto input);
        void SendNotification(EventNotificationDetailsDto notificationDetails);
    }
}
