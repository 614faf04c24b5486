/*
 * Plain request and reply shapes for a user's application settings. Each config pairs an API
 * address with a login, and SpamExperts adds a web access address. Filtered mail domains come back
 * a page at a time with a separate record count.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Applications
{
    // The DTOs of IApplicationsTransaction: a user's SitePro (site builder) and SpamExperts (mail
    // filtering) settings, and the mail domains filtered by SpamExperts.

    public class SiteproDto : StatusDto
    {
        public int UserId { get; set; }
        public string ApiUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class SpamExpertsConfigDto : StatusDto
    {
        public int UserId { get; set; }
        public string ApiUrl { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string WebAccessUrl { get; set; }
    }

    /// <summary>
    /// Adds a user to PaginationDto's members, so a search names whose domains it pages through.
    /// </summary>
    public class SpamExpertsDomainsSearchDto : PaginationDto
    {
        public int UserId { get; set; }
    }

    public class SpamExpertsDomainDto : StatusDto
    {
        public int SpamExpertsMailDomainId { get; set; }
        public int MailDomainId { get; set; }
        public string MailDomainName { get; set; }
        public int UserId { get; set; }
    }

    public class SpamExpertsDomainsDto : StatusDto
    {
        public IList<SpamExpertsDomainDto> Domains { get; set; }
        /// <summary>
        /// Kept apart from Domains, so it need not equal Domains.Count (for example 5 rows of a
        /// 42-record result).
        /// </summary>
        public int TotalRecords { get; set; }
    }

    public class SpamExpertsWebAccessDto : StatusDto
    {
        public string WebAccessUrl { get; set; }
    }
}
