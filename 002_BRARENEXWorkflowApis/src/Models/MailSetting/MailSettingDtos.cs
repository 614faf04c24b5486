using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.MailSetting
{
    /// <summary>The panel's mail settings (section "Mail Settings"), by setting name.</summary>
    public class MailSettingsListDto : StatusDto
    {
        public List<ConfigurationItemDto> MailSettings { get; set; }
    }

    public class MailSettingsSearchDto
    {
        public int UserId { get; set; }
    }

    /// <summary>The subject and body of the template of that name: saving adds or replaces it.</summary>
    public class AdvanceMailSettingsDto
    {
        public int UserId { get; set; }

        [Required]
        public string TemplateName { get; set; }

        public string Subject { get; set; }

        public string TemplateBody { get; set; }
    }

    /// <summary>How mails leave the panel (section "Mail Delivery Settings"); a test mail goes to ToAddress.</summary>
    public class MailDeliverySettingsDto : StatusDto
    {
        public string FromAddress { get; set; }

        public string SmtpServer { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public bool EnableSsl { get; set; }

        public string ToAddress { get; set; }
    }
}
