/*
 * Keeps ExchangeMailDomain rows for two kinds of domain, told apart by IsOffice365. Exchange
 * domains are added to and removed from the organization on the Exchange server of its server
 * role, through OnExchange, before the row is written. Office 365 domains are recorded with a
 * verification flag and reached on the organization's tenant through Office365Tenant. Answers
 * carry success or failure through Ok and Fail instead of exceptions. Row returns null for an
 * unknown id, and each reader checks the kind, so a domain of the other kind reads as not found.
 * Both add paths refuse a domain name already recorded in any organization.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Organization;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The accepted mail domains of the Exchange and Office 365 organizations (ExchangeMailDomain
    /// rows); an Exchange domain is added to and removed from the organization on its Exchange server
    /// through the agent.
    /// </summary>
    public class ExchangeMailDomainTransaction : TransactionBase, IExchangeMailDomainTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeMailDomainTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Returns null for an unknown id, which every caller checks.
        /// </summary>
        private static ExchangeMailDomain Row(int mailDomainId) => new UnitOfWork().Repository<ExchangeMailDomain>().FirstOrDefault(x => x.Id == mailDomainId);

        private static ExchangeMailDomainDto ToDto(ExchangeMailDomain row) => new ExchangeMailDomainDto
        {
            MailDomainId = row.Id, DomainName = row.DomainName, OrganizationId = row.OrganizationId, OwnerId = row.OwnerId, DomainType = row.DomainType, IsEnabled = row.IsEnabled
        };

        /// <summary>
        /// VerificationRecord pads the row id to eight digits, so id 42 gives "MS=ms00000042".
        /// </summary>
        private static Office365MailDomainDto ToO365(ExchangeMailDomain row) => new Office365MailDomainDto
        {
            MailDomainId = row.Id, DomainName = row.DomainName, OrganizationId = row.OrganizationId, IsVerified = row.IsVerified, VerificationRecord = "MS=ms" + row.Id.ToString("D8")
        };

        /// <summary>Runs the operation on the Exchange server of the organization's role.</summary>
        private StatusDto OnExchange(Organization organization, Func<BRARENEX.Provisioning.Endpoints.Interfaces.IExchangeServerEndpoint, StatusPDto> operation)
        {
            // An organization whose server role has no server address fails with 400 before any
            // call is made.
            var ip = ServerIp(organization.ServerRoleId);
            if (ip == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.BadRequest, NoServer);
            }
            try
            {
                var status = operation(Endpoints.GetExchangeServerEndpoint(ip));
                // A refusal joins the server's errors with "; " and answers 502. A thrown
                // exception also answers 502, with its message.
                return status.IsSucceed ? Ok(new StatusDto()) : Fail(new StatusDto(), HttpStatusCode.BadGateway, string.Join("; ", status.Errors));
            }
            catch (Exception ex)
            {
                return Fail(new StatusDto(), HttpStatusCode.BadGateway, ex.Message);
            }
        }

        private static ExchangeMailDomain Save(ExchangeMailDomain row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangeMailDomain>();
                if (row.Id == 0) rows.Add(row); else rows.Update(row);
                scope.Complete();
            }
            return row;
        }

        public ExchangeMailDomainsDto GetAllExchangemailDomains(ExchangeMailDomainSearchDto exgaMailDomainSearch)
        {
            // Office 365 rows are left out. An OrganizationId or OwnerId of 0 matches any.
            var domains = new UnitOfWork().Repository<ExchangeMailDomain>().Where(x => !x.IsOffice365
                && (exgaMailDomainSearch.OrganizationId == 0 || x.OrganizationId == exgaMailDomainSearch.OrganizationId)
                && (exgaMailDomainSearch.OwnerId == 0 || x.OwnerId == exgaMailDomainSearch.OwnerId)).ToList()
                .Where(x => string.IsNullOrEmpty(exgaMailDomainSearch.SearchTerm) || (x.DomainName ?? "").Contains(exgaMailDomainSearch.SearchTerm)).Select(ToDto).ToList();
            return Ok(new ExchangeMailDomainsDto { MailDomains = domains, TotalRecords = domains.Count });
        }

        /// <summary>Adds the domain to the organization on its Exchange server, then records it (a recorded name is refused, 409).</summary>
        public ExchangeMailDomainDto AddOrganizationMailDomain(ExchangeMailDomainDto maildomainDto, ServerRoleDto serverRoleDetails)
        {
            var organization = Find(maildomainDto.OrganizationId);
            if (organization == null)
            {
                return Fail(maildomainDto, HttpStatusCode.NotFound, "organization not found");
            }
            // The name is checked against every organization's domains of both kinds, not only
            // this organization's.
            if (new UnitOfWork().Repository<ExchangeMailDomain>().Any(x => x.DomainName == maildomainDto.DomainName))
            {
                return Fail(maildomainDto, HttpStatusCode.Conflict, "Mail domain " + maildomainDto.DomainName + " already exists");
            }
            // A domain given no type is added as "Authoritative", and that same type is sent to
            // the server and recorded.
            var type = maildomainDto.DomainType ?? "Authoritative";
            var status = OnExchange(organization, exchange => exchange.AddOrganizationMailDomain(new ExchangeMailDomainPDto { OrganizationName = organization.SystemName, DomainName = maildomainDto.DomainName, DomainType = type }));
            if (!status.Success)
            {
                return Fail(maildomainDto, status.HttpStatus, status.Message);
            }
            // The row is written only after the server accepted the domain, and it starts enabled.
            return Ok(ToDto(Save(new ExchangeMailDomain { DomainName = maildomainDto.DomainName, OrganizationId = organization.Id, OwnerId = organization.OwnerId, DomainType = type, IsEnabled = true })));
        }

        public StatusDto DeleteOrganizationMailDomain(int mailDomainId, int deletedBy)
        {
            var row = Row(mailDomainId);
            var organization = row == null ? null : Find(row.OrganizationId);
            // An Office 365 row answers 404 here, so only DeleteOffice365MailDomain removes it.
            if (row == null || row.IsOffice365)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "mail domain not found");
            }
            // When the domain's organization is gone, the server step is skipped and only the row
            // is deleted. When the server refuses, its status is returned and the row stays.
            if (organization != null)
            {
                var status = OnExchange(organization, exchange => exchange.DeleteOrganizationMailDomain(new ExchangeMailDomainPDto { OrganizationName = organization.SystemName, DomainName = row.DomainName }));
                if (!status.Success)
                {
                    return status;
                }
            }
            return Delete(row);
        }

        /// <summary>
        /// The success message names the deleted domain.
        /// </summary>
        private static StatusDto Delete(ExchangeMailDomain row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ExchangeMailDomain>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "Mail domain " + row.DomainName + " deleted" });
        }

        /// <summary>
        /// Only the row's type changes; the server is not told.
        /// </summary>
        public StatusDto UpdateMailDomainType(UpdateMailDomainDto maildomainDto) => Update(maildomainDto, row => row.DomainType = maildomainDto.DomainType);

        /// <summary>
        /// Only the row's flag changes, and an Office 365 row can be changed here too.
        /// </summary>
        public StatusDto EnableDisableMailDomain(UpdateMailDomainDto maildomainDto) => Update(maildomainDto, row => row.IsEnabled = maildomainDto.IsEnabled);

        /// <summary>
        /// Shared by both updates: 404 for an unknown id, otherwise apply the change and save.
        /// </summary>
        private static StatusDto Update(UpdateMailDomainDto maildomainDto, Action<ExchangeMailDomain> change)
        {
            var row = Row(maildomainDto.MailDomainId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "mail domain not found");
            }
            change(row);
            Save(row);
            return Ok(new StatusDto());
        }

        public ExchangeMailDomainDto GetExchangeDomain(int exchangeDomainId)
        {
            // Answers null instead of a Fail status for a missing or Office 365 row.
            var row = Row(exchangeDomainId);
            return row == null || row.IsOffice365 ? null : ToDto(row);
        }

        public ExchangeMailDomainDto GetExchangemailDomainDetails(int exgMaildomainId)
        {
            var row = Row(exgMaildomainId);
            // A missing or Office 365 row comes back as an empty DTO marked 404.
            return row == null || row.IsOffice365 ? Fail(new ExchangeMailDomainDto(), HttpStatusCode.NotFound, "mail domain not found") : Ok(ToDto(row));
        }

        /// <summary>Records an Office 365 domain of the organization, unverified until VerifyOffice365MailDomain.</summary>
        public Office365MailDomainDto AddOffice365MailDomain(Office365MailDomainDto maildomainDto)
        {
            // Refuses with 409 a name already recorded in any organization.
            if (new UnitOfWork().Repository<ExchangeMailDomain>().Any(x => x.DomainName == maildomainDto.DomainName))
            {
                return Fail(maildomainDto, HttpStatusCode.Conflict, "Mail domain " + maildomainDto.DomainName + " already exists");
            }
            // An organization that cannot be found gives owner 0. IsVerified is not set, so the
            // new row waits for VerifyOffice365MailDomain.
            var owner = Find(maildomainDto.OrganizationId)?.OwnerId ?? 0;
            return Ok(ToO365(Save(new ExchangeMailDomain { DomainName = maildomainDto.DomainName, OrganizationId = maildomainDto.OrganizationId, OwnerId = owner, IsOffice365 = true, IsEnabled = true })));
        }

        public StatusDto DeleteOffice365MailDomain(int mailDomainId, int deletedBy)
        {
            var row = Row(mailDomainId);
            // Only an Office 365 row is deleted here; an Exchange one answers 404.
            return row == null || !row.IsOffice365 ? Fail(new StatusDto(), HttpStatusCode.NotFound, "mail domain not found") : Delete(row);
        }

        public StatusDto VerifyOffice365MailDomain(int mailDomainId)
        {
            var row = Row(mailDomainId);
            if (row == null || !row.IsOffice365)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "mail domain not found");
            }
            // Sets the row's flag without asking the tenant;
            // VerifyOffice365MailDomain(Office365MailDomainDto) is the overload that asks it.
            row.IsVerified = true;
            Save(row);
            return Ok(new StatusDto());
        }

        /// <summary>Adds the domain to the organization's Office 365 tenant, then records it unverified.</summary>
        public Office365MailDomainDto AddMailDomain(Office365MailDomainDto maildomainDto, bool isExchangeDomain)
        {
            var org = Find(maildomainDto.OrganizationId);
            // When the name is already recorded, the tenant is not called, and
            // AddOffice365MailDomain answers with its 409.
            if (new UnitOfWork().Repository<ExchangeMailDomain>().Any(x => x.DomainName == maildomainDto.DomainName))
            {
                return AddOffice365MailDomain(maildomainDto);
            }
            var added = Office365Tenant.Run(Endpoints, org, new Office365MailDomainDto(), o => o.AddObject(Office365Tenant.Item(org, Office365Kinds.Domain, maildomainDto.DomainName)));
            // When the tenant refuses, its status is returned and nothing is recorded.
            return added.Success ? AddOffice365MailDomain(maildomainDto) : Fail(maildomainDto, added.HttpStatus, added.Message);
        }

        /// <summary>The Office 365 domain of the row, null when there is none.</summary>
        public ExchangeMailDomainDto GetByExchangeMaildomainId(int exgMaildomainId)
        {
            var row = Row(exgMaildomainId);
            // Unlike ToDto, this answer carries IsVerified and leaves DomainType out.
            return row == null || !row.IsOffice365 ? null : Ok(new ExchangeMailDomainDto
            {
                MailDomainId = row.Id, DomainName = row.DomainName, OrganizationId = row.OrganizationId, OwnerId = row.OwnerId, IsEnabled = row.IsEnabled, IsVerified = row.IsVerified
            });
        }

        public Office365MailDomainDto GetOffice365MailDomainByName(string domainName)
        {
            // Matches the exact name among Office 365 rows only.
            var row = new UnitOfWork().Repository<ExchangeMailDomain>().FirstOrDefault(x => x.DomainName == domainName && x.IsOffice365);
            return row == null ? Fail(new Office365MailDomainDto { DomainName = domainName }, HttpStatusCode.NotFound, "mail domain not found") : Ok(ToO365(row));
        }

        /// <summary>Removes the domain from its tenant; null when there is no such domain or the service refuses.</summary>
        public Office365MailDomainDto RemoveOffice365MailDomain(int exgMaildomainId)
        {
            var mailDomain = GetMailDomainDnsRecord(exgMaildomainId);
            var org = Find(mailDomain.OrganizationId);
            // The tenant is called only when the row lookup succeeded. The row itself is kept;
            // DeleteMailDomain removes it.
            return mailDomain.Success && Office365Tenant.Run(Endpoints, org, mailDomain, o => o.RemoveObject(Office365Tenant.Item(org, Office365Kinds.Domain, mailDomain.DomainName))).Success ? mailDomain : null;
        }

        /// <summary>The domain with whether its tenant holds it verified.</summary>
        public Office365MailDomainDto GetOffice365MailDomainState(int exgMaildomainId)
        {
            var mailDomain = GetMailDomainDnsRecord(exgMaildomainId);
            var org = Find(mailDomain.OrganizationId);
            if (mailDomain.Success)
            {
                // The domain counts as verified only when the tenant's first matching item has an
                // IsVerified property of exactly "true".
                mailDomain.IsVerified = Office365Tenant.List(Endpoints, org, Office365Kinds.Domain, mailDomain.DomainName).FirstOrDefault().Property("IsVerified") == "true";
            }
            return mailDomain;
        }

        /// <summary>Deletes the domain's row; the answer is the domain as it was.</summary>
        public ExchangeMailDomainDto DeleteMailDomain(ExchangeMailDomainDto mailDomain)
        {
            // Records 0 as the deleting user and returns the caller's DTO, with the delete's
            // status on failure.
            var deleted = DeleteOffice365MailDomain(mailDomain.MailDomainId, 0);
            return deleted.Success ? Ok(mailDomain) : Fail(mailDomain, deleted.HttpStatus, deleted.Message);
        }

        /// <summary>Has the tenant verify the domain; the answer says whether it is verified.</summary>
        public Office365MailDomainDto VerifyOffice365MailDomain(Office365MailDomainDto mailDomain)
        {
            var org = Find(mailDomain.OrganizationId);
            var verified = Office365Tenant.Run(Endpoints, org, mailDomain, o => o.VerifyDomain(Office365Tenant.Item(org, Office365Kinds.Domain, mailDomain.DomainName)));
            // IsVerified mirrors whether the tenant's verify call succeeded. Nothing is saved
            // here; UpdateMailDomain records it.
            verified.IsVerified = verified.Success;
            return verified;
        }

        /// <summary>Records whether the domain is verified; a domain whose row is gone (deleted) comes back as given.</summary>
        public ExchangeMailDomainDto UpdateMailDomain(ExchangeMailDomainDto mailDomain)
        {
            var row = Row(mailDomain.MailDomainId);
            // A missing or Exchange row comes back unchanged, with nothing saved.
            if (row == null || !row.IsOffice365)
            {
                return mailDomain;
            }
            row.IsVerified = mailDomain.IsVerified;
            Save(row);
            // Reads the saved row back, so the answer shows the stored flag.
            return GetByExchangeMaildomainId(row.Id);
        }

        /// <summary>The DNS record that verifies the domain.</summary>
        public Office365MailDomainDto GetMailDomainDnsRecord(int mailDomainId)
        {
            var row = Row(mailDomainId);
            // Answers 404 for a missing or Exchange row, otherwise the row with its verification
            // record.
            return row == null || !row.IsOffice365 ? Fail(new Office365MailDomainDto(), HttpStatusCode.NotFound, "mail domain not found") : Ok(ToO365(row));
        }

        /// <summary>
        /// Returns every row of both kinds, unfiltered.
        /// </summary>
        public List<ExchangeMailDomain> GetAllExchangeMailDomains() => new UnitOfWork().Repository<ExchangeMailDomain>().ToList();

        /// <summary>
        /// Returns the domains whose owner is hostId, of both kinds.
        /// </summary>
        public List<ExchangeMailDomain> GetHostedDomains(int hostId) => new UnitOfWork().Repository<ExchangeMailDomain>().Where(x => x.OwnerId == hostId).ToList();

        /// <summary>The domains the tenant of orgId holds, read from the Office 365 stand-in.</summary>
        public O365DomainsSyncDto FetchAndSyncDomainsFromOffice365(int orgId, bool logging)
        {
            var org = OrganizationDirectory.Find(orgId);
            // Answers null for an unknown organization, otherwise the names of all domain items on
            // its tenant.
            return org == null ? null : new O365DomainsSyncDto { OrganizationId = org.Id, OwnerId = org.OwnerId, Domains = Office365Tenant.List(Endpoints, org, Office365Kinds.Domain).Select(x => x.Name).ToList() };
        }

        /// <summary>Records as Office 365 mail domains of the organization the fetched domains the panel does not hold.</summary>
        public StatusDto UpdateExchangeDomainsFromOffice365(O365DomainsSyncDto domains, int apiUserId)
        {
            var repository = new UnitOfWork().Repository<ExchangeMailDomain>();
            // Known names are this organization's rows, compared without regard to case; names
            // recorded in other organizations are not checked.
            var known = new HashSet<string>(repository.Where(x => x.OrganizationId == domains.OrganizationId).Select(x => x.DomainName).ToList(), StringComparer.OrdinalIgnoreCase);
            var added = 0;
            // With 3 fetched names of which 1 is known, two rows are added and the message reads
            // "2 domain(s) recorded".
            foreach (var name in domains.Domains.Where(x => !known.Contains(x)))
            {
                using (var scope = new UnitOfWorkScope())
                {
                    // Each new domain is recorded as verified and enabled and committed in its own
                    // scope, so the ones already added stay if a later one fails.
                    repository.Add(new ExchangeMailDomain { DomainName = name, OrganizationId = domains.OrganizationId, OwnerId = domains.OwnerId, IsOffice365 = true, IsEnabled = true, IsVerified = true });
                    scope.Complete();
                }
                added++;
            }
            return new StatusDto { Status = "Success", Success = true, Message = added + " domain(s) recorded" };
        }
    }
}
