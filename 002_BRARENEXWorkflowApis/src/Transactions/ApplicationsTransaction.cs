/*
 * Stores and reads one SitePro and one SpamExperts settings row per user, and keeps the list of
 * mail domains whose SpamExperts filtering is on. Each save runs inside a UnitOfWorkScope. Once
 * the scope is closed, it reads its row back through the matching Get method, so the caller gets
 * what the query now returns, without the password. Enabling a domain checks, in this order, the
 * user's SpamExperts settings, the mail domain and any existing filter row before it adds a row.
 * RefreshOCA chains the domain lookup to the settings lookup to answer with the web access
 * address.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Applications;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// A user's SitePro and SpamExperts settings (SiteproConfig, SpamExpertsConfig rows) and the
    /// mail domains the user has SpamExperts filter (SpamExpertsDomain rows).
    /// </summary>
    public class ApplicationsTransaction : HostingTransactionBase, IApplicationsTransaction
    {
        public ApplicationsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public SiteproDto SaveSiteproConf(SiteproDto sitepro)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<SiteproConfig>();
                // This is an upsert keyed on UserId: the user's first settings row is edited, or a
                // new unsaved row is made. A new row still has Id 0, which the branch below uses
                // to choose Add over Update.
                var row = configs.FirstOrDefault(x => x.UserId == sitepro.UserId) ?? new SiteproConfig { UserId = sitepro.UserId };
                row.ApiUrl = sitepro.ApiUrl;
                row.UserName = sitepro.UserName;
                row.Password = sitepro.Password;
                if (row.Id == 0) configs.Add(row); else configs.Update(row);
                scope.Complete();
            }
            // Called after the scope is disposed, so the answer is read back with a new UnitOfWork
            // instead of echoing the input.
            return GetSiteproDetails(sitepro.UserId);
        }

        public SiteproDto GetSiteproDetails(int userId)
        {
            var row = new UnitOfWork().Repository<SiteproConfig>().FirstOrDefault(x => x.UserId == userId);
            // A user without settings gets 404 with the UserId echoed and the other fields empty;
            // the stored password is never copied into the answer.
            return row == null ? Status(new SiteproDto { UserId = userId }, HttpStatusCode.NotFound, "no SitePro settings")
                : Status(new SiteproDto { UserId = userId, ApiUrl = row.ApiUrl, UserName = row.UserName }, HttpStatusCode.OK, null);
        }

        public SpamExpertsConfigDto SaveSpamExpertsConf(SpamExpertsConfigDto spamExperts)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<SpamExpertsConfig>();
                // Same upsert as the SitePro save; here WebAccessUrl is stored too, and RefreshOCA
                // later hands it back.
                var row = configs.FirstOrDefault(x => x.UserId == spamExperts.UserId) ?? new SpamExpertsConfig { UserId = spamExperts.UserId };
                row.ApiUrl = spamExperts.ApiUrl;
                row.UserName = spamExperts.UserName;
                row.Password = spamExperts.Password;
                row.WebAccessUrl = spamExperts.WebAccessUrl;
                if (row.Id == 0) configs.Add(row); else configs.Update(row);
                scope.Complete();
            }
            return GetSpamExpertsDetails(spamExperts.UserId);
        }

        public SpamExpertsConfigDto GetSpamExpertsDetails(int userId)
        {
            var row = new UnitOfWork().Repository<SpamExpertsConfig>().FirstOrDefault(x => x.UserId == userId);
            // As with SitePro, the stored password stays out of the answer; only the address
            // fields and the user name are copied.
            return row == null ? Status(new SpamExpertsConfigDto { UserId = userId }, HttpStatusCode.NotFound, "no SpamExperts settings")
                : Status(new SpamExpertsConfigDto { UserId = userId, ApiUrl = row.ApiUrl, UserName = row.UserName, WebAccessUrl = row.WebAccessUrl }, HttpStatusCode.OK, null);
        }

        public SpamExpertsDomainsDto GetAllSpamExpertsDomains(SpamExpertsDomainsSearchDto domainsSearch)
        {
            // A UserId of 0 lifts the user filter and lists every user's domains.
            var query = new UnitOfWork().Repository<SpamExpertsDomain>().Where(x => domainsSearch.UserId == 0 || x.UserId == domainsSearch.UserId);
            // Counted before paging, so TotalRecords is the number of matching rows over all
            // pages.
            var total = query.Count();
            // Ordered by Id so that pages come out in a fixed order. ToList ends the database
            // query before ToDto, which runs one more query per row to fetch the mail domain name.
            var domains = Page(query.OrderBy(x => x.Id), domainsSearch).ToList().Select(ToDto).ToList();
            return Status(new SpamExpertsDomainsDto { Domains = domains, TotalRecords = total }, HttpStatusCode.OK, null);
        }

        /// <summary>Has SpamExperts filter the mail domain: needs the user's SpamExperts settings.</summary>
        public SpamExpertsDomainDto EnableSpamExpertsDomain(SpamExpertsDomainDto spamExpertsDomainDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Each early return leaves the scope without Complete, so nothing is written when
                // a check fails.
                if (!uow.Repository<SpamExpertsConfig>().Any(x => x.UserId == spamExpertsDomainDto.UserId))
                {
                    return Status(spamExpertsDomainDto, HttpStatusCode.BadRequest, "no SpamExperts settings");
                }
                if (!uow.Repository<MailDomain>().Any(x => x.Id == spamExpertsDomainDto.MailDomainId))
                {
                    return Status(spamExpertsDomainDto, HttpStatusCode.NotFound, "mail domain not found");
                }
                var domains = uow.Repository<SpamExpertsDomain>();
                // The duplicate check is by MailDomainId alone, across all users. A mail domain
                // can have only one filter row, and a second enable answers 409 whoever asks.
                if (domains.Any(x => x.MailDomainId == spamExpertsDomainDto.MailDomainId))
                {
                    return Status(spamExpertsDomainDto, HttpStatusCode.Conflict, "SpamExperts already filters the mail domain");
                }
                var row = domains.Add(new SpamExpertsDomain { MailDomainId = spamExpertsDomainDto.MailDomainId, UserId = spamExpertsDomainDto.UserId });
                scope.Complete();
                // Answers 201 with the new row mapped, its mail domain name looked up by ToDto.
                return Status(ToDto(row), HttpStatusCode.Created, "SpamExperts enabled");
            }
        }

        public StatusDto DisableSpamExpertsDomain(SpamExpertsDomainDto spamExpertsDomainDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var domains = new UnitOfWork().Repository<SpamExpertsDomain>();
                // Either identifier finds the row, so a caller may send only
                // SpamExpertsMailDomainId or only MailDomainId. When both are set and point at
                // different rows, whichever the query returns first is deleted.
                var row = domains.FirstOrDefault(x => x.Id == spamExpertsDomainDto.SpamExpertsMailDomainId || x.MailDomainId == spamExpertsDomainDto.MailDomainId);
                if (row == null)
                {
                    return Status(HttpStatusCode.NotFound, "SpamExperts does not filter the mail domain");
                }
                domains.Delete(row);
                scope.Complete();
                return Status(HttpStatusCode.OK, "SpamExperts disabled");
            }
        }

        /// <summary>The web access address of the user's SpamExperts settings for a filtered domain.</summary>
        public SpamExpertsWebAccessDto RefreshOCA(SpamExpertsDomainDto spamExpertsDomainDto)
        {
            // The domain is looked up by SpamExpertsMailDomainId, and the settings then come from
            // that domain's own UserId rather than the UserId in the request.
            var domain = GetSpamExpertsDomainsDetails(spamExpertsDomainDto.SpamExpertsMailDomainId);
            if (!domain.Success)
            {
                // A missing domain answers 404 with the lookup's own message.
                return Status(new SpamExpertsWebAccessDto(), HttpStatusCode.NotFound, domain.Message);
            }
            var config = GetSpamExpertsDetails(domain.UserId);
            return config.Success ? Status(new SpamExpertsWebAccessDto { WebAccessUrl = config.WebAccessUrl }, HttpStatusCode.OK, null)
                : Status(new SpamExpertsWebAccessDto(), HttpStatusCode.NotFound, config.Message);
        }

        public SpamExpertsDomainDto GetSpamExpertsDomainsDetails(int spamExpertsMailDomainId)
        {
            var row = new UnitOfWork().Repository<SpamExpertsDomain>().FirstOrDefault(x => x.Id == spamExpertsMailDomainId);
            return row == null ? Status(new SpamExpertsDomainDto(), HttpStatusCode.NotFound, "SpamExperts domain not found") : Status(ToDto(row), HttpStatusCode.OK, null);
        }

        /// <summary>
        /// Maps a filter row and fetches the mail domain's name with a query of its own;
        /// MailDomainName is null when no MailDomain row has that id.
        /// </summary>
        static SpamExpertsDomainDto ToDto(SpamExpertsDomain x) => new SpamExpertsDomainDto
        {
            SpamExpertsMailDomainId = x.Id, MailDomainId = x.MailDomainId, UserId = x.UserId,
            MailDomainName = new UnitOfWork().Repository<MailDomain>().Where(d => d.Id == x.MailDomainId).Select(d => d.MailDomainName).FirstOrDefault()
        };
    }
}
