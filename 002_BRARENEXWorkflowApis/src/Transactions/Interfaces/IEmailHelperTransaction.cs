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

        // As TokenTransaction calls them
        /// <summary>Sends a sign-in token; minutes is its life and ipAddress where it was asked from, when known.</summary>
        bool SendAuthenticationEmail(string userName, string token, int minutes = 0, string ipAddress = null);
        bool SendTokenSmsEmail(string mobileNumber, string token);
        bool SendMobileNumberUpdateEmail(string userName, string mobileNumber);
        bool SendEmailAddressUpdateEmail(string userName, string emailAddress);
        bool SendTwoFaOtpEmail(string subject, string body, string emailAddress);

        /// <summary>Tells the user that the revert of their MFA token was confirmed.</summary>
        bool SendSuccessfulMFARevrtedEmail(string userPrincipalName, string emailAddress);

        /// <summary>Tells the user that their MFA token was restored instead of reverted.</summary>
        bool SendFailureMFARevrtedEmail(string userPrincipalName, string emailAddress);
        bool SendTwoFaOtpSmsEmail(string templateName, string text, string mobileNumber);

        // As the billing routes call them
        /// <summary>Sends the template of userId (the seller) to toUserId with the mail data.</summary>
        bool SendEmail(string emailTemplateName, int userId, BRARENEX.Common.Constants.AttributeType attributeType, int toUserId, object mailData);
        /// <summary>Sends the "PlanChanged" template to the customer.</summary>
        void SendPlanChangedNotification(BRARENEX.Workflow.Apis.Models.Plan.PlanNotificationEvent planEvent);
        /// <summary>Sends the template named by the code to each user; true when every mail went.</summary>
        bool SendWithGenericEmails(BRARENEX.Workflow.Apis.Transactions.Enum.EmailSystemCode code, object attachment, System.Collections.Generic.List<int> userIds, object mailData);

        // As AddOnsController calls them
        /// <summary>Sends the customer of the order the seller's "AddOnOrderConfirmation" mail.</summary>
        bool SendOrderConfirmationEmailToCustomerFromAdminUsingGroup(int apiUserId, int? siteId, BRARENEX.Workflow.Apis.Models.AddOns.AddOnSellOrderEmailDto emailDto);
        /// <summary>Sends the seller the mail of the flag's template about the order.</summary>
        bool SendOrderConfirmationEmailtoAdminUsingGroup(int apiUserId, string emailFlag, int? siteId, BRARENEX.Workflow.Apis.Models.AddOns.AddOnSellOrderEmailDto emailDto);
        /// <summary>Mails each subscription's renewal notice to its organization's owner; true when all went.</summary>
        bool SendMailNotifications(System.Collections.Generic.List<Models.Organization.SubscriptionDto> subscriptions);
    }
}
