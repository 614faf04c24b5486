/*
 * Carries what is needed to reach and query a SharePoint server: its address and account, plus
 * lists of web applications, locales and web templates, each list wrapped with a status from
 * StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.SharePointServer
{
    /// <summary>How a SharePoint server is reached: its address and the account the panel uses.</summary>
    public class SharePointSettingsDto
    {
        public string ServerIp { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// The password is a plain string, held exactly as it is given.
        /// </summary>
        public string Password { get; set; }
    }

    public class SharePointWebApplicationListDto : StatusDto
    {
        public List<string> WebApplications { get; set; }
    }

    public class SharePointLocaleDto
    {
        public int LocaleId { get; set; }
        public string Name { get; set; }
    }

    public class SharePointLocaleListDto : StatusDto
    {
        public List<SharePointLocaleDto> Locales { get; set; }
    }

    public class SharePointWebTemplateDto
    {
        /// <summary>
        /// Pairs a server role with a locale id of the same kind that SharePointLocaleDto carries.
        /// </summary>
        public int ServerRoleId { get; set; }
        public int LocaleId { get; set; }
    }

    public class SharePointWebTemplateListDto : StatusDto
    {
        public List<string> Templates { get; set; }
    }
}
