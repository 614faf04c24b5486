/*
 * Declares operations on email templates and mail settings in two sets. One set takes explicit
 * user ids, template ids or search DTOs. The other, for EmailTemplatesController, has
 * parameterless or name-only overloads that pass no user. Settings come in three kinds: template
 * settings, advanced settings per template name, and delivery settings.
 */
using BRARENEX.Workflow.Apis.Models.MailSetting;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.EmailTemplates;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IEmailTemplateTransaction
    {
        EmailTemplatesDto GetAllEmailTemplates(EmailTemplateSearchDto emailTemplateSearch);
        StatusDto UpdateEmailTemplate(EmailTemplateDto emailTemplate);
        /// <summary>
        /// Reports deletion as a bool, while UpdateEmailTemplate returns a StatusDto.
        /// </summary>
        bool DeleteEmailTemplate(int emailTemplateId, int apiUserId);
        EmailTemplateDto GetMailTemplateDetails(int emailTemplateId);
        MailSettingsListDto GetEmailTemplatesSettings(MailSettingsSearchDto searchDto);
        /// <summary>
        /// defaultOn defaults to false; the controller overload takes only the template name and
        /// returns AdvanceMailSettingsDto instead of a list.
        /// </summary>
        MailSettingsListDto GetAdvanceMailSettings(int userId, string templateName, bool defaultOn = false);
        bool SaveMailSettings(MailSettingsListDto mailSettingsList);
        bool SaveAdvanceMailSettings(AdvanceMailSettingsDto mailSettings);
        bool SaveMailDeliverySettings(MailDeliverySettingsDto mailSettings);
        MailDeliverySettingsDto GetMailDeliverySettings(int userId);

        /// <summary>
        /// This method send email using the delivery settings
        /// </summary>
        bool SendMail(MailDeliverySettingsDto mailSettings);

        // As EmailTemplatesController calls them
        EmailTemplatesDto GetEmailTemplates(EmailTemplateSearchDto searchDto);
        /// <summary>
        /// Takes apiUserId with the template id, where GetMailTemplateDetails takes the id alone.
        /// </summary>
        EmailTemplateDto LoadModelByIdAndApiUserId(int emailTemplateId, int apiUserId);
        bool SaveEmailTemplate(EmailTemplateDto emailTemplate);
        MailSettingsListDto GetEmailTemplatesSettings();
        AdvanceMailSettingsDto GetAdvanceMailSettings(string templateName);
        MailDeliverySettingsDto GetMailDeliverySettings();
    }
}
