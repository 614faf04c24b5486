/*
 * Turns a template name, a recipient and a mail-data object into a sent HTML mail. The public
 * entry points find the recipient by id, user name or a UserDto and pass on to SendTemplate.
 * SendTemplate prefers the owner's EmailTemplate row over the panel's, fills subject and body
 * through ReplaceTempleteTags, and hands both to Send. The plain-text senders skip templates and
 * call Send directly. Tag filling reads the mail data's properties by reflection, so any class
 * whose properties carry SimpleEmailTag or ComplexEmailTag can be passed. Each database read opens
 * and completes its own UnitOfWorkScope, and no state is kept between calls apart from the logger
 * and transaction name.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.Reflection;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Models.ModuleNotification;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using User = BRARENEX.DAL.Entities.User;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Builds mails from the EmailTemplate rows (tags filled from the mail data's SimpleEmailTag /
    /// ComplexEmailTag properties and the user's own tags) and sends them with SmtpClient, set up
    /// only by the app's system.net/mailSettings/smtp. An SMS goes as an e-mail to the gateway
    /// address of the SmsGatewayEmail setting ({0} is the mobile number). Every send reports
    /// whether the mail could be handed over.
    /// </summary>
    public class EmailHelperTransaction : TransactionBase, IEmailHelperTransaction
    {
        /// <summary>
        /// Names of EmailTemplate rows that SendTemplate looks up. A row with that TemplateName
        /// must exist, for the owner or with OwnerId 0, or the matching send returns false.
        /// </summary>
        private const string AuthenticationTemplate = "AuthenticationToken";
        private const string MobileNumberUpdateTemplate = "MobileNumberUpdate";
        private const string EmailAddressUpdateTemplate = "EmailAddressUpdate";
        private const string EventNotificationTemplate = "EventNotification";
        private const string AddOnOrderTemplate = "AddOnOrderConfirmation";
        /// <summary>
        /// The appSettings key whose value is a format string for the gateway address.
        /// SendTwoFaOtpSmsEmail returns false when this setting is missing or blank.
        /// </summary>
        private const string SmsGatewaySetting = "SmsGatewayEmail";

        /// <summary>
        /// The logger and name go to TransactionBase. Send logs its caught failures through them,
        /// with the name as Source.
        /// </summary>
        public EmailHelperTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The contact detail a user has just set.</summary>
        private class ContactUpdate
        {
            /// <summary>
            /// Each tag name is the literal text replaced in the template. Each update sets only
            /// one property, so the other tag is replaced with an empty string, since
            /// Convert.ToString of null gives "".
            /// </summary>
            [SimpleEmailTag(Name = "{{mobile_number}}")]
            public string MobileNumber { get; set; }
            [SimpleEmailTag(Name = "{{email_address}}")]
            public string EmailAddress { get; set; }
        }

        /// <summary>
        /// Returns false without sending when no User row has that id. The address is the row's
        /// Email, and ownerId chooses whose template is preferred over the panel's.
        /// </summary>
        public bool SendEmail(string emailTemplateName, int userId, object mailData, int ownerId = 0, string subject = "")
        {
            var user = FindUser(u => u.Id == userId);
            return user != null && SendTemplate(emailTemplateName, user.Id, user.Email, mailData, ownerId, subject);
        }

        public bool SendEmail(string emailTemplateName, int userId, BRARENEX.Common.Constants.AttributeType attributeType, int toUserId, object mailData)
        {
            // The mail goes to toUserId, and userId is passed as the owner whose template is
            // preferred.
            return SendEmail(emailTemplateName, toUserId, mailData, userId);
        }

        public void SendPlanChangedNotification(BRARENEX.Workflow.Apis.Models.Plan.PlanNotificationEvent planEvent)
        {
            // The event object itself is the mail data, so any tag attributes on its properties
            // fill the PlanChanged template.
            SendEmail("PlanChanged", planEvent.UserId, planEvent);
        }

        public bool SendWithGenericEmails(BRARENEX.Workflow.Apis.Transactions.Enum.EmailSystemCode code, object attachment, System.Collections.Generic.List<int> userIds, object mailData)
        {
            // The template name is the enum member's name. ToList sends to every user before All
            // is checked, so one failure does not stop the rest. An empty list returns true.
            return userIds.Select(userId => SendEmail(code.ToString(), userId, mailData)).ToList().All(sent => sent);
        }

        public bool SendOrderConfirmationEmailToCustomerFromAdminUsingGroup(int apiUserId, int? siteId, BRARENEX.Workflow.Apis.Models.AddOns.AddOnSellOrderEmailDto emailDto)
        {
            // The customer receives the mail, and the api user's template is preferred over the
            // panel's.
            return SendEmail(AddOnOrderTemplate, emailDto.CustomerUserId, emailDto, apiUserId);
        }

        public bool SendOrderConfirmationEmailtoAdminUsingGroup(int apiUserId, string emailFlag, int? siteId, BRARENEX.Workflow.Apis.Models.AddOns.AddOnSellOrderEmailDto emailDto)
        {
            // emailFlag is the template name. The api user is both the recipient and the template
            // owner.
            return SendEmail(emailFlag, apiUserId, emailDto, apiUserId);
        }

        public bool SendEmail(string emailTemplateName, UserDto userDetails, object mailData, int ownerId = 0, string subject = "")
        {
            // Uses the profile's primary address. A missing profile gives a null address, and Send
            // then returns false.
            return userDetails != null
                && SendTemplate(emailTemplateName, userDetails.UserId, userDetails.UserProfile?.EmailPrimary, mailData, ownerId, subject);
        }

        /// <summary>
        /// Fills the mail data's tags (a ComplexEmailTag section is kept or dropped for a bool,
        /// repeated for each item of a list, filled from an object), then the user's own:
        /// {{login_name}} and {{customer_name}}.
        /// </summary>
        public string ReplaceTempleteTags(string templeteBody, int userId, object mailData)
        {
            // The mail-data tags are filled first, so an inserted value that contains
            // {{login_name}} or {{customer_name}} is replaced by the user's name in the next step.
            // A null template is treated as empty text.
            var body = ReplaceTags(templeteBody ?? string.Empty, mailData);
            var user = FindUser(u => u.Id == userId);
            // An unknown user leaves the user tags in place. A null UserName or FullName removes
            // its tag, because string.Replace with a null new value deletes the match.
            return user == null ? body : body.Replace("{{login_name}}", user.UserName).Replace("{{customer_name}}", user.FullName);
        }

        /// <summary>The id of the language of that name; 0 when there is none.</summary>
        public int GetLanguageId(string langName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var language = new UnitOfWork().Repository<Language>().FirstOrDefault(l => l.Name == langName);
                scope.Complete();
                // Returns 0 when no row matches.
                return language?.Id ?? 0;
            }
        }

        /// <summary>Mails the event to its owner.</summary>
        public bool SendNotificationEmail(EventNotificationDetailsDto input)
        {
            // Owner and performer are looked up only for their names. When either row is missing,
            // its field is null and its tag comes out empty.
            var owner = FindUser(u => u.Id == input.OwnerId);
            var performer = FindUser(u => u.Id == input.PerformedBy);
            // Sent to the owner with HostId as the template owner, so the host's EventNotification
            // template wins over the panel's.
            return SendEmail(EventNotificationTemplate, input.OwnerId, new EventNotification
            {
                Module = input.ModuleName,
                Event = input.EventName,
                Customer = owner?.FullName,
                OrganizationName = input.OrgnizationName,
                Entity = input.EntityName,
                Domain = input.DomainName,
                PerformedBy = performer?.UserName,
                ErrorDetails = input.ErrorDetails,
                Status = input.Status
            }, input.HostId);
        }

        /// <summary>Mails the event when its notification is on for the role.</summary>
        public void SendNotification(EventNotificationDetailsDto notificationDetails)
        {
            bool isEnabled;
            using (var scope = new UnitOfWorkScope())
            {
                // Enabled only when a row for this event and role has IsEnabled set. With no such
                // row, nothing is sent.
                isEnabled = new UnitOfWork().Repository<EventNotifications>()
                    .Any(n => n.EventName == notificationDetails.EventName && n.RoleId == notificationDetails.RoleId && n.IsEnabled);
                scope.Complete();
            }
            // The check and its scope are finished before the send starts, so the send runs
            // outside that scope.
            if (isEnabled)
            {
                SendNotificationEmail(notificationDetails);
            }
        }

        public bool SendAuthenticationEmail(string userName, string token, int minutes = 0, string ipAddress = null)
        {
            var user = FindUser(u => u.UserName == userName);
            // ExpiryTime is built from minutes: 10 becomes "10 minutes", and 0 or less leaves it
            // empty. An unknown user name returns false.
            return user != null && SendEmail(AuthenticationTemplate, user.Id, new TwoFactorAuthentication
            {
                OTP = token,
                ExpiryTime = minutes > 0 ? minutes + " minutes" : string.Empty
            });
        }

        public bool SendTokenSmsEmail(string mobileNumber, string token)
        {
            // The token is the whole SMS text, and AuthenticationToken is only the subject; no
            // template row is read.
            return SendTwoFaOtpSmsEmail(AuthenticationTemplate, token, mobileNumber);
        }

        public bool SendMobileNumberUpdateEmail(string userName, string mobileNumber)
        {
            var user = FindUser(u => u.UserName == userName);
            // Only MobileNumber is set, so an {{email_address}} tag in this template comes out
            // empty.
            return user != null && SendEmail(MobileNumberUpdateTemplate, user.Id, new ContactUpdate { MobileNumber = mobileNumber });
        }

        public bool SendEmailAddressUpdateEmail(string userName, string emailAddress)
        {
            var user = FindUser(u => u.UserName == userName);
            return user != null && SendEmail(EmailAddressUpdateTemplate, user.Id, new ContactUpdate { EmailAddress = emailAddress });
        }

        public bool SendTwoFaOtpEmail(string subject, string body, string emailAddress)
        {
            // No template and no tags are used: subject and body go out exactly as given, as an
            // HTML body.
            return Send(emailAddress, subject, body);
        }

        public bool SendSuccessfulMFARevrtedEmail(string userPrincipalName, string emailAddress)
        {
            // Fixed subject and body, with the user principal name placed in the text. No template
            // is read.
            return Send(emailAddress, "MFA token reverted", "The MFA token of " + userPrincipalName + " has been reverted.");
        }

        public bool SendFailureMFARevrtedEmail(string userPrincipalName, string emailAddress)
        {
            return Send(emailAddress, "MFA token restored", "The MFA token of " + userPrincipalName + " has been restored; it was not reverted.");
        }

        /// <summary>The text goes to the SMS gateway's address for the number; the template name is its subject.</summary>
        public bool SendTwoFaOtpSmsEmail(string templateName, string text, string mobileNumber)
        {
            var gateway = ConfigurationManager.AppSettings[SmsGatewaySetting];
            if (string.IsNullOrWhiteSpace(gateway) || string.IsNullOrWhiteSpace(mobileNumber))
            {
                return false;
            }
            // The trimmed number replaces {0}. A setting with no {0} sends every number to the
            // same address. A malformed format string throws here, before Send is reached.
            return Send(string.Format(gateway, mobileNumber.Trim()), templateName, text);
        }

        /// <summary>The owner's template of that name, else the panel's (OwnerId 0); false when there is none.</summary>
        private bool SendTemplate(string templateName, int userId, string emailAddress, object mailData, int ownerId, string subject)
        {
            EmailTemplate template;
            using (var scope = new UnitOfWorkScope())
            {
                // Both the owner's row and the panel's row match the query;
                // OrderByDescending(OwnerId) puts the owner's first. For example, ownerId 7 with
                // rows for 7 and 0 takes 7's row, and ownerId 0 matches only panel rows.
                template = new UnitOfWork().Repository<EmailTemplate>()
                    .Where(t => t.TemplateName == templateName && (t.OwnerId == ownerId || t.OwnerId == 0))
                    .OrderByDescending(t => t.OwnerId).FirstOrDefault();
                scope.Complete();
            }
            if (template == null)
            {
                return false;
            }
            // An explicit subject replaces the template's subject but is still tag-filled, like
            // the body.
            var mailSubject = string.IsNullOrEmpty(subject) ? template.Subject : subject;
            // ReplaceTempleteTags looks up the user once for the subject and again for the body.
            return Send(emailAddress, ReplaceTempleteTags(mailSubject, userId, mailData), ReplaceTempleteTags(template.TemplateBody, userId, mailData));
        }

        /// <summary>
        /// Each lookup opens its own scope, and the entity is returned after the scope is
        /// completed.
        /// </summary>
        private static User FindUser(System.Linq.Expressions.Expression<Func<User, bool>> predicate)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().FirstOrDefault(predicate);
                scope.Complete();
                return user;
            }
        }

        private static string ReplaceTags(string text, object mailData)
        {
            // With no mail data, only the user tags are filled later, in ReplaceTempleteTags.
            if (mailData == null)
            {
                return text;
            }
            // GetProperties returns public instance and static properties. When a property carries
            // both attributes, the simple replacement runs before the section replacement.
            foreach (var property in mailData.GetType().GetProperties())
            {
                var simple = property.GetCustomAttribute<SimpleEmailTag>();
                if (simple != null)
                {
                    // Every occurrence is replaced. A null value gives an empty string, so
                    // {{mobile_number}} with null becomes "".
                    text = text.Replace(simple.Name, Convert.ToString(property.GetValue(mailData)));
                }
                var complex = property.GetCustomAttribute<ComplexEmailTag>();
                if (complex != null)
                {
                    // The value is read once, and its type decides how each section is filled.
                    text = ReplaceSections(text, complex, property.GetValue(mailData));
                }
            }
            return text;
        }

        /// <summary>Each Start..End section of the text, filled as the value says.</summary>
        private static string ReplaceSections(string text, ComplexEmailTag tag, object value)
        {
            // Ordinal search, so markers match exactly and are case-sensitive.
            var start = text.IndexOf(tag.Start, StringComparison.Ordinal);
            while (start >= 0)
            {
                // End is searched only after Start. With no End, the loop stops and the rest of
                // the text stays as it is, Start marker included.
                var end = text.IndexOf(tag.End, start + tag.Start.Length, StringComparison.Ordinal);
                if (end < 0)
                {
                    break;
                }
                // The text between the markers, with the markers left out.
                var section = text.Substring(start + tag.Start.Length, end - start - tag.Start.Length);
                string filled;
                if (value is bool)
                {
                    // true keeps one copy of the section and false drops it. The markers are
                    // removed in both cases.
                    filled = (bool)value ? section : string.Empty;
                }
                else if (value is IEnumerable && !(value is string))
                {
                    // Each item fills its own copy of the section from the item's tagged
                    // properties, and the copies are joined: three items give three copies, and an
                    // empty list removes the section. Strings are excluded because they are also
                    // enumerable.
                    filled = string.Concat(((IEnumerable)value).Cast<object>().Select(item => ReplaceTags(section, item)));
                }
                else
                {
                    // A single object fills the section once, and null removes it.
                    filled = value == null ? string.Empty : ReplaceTags(section, value);
                }
                // The markers and the section between them are replaced by the filled text.
                text = text.Substring(0, start) + filled + text.Substring(end + tag.End.Length);
                // The search resumes after the inserted text, so markers inside a filled copy are
                // not expanded again. For example, start 10 with a filled length of 25 resumes at
                // 35.
                start = text.IndexOf(tag.Start, start + filled.Length, StringComparison.Ordinal);
            }
            return text;
        }

        /// <summary>Hands the HTML mail to SmtpClient; false when it cannot be sent (the reason is logged).</summary>
        private bool Send(string emailAddress, string subject, string body)
        {
            // A blank address fails at once, without creating a client and without logging.
            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return false;
            }
            try
            {
                // Message and client are disposed after the send. With a pickup folder configured,
                // the mail is written there as a file instead of going over the network.
                using (var message = new MailMessage())
                using (var client = CreateSmtpClient())
                {
                    // A malformed address throws FormatException, which the catch below handles.
                    message.To.Add(emailAddress);
                    message.Subject = subject;
                    message.Body = body;
                    message.IsBodyHtml = true;
                    client.Send(message);
                }
                // true means the mail was handed over to the client, not that it was delivered.
                return true;
            }
            catch (Exception ex) when (ex is SmtpException || ex is FormatException || ex is InvalidOperationException || ex is IOException || ex is UnauthorizedAccessException)
            {
                // Only the listed exception types are logged and turned into false; any other
                // exception leaves the method. With no logger, the failure is not logged.
                _logger?.LogException(new ErrorLogDto { Source = _transectionName, Message = ex.Message, Details = ex.ToString() });
                return false;
            }
        }

        /// <summary>
        /// SmtpClient as mailSettings says. Mono's SmtpClient takes only the network settings and
        /// the sender from there, so a pickup folder is set here too; a relative folder is under the
        /// app's base directory, and it is made when missing.
        /// </summary>
        private static SmtpClient CreateSmtpClient()
        {
            var client = new SmtpClient();
            var smtp = ConfigurationManager.GetSection("system.net/mailSettings/smtp") as SmtpSection;
            // Other delivery methods use the client exactly as constructed from configuration.
            if (smtp != null && smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
            {
                // Path.Combine returns an absolute configured path unchanged. A null location
                // gives the base directory itself.
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, smtp.SpecifiedPickupDirectory.PickupDirectoryLocation ?? string.Empty);
                // CreateDirectory does nothing when the folder already exists. If it fails, the
                // IOException or UnauthorizedAccessException is caught by Send.
                Directory.CreateDirectory(folder);
                client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                // The full path is set because SmtpClient requires an absolute pickup location.
                client.PickupDirectoryLocation = Path.GetFullPath(folder);
            }
            return client;
        }

        /// <summary>
        /// Each subscription is sent to its organization's OwnerId. An unknown organization gives
        /// 0, and if no user has that id the send returns false. Every subscription is tried before
        /// All is checked.
        /// </summary>
        public bool SendMailNotifications(System.Collections.Generic.List<Models.Organization.SubscriptionDto> subscriptions) =>
            subscriptions.Select(s => SendEmail("SubscriptionRenewal", new UnitOfWork().Repository<Organization>().Where(x => x.Id == s.OrganizationId).Select(x => x.OwnerId).FirstOrDefault(), s)).ToList().All(sent => sent);
    }
}
