/*
 * Keeps a log of outgoing mails as Email rows and sends general notifications through
 * IEmailHelperTransaction, logging each attempt with its outcome. SendEmails later retries the
 * unsent rows and writes the outcome back to the same rows. The helper is resolved from the
 * Autofac container on each call; when it cannot be resolved, sends count as failed and are still
 * logged as unsent. The Bind methods send nothing: they only build a UserDto with a prefixed
 * subject and a signed message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Emails;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The sent-mail log (Email rows) and the general notifications: each is sent through
    /// EmailHelperTransaction (the mail pickup folder) and logged, sent or not.
    /// </summary>
    public class EmailsTransaction : TransactionBase, IEmailsTransaction
    {
        /// <summary>
        /// The EmailType written on every notification logged here, so DeleteEmailType with this
        /// value removes them all.
        /// </summary>
        private const string GeneralNotification = "GeneralNotification";

        public EmailsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public UserDto GetMessageNotificationBindData(string subject, string message, string firstName, string surname)
        {
            // The subject gets a prefix: "Hi" becomes "New message: Hi".
            return BindData("New message: " + subject, message, firstName, surname);
        }

        public UserDto GetReplyNotificationBindData(string subject, string message, string firstName, string surname)
        {
            return BindData("Reply: " + subject, message, firstName, surname);
        }

        public UserDto GetNewReplyNotificationBindData(string subject, string message, string firstName, string surname)
        {
            return BindData("New reply: " + subject, message, firstName, surname);
        }

        public bool SendGeneralNotifications(string subject, string message, string emailAddress)
        {
            var emailHelper = AutofacWebApiConfig.Container?.ResolveOptional<IEmailHelperTransaction>();
            // A plain send with no template or tags.
            var sent = emailHelper != null && emailHelper.SendTwoFaOtpEmail(subject, message, emailAddress);
            // Logged whether or not the mail went, with IsSent recording the outcome.
            AddUpdateEmail(new EmailDto { ToAddress = emailAddress, Subject = subject, Body = message, EmailType = GeneralNotification, IsSent = sent });
            return sent;
        }

        /// <summary>contentArgs holds pairs of a tag and its value, replaced in the message; true when every mail went.</summary>
        public bool SendGeneralNotifications(string subject, string message, string[] contentArgs, IList<string> emailAddresses)
        {
            // Pairs are applied in order, each to the result of the one before. An odd final
            // element is ignored: {"{{a}}","1","{{b}}"} replaces only {{a}} with 1. A null message
            // becomes empty once any pair is applied.
            for (var i = 0; contentArgs != null && i + 1 < contentArgs.Length; i += 2)
            {
                message = (message ?? string.Empty).Replace(contentArgs[i], contentArgs[i + 1]);
            }
            // ToList sends to every address before All is checked. An empty list returns true.
            return emailAddresses.Select(address => SendGeneralNotifications(subject, message, address)).ToList().All(sent => sent);
        }

        public EmailDto AddUpdateEmail(EmailDto email)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // SentDate is always set to the current local time, including for failed and
                // retried mails.
                var row = new Email
                {
                    Id = email.EmailId, ToAddress = email.ToAddress, Subject = email.Subject, Body = email.Body, EmailType = email.EmailType,
                    UserId = email.UserId, IsSent = email.IsSent, SentDate = DateTime.Now
                };
                new UnitOfWork().Repository<Email>().AddOrUpdate(row);
                scope.Complete();
                return ToDto(row);
            }
        }

        public EmailsDto GetAllEmails(EmailsSearchDto emailsSearchDto)
        {
            // A null search lists every logged mail.
            emailsSearchDto = emailsSearchDto ?? new EmailsSearchDto();
            var query = new UnitOfWork().Repository<Email>().AsQueryable();
            if (!string.IsNullOrEmpty(emailsSearchDto.ToAddress))
            {
                query = query.Where(x => x.ToAddress == emailsSearchDto.ToAddress);
            }
            if (!string.IsNullOrEmpty(emailsSearchDto.EmailType))
            {
                query = query.Where(x => x.EmailType == emailsSearchDto.EmailType);
            }
            // The total counts every matching row before paging.
            var total = query.Count();
            // Newest first, by descending Id.
            query = query.OrderByDescending(x => x.Id);
            if (emailsSearchDto.PageSize > 0)
            {
                // A Page below 1 counts as 1: Page 2 with PageSize 50 skips 50 rows. A PageSize of
                // 0 or less returns all rows.
                query = query.Skip((Math.Max(emailsSearchDto.Page, 1) - 1) * emailsSearchDto.PageSize).Take(emailsSearchDto.PageSize);
            }
            return new EmailsDto { Emails = query.ToList().Select(ToDto).ToList(), TotalRecords = total, Success = true };
        }

        public EmailDto GetEmailDetails(int emailId)
        {
            var email = new UnitOfWork().Repository<Email>().Get(emailId);
            // Null when no row has that id.
            return email == null ? null : ToDto(email);
        }

        /// <summary>An emailId of 0 deletes every logged mail.</summary>
        public StatusDto DeleteEmail(int emailId, int apiUserId) => Delete(x => emailId == 0 || x.Id == emailId);

        /// <summary>
        /// Exact match on the address.
        /// </summary>
        public StatusDto DeleteSentToEmail(string toaddress, int apiUserId) => Delete(x => x.ToAddress == toaddress);

        public StatusDto DeleteEmailType(string emailtype, int apiUserId) => Delete(x => x.EmailType == emailtype);

        /// <summary>
        /// Strictly earlier: a mail sent at exactly that instant is kept.
        /// </summary>
        public StatusDto DeleteSentBefore(DateTime sentbefore, int apiUserId) => Delete(x => x.SentDate < sentbefore);

        /// <summary>Sends again every logged mail that did not go.</summary>
        public void SendEmails()
        {
            var emailHelper = AutofacWebApiConfig.Container?.ResolveOptional<IEmailHelperTransaction>();
            // The unsent rows are read into a list first, so the updates below do not touch the
            // query being read.
            foreach (var email in new UnitOfWork().Repository<Email>().Where(x => !x.IsSent).ToList())
            {
                // Without a helper, each row stays unsent but is still written back.
                email.IsSent = emailHelper != null && emailHelper.SendTwoFaOtpEmail(email.Subject, email.Body, email.ToAddress);
                // Written back under its Id, which also refreshes SentDate.
                AddUpdateEmail(ToDto(email));
            }
        }

        /// <summary>The delivery the API's mailSettings set up (a pickup folder here).</summary>
        public EmailDeliverySettingsDto GetEmailDeliverySettings(int userId)
        {
            // A missing section gives null delivery fields, while Success is still true.
            var smtp = (System.Net.Configuration.SmtpSection)System.Configuration.ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            return new EmailDeliverySettingsDto
            {
                UserId = userId,
                DeliveryMethod = smtp?.DeliveryMethod.ToString(),
                PickupDirectory = smtp?.SpecifiedPickupDirectory?.PickupDirectoryLocation,
                Success = true
            };
        }

        private static StatusDto Delete(System.Linq.Expressions.Expression<Func<Email, bool>> which)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // LinqToDB's Delete runs on the filtered query and returns the number of rows
                // removed.
                var deleted = new UnitOfWork().Repository<Email>().Where(which).Delete();
                scope.Complete();
                // Deleting nothing counts as failure, and Message then reads "0 deleted".
                return new StatusDto { Success = deleted > 0, Message = deleted + " deleted" };
            }
        }

        private static UserDto BindData(string subject, string message, string firstName, string surname)
        {
            // The name is added after a blank line: message M, first name F and surname S give
            // "M\n\nF S".
            return new UserDto { Subject = subject, Message = message + "\n\n" + firstName + " " + surname, FirstName = firstName, Surname = surname };
        }

        private static EmailDto ToDto(Email x)
        {
            // Copies the row field by field and marks the DTO successful.
            return new EmailDto { EmailId = x.Id, ToAddress = x.ToAddress, Subject = x.Subject, Body = x.Body, EmailType = x.EmailType, UserId = x.UserId, IsSent = x.IsSent, SentDate = x.SentDate, Success = true };
        }
    }
}
