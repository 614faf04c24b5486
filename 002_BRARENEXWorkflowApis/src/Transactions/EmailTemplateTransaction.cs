/*
 * Serves the admin side of mail: listing, loading, editing and deleting EmailTemplate rows, and
 * storing the mail and delivery settings as named configuration sections through
 * GetSectionSettings and SaveSectionSettings. Template reads follow the same owner rule as
 * sending, where a row with OwnerId 0 is visible to every user. SendMail resolves
 * IEmailHelperTransaction from the Autofac container at call time, so it returns false when the
 * container or registration is missing. Reads use a fresh UnitOfWork per call. Writes run inside a
 * UnitOfWorkScope that is completed only when the change succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Models.EmailTemplates;
using BRARENEX.Workflow.Apis.Models.MailSetting;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The EmailTemplate rows that EmailHelperTransaction builds mails from (a user's own, or the
    /// panel's with OwnerId 0), and the mail and mail-delivery settings sections.
    /// </summary>
    public class EmailTemplateTransaction : TransactionBase, IEmailTemplateTransaction
    {
        /// <summary>
        /// Section names the settings are stored and read under. The mail-settings pair shares the
        /// first name, and the delivery-settings pair shares the second.
        /// </summary>
        private const string MailSettingsSection = "Mail Settings";
        private const string MailDeliverySettingsSection = "Mail Delivery Settings";

        public EmailTemplateTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public EmailTemplatesDto GetEmailTemplates(EmailTemplateSearchDto searchDto)
        {
            // A null search lists every template.
            searchDto = searchDto ?? new EmailTemplateSearchDto();
            var query = new UnitOfWork().Repository<EmailTemplate>().AsQueryable();
            if (!string.IsNullOrEmpty(searchDto.TemplateName))
            {
                // Contains matches any part of the template name.
                query = query.Where(x => x.TemplateName.Contains(searchDto.TemplateName));
            }
            // The total counts every matching row before paging is applied.
            var total = query.Count();
            if (searchDto.PageSize > 0)
            {
                // A Page below 1 counts as 1: Page 3 with PageSize 20 skips 40 rows and takes 20.
                // A PageSize of 0 or less returns all rows.
                query = query.OrderBy(x => x.Id).Skip((Math.Max(searchDto.Page, 1) - 1) * searchDto.PageSize).Take(searchDto.PageSize);
            }
            // The rows are ordered by Id here as well, so an unpaged list comes back in the same
            // order as a paged one.
            return new EmailTemplatesDto { EmailTemplates = query.OrderBy(x => x.Id).ToList().Select(ToDto).ToList(), TotalRecords = total, Success = true };
        }

        /// <summary>Null unless the template is the user's or the panel's.</summary>
        public EmailTemplateDto LoadModelByIdAndApiUserId(int emailTemplateId, int apiUserId)
        {
            // A template owned by another user returns null, the same as a missing id.
            var template = new UnitOfWork().Repository<EmailTemplate>().FirstOrDefault(x => x.Id == emailTemplateId && (x.OwnerId == apiUserId || x.OwnerId == 0));
            return template == null ? null : ToDto(template);
        }

        public bool SaveEmailTemplate(EmailTemplateDto emailTemplate)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<EmailTemplate>();
                // Looks up the row by id only, whatever its owner. A missing id returns false
                // without completing the scope.
                var template = repository.Get(emailTemplate.EmailTemplateId);
                if (template == null)
                {
                    return false;
                }
                template.TemplateName = emailTemplate.TemplateName;
                template.Subject = emailTemplate.Subject;
                template.TemplateBody = emailTemplate.TemplateBody;
                repository.Update(template);
                scope.Complete();
                // The time is set only on the passed DTO, after the scope completes; this code
                // does not store it on the row.
                emailTemplate.DateLastModifiedUtc = DateTime.UtcNow;
                return true;
            }
        }

        public bool DeleteEmailTemplate(int emailTemplateId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<EmailTemplate>();
                // The ownership check reads through its own UnitOfWork inside this scope. A panel
                // template (OwnerId 0) passes for any api user.
                if (LoadModelByIdAndApiUserId(emailTemplateId, apiUserId) == null)
                {
                    return false;
                }
                // Both the template id and the api user id are passed to the repository's Delete.
                repository.Delete(emailTemplateId, apiUserId);
                scope.Complete();
                return true;
            }
        }

        public MailSettingsListDto GetEmailTemplatesSettings()
        {
            return new MailSettingsListDto { MailSettings = GetSectionSettings(MailSettingsSection), Success = true };
        }

        public bool SaveMailSettings(MailSettingsListDto mailSettingsList)
        {
            // A null list saves an empty section.
            SaveSectionSettings(MailSettingsSection, mailSettingsList.MailSettings ?? new List<ConfigurationItemDto>());
            return true;
        }

        /// <summary>Adds the template of that name for the user (the panel's when UserId is 0), or replaces its subject and body.</summary>
        public bool SaveAdvanceMailSettings(AdvanceMailSettingsDto mailSettings)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<EmailTemplate>();
                // Only an exact owner match is updated. A user with no row of their own gets a new
                // one, the panel's row stays as it is, and the new row is then preferred whenever
                // this user is the sending owner.
                var template = repository.FirstOrDefault(x => x.TemplateName == mailSettings.TemplateName && x.OwnerId == mailSettings.UserId)
                               ?? new EmailTemplate { TemplateName = mailSettings.TemplateName, OwnerId = mailSettings.UserId };
                template.Subject = mailSettings.Subject;
                template.TemplateBody = mailSettings.TemplateBody;
                repository.AddOrUpdate(template);
                scope.Complete();
                return true;
            }
        }

        /// <summary>The panel's template of that name; null when there is none.</summary>
        public AdvanceMailSettingsDto GetAdvanceMailSettings(string templateName)
        {
            // Sorted by lowest OwnerId first, so the panel's row (0) wins over users' rows. When
            // only users' rows exist, the one with the lowest owner id is returned.
            var template = new UnitOfWork().Repository<EmailTemplate>().Where(x => x.TemplateName == templateName).OrderBy(x => x.OwnerId).FirstOrDefault();
            return template == null ? null : new AdvanceMailSettingsDto { UserId = template.OwnerId, TemplateName = template.TemplateName, Subject = template.Subject, TemplateBody = template.TemplateBody };
        }

        public bool SaveMailDeliverySettings(MailDeliverySettingsDto mailSettings)
        {
            // Settings are stored under the property names, which GetMailDeliverySettings reads
            // back with the same strings. ToAddress is not stored.
            SaveSectionSettings(MailDeliverySettingsSection, new[]
            {
                new ConfigurationItemDto { SettingName = nameof(mailSettings.FromAddress), Value = mailSettings.FromAddress },
                new ConfigurationItemDto { SettingName = nameof(mailSettings.SmtpServer), Value = mailSettings.SmtpServer },
                new ConfigurationItemDto { SettingName = nameof(mailSettings.Port), Value = mailSettings.Port.ToString() },
                new ConfigurationItemDto { SettingName = nameof(mailSettings.UserName), Value = mailSettings.UserName },
                new ConfigurationItemDto { SettingName = nameof(mailSettings.EnableSsl), Value = mailSettings.EnableSsl.ToString() }
            });
            return true;
        }

        public MailDeliverySettingsDto GetMailDeliverySettings()
        {
            // ToDictionary throws if two settings in the section share a name.
            var settings = GetSectionSettings(MailDeliverySettingsSection).ToDictionary(x => x.SettingName, x => x.Value);
            Func<string, string> value = name => settings.ContainsKey(name) ? settings[name] : null;
            // A missing Port gives 0 and a missing EnableSsl gives false. Missing text settings
            // are null.
            return new MailDeliverySettingsDto
            {
                FromAddress = value("FromAddress"),
                SmtpServer = value("SmtpServer"),
                Port = ToInt32(value("Port") ?? "0"),
                UserName = value("UserName"),
                EnableSsl = ToBoolean(value("EnableSsl") ?? "false"),
                Success = true
            };
        }

        /// <summary>A test mail to ToAddress through the panel's mail sending (EmailHelperTransaction).</summary>
        public bool SendMail(MailDeliverySettingsDto mailSettings)
        {
            // The send goes through the helper's plain Send, so delivery follows the app's
            // mailSettings. Of the passed settings, only ToAddress is used.
            var emailHelper = AutofacWebApiConfig.Container?.ResolveOptional<IEmailHelperTransaction>();
            return emailHelper != null && !string.IsNullOrEmpty(mailSettings.ToAddress)
                   && emailHelper.SendTwoFaOtpEmail("Test mail", "This is a test mail of the panel's mail delivery settings.", mailSettings.ToAddress);
        }

        public EmailTemplatesDto GetAllEmailTemplates(EmailTemplateSearchDto emailTemplateSearch) => GetEmailTemplates(emailTemplateSearch);

        public StatusDto UpdateEmailTemplate(EmailTemplateDto emailTemplate) => new StatusDto { Success = SaveEmailTemplate(emailTemplate) };

        /// <summary>
        /// Owner 0 makes both sides of the owner test the same, so only panel templates load here.
        /// </summary>
        public EmailTemplateDto GetMailTemplateDetails(int emailTemplateId) => LoadModelByIdAndApiUserId(emailTemplateId, 0);

        public MailSettingsListDto GetEmailTemplatesSettings(MailSettingsSearchDto searchDto) => GetEmailTemplatesSettings();

        public MailSettingsListDto GetAdvanceMailSettings(int userId, string templateName, bool defaultOn = false)
        {
            // When no template has that name, Success is false and the list is empty.
            var template = GetAdvanceMailSettings(templateName);
            return new MailSettingsListDto
            {
                Success = template != null,
                MailSettings = template == null ? new List<ConfigurationItemDto>() : new List<ConfigurationItemDto>
                {
                    new ConfigurationItemDto { SettingName = nameof(template.Subject), Value = template.Subject },
                    new ConfigurationItemDto { SettingName = nameof(template.TemplateBody), Value = template.TemplateBody }
                }
            };
        }

        public MailDeliverySettingsDto GetMailDeliverySettings(int userId) => GetMailDeliverySettings();

        private static EmailTemplateDto ToDto(EmailTemplate template)
        {
            // Copies the row field by field, with the row's Id becoming EmailTemplateId.
            return new EmailTemplateDto { EmailTemplateId = template.Id, TemplateName = template.TemplateName, Subject = template.Subject, TemplateBody = template.TemplateBody, OwnerId = template.OwnerId };
        }
    }
}
