/*
 * Manages mail domains and mailboxes as MailDomain and MailBox rows, together with the matching
 * objects on a mail server reached through its agent endpoint, plus mail records in a DNS zone
 * when a DNS role is given. Writes call the agent first and change rows only after it reports
 * success, inside a UnitOfWorkScope whose Complete is reached only on that path. Server-side
 * listings, aliases and distribution lists go to the agent alone and keep no rows.
 * ImportMailDomain and SyncMailboxes copy the agent's listings into rows, and the Rbx calls create
 * objects on the server only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Common.Provisioning.Dtos.MailServer;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.MailDomain;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Mail (non-Exchange) domains and their mailboxes (MailDomain, MailBox rows) kept on the mail
    /// server of a configured role; aliases and distribution lists live on the mail server only.
    /// The work on the server goes through its agent (IMailServerEndpoint), the mail records of a
    /// domain's DNS zone through the DNS server's (IDnsServerEndpoint).
    /// </summary>
    public class MailDomainTransaction : HostingTransactionBase, IMailDomainTransaction
    {
        public MailDomainTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Mail domains

        public MailServerSettingsListDto GetMailServerInfo(InputMailServerSettingsDto inputDto)
        {
            // The counts come from the agent's own report for that server type; nothing is read
            // from or written to the rows.
            using (var endpoint = Endpoints.GetMailServerEndpoint(inputDto.ServerId))
            {
                var info = endpoint.GetMailServerInfo(new MailDomainPDto { MailServerType = inputDto.MailServerType });
                return Status(new MailServerSettingsListDto { ServerId = inputDto.ServerId, MailServerType = inputDto.MailServerType, DomainCount = info.DomainCount, MailBoxCount = info.MailBoxCount }, HttpStatusCode.OK, null);
            }
        }

        public MailDomainDto TransferMailDomain(int newOwnerId, MailDomainDto websiteDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Both the domain and the new owner must exist before anything changes. Only
                // OwnerId is rewritten, and a missing domain or owner returns the request
                // unchanged with 404.
                var domain = uow.Repository<MailDomain>().FirstOrDefault(x => x.Id == websiteDto.MailDomainId);
                if (domain == null)
                {
                    return Status(websiteDto, HttpStatusCode.NotFound, "mail domain not found");
                }
                if (!uow.Repository<User>().Any(x => x.Id == newOwnerId))
                {
                    return Status(websiteDto, HttpStatusCode.NotFound, "new owner not found");
                }
                domain.OwnerId = newOwnerId;
                uow.Repository<MailDomain>().Update(domain);
                scope.Complete();
                return Status(ToDto(domain), HttpStatusCode.OK, "mail domain transferred");
            }
        }

        public MailDomainsDto ListAllMailDomains(MailDomainSearchDto searchDto)
        {
            // A null search lists every domain. Each filter applies only when its id is positive
            // or its name is non-empty.
            searchDto = searchDto ?? new MailDomainSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                IQueryable<MailDomain> query = new UnitOfWork().Repository<MailDomain>();
                if (searchDto.OwnerId > 0) query = query.Where(x => x.OwnerId == searchDto.OwnerId);
                if (searchDto.WebsiteId > 0) query = query.Where(x => x.WebsiteId == searchDto.WebsiteId);
                // A substring match on the domain name; for example, 'shop' finds 'myshop.com'.
                if (!string.IsNullOrEmpty(searchDto.MailDomainName)) query = query.Where(x => x.MailDomainName.Contains(searchDto.MailDomainName));
                // Counted before paging, so TotalRecords is the full filtered count, not the size
                // of the page.
                var total = query.Count();
                // Ordered by name before paging so that pages do not overlap. ToList runs the
                // query first, because ToDto does its own lookups per row and cannot be part of
                // it.
                var domains = Page(query.OrderBy(x => x.MailDomainName), searchDto).ToList().Select(ToDto).ToList();
                scope.Complete();
                return Status(new MailDomainsDto { MailDomains = domains, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>
        /// Creates the domain on the mail server of the role and records it; with a DNS role, the
        /// domain's zone there gets the mail records (MX and the mail host at the mail server's address).
        /// </summary>
        public MailDomainDto AddMailDomain(MailDomainDto input, ServerRoleDto serverRoleDetailsForMail, ServerRoleDto serverRoleDetails = null, ServerRoleDto secondaryDnsRoleDetails = null, ServerRoleDto thirdDnsRoleDetails = null, ServerRoleDto fourthDnsRoleDetails = null, string webConfFilePath = null)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The name must be free across all servers; a taken name returns 409 before the
                // agent is called.
                if (!IsMailDomainNameAvailable(input.MailDomainName).Success)
                {
                    return Status(input, HttpStatusCode.Conflict, "mail domain " + input.MailDomainName + " already exists");
                }
                // The server row supplies the IP sent to the agent; if the row is missing, a null
                // address is sent.
                var mailServer = new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == serverRoleDetailsForMail.ServerId);
                using (var endpoint = Endpoints.GetMailServerEndpoint(serverRoleDetailsForMail.ServerId))
                {
                    var created = endpoint.CreateMailDomain(new MailDomainPDto { DomainName = input.MailDomainName, MailServerType = input.MailServerType, IpAddress = mailServer?.Ip });
                    // A null reply counts as failure. Nothing has been recorded yet, so returning
                    // here leaves no row.
                    if (created == null || !created.IsSucceed)
                    {
                        return FromAgent(input, created, "mail domain not created");
                    }
                }
                if (serverRoleDetails != null)
                {
                    using (var dns = Endpoints.GetDnsServerEndpoint(serverRoleDetails.ServerId))
                    {
                        // The record data is the request's MailServerIp when given, otherwise the
                        // mail server row's address. A TTL of 3600 seconds is one hour.
                        var records = dns.CreateMailEntries(new DnsServerPDto { DomainName = input.MailDomainName, RecordData = input.MailServerIp ?? mailServer?.Ip, Ttl = 3600 });
                        if (records == null || !records.IsSucceed)
                        {
                            // If the DNS records fail, the domain just created on the mail server
                            // is deleted again, so neither a server domain nor a row is left. The
                            // result of that delete is not checked.
                            using (var endpoint = Endpoints.GetMailServerEndpoint(serverRoleDetailsForMail.ServerId))
                            {
                                endpoint.DeleteMailDomain(new MailDomainPDto { DomainName = input.MailDomainName });
                            }
                            return FromAgent(input, records, "mail records not created in the DNS zone " + input.MailDomainName);
                        }
                    }
                }
                // The row is written only after the server, and DNS when asked, succeeded.
                // DnsServerRoleId 0 means no DNS records were made, which ToDto reports as AddDns
                // false.
                var domain = new UnitOfWork().Repository<MailDomain>().Add(new MailDomain
                {
                    MailDomainName = input.MailDomainName,
                    ServerId = serverRoleDetailsForMail.ServerId,
                    ServerRoleId = serverRoleDetailsForMail.Id,
                    MailServerType = input.MailServerType,
                    DnsServerRoleId = serverRoleDetails?.Id ?? 0,
                    OwnerId = input.OwnerId,
                    WebsiteId = input.WebsiteId,
                    CreatedBy = input.ApiUserId,
                    CreatedDate = DateTime.Now
                });
                scope.Complete();
                return Status(ToDto(domain), HttpStatusCode.Created, "mail domain created");
            }
        }

        public MailDomainDto GetMailDomainDetails(int mailDomainId)
        {
            var domain = new UnitOfWork().Repository<MailDomain>().FirstOrDefault(x => x.Id == mailDomainId);
            // Returns null rather than a 404 reply when the id is unknown; Alias and
            // ListMailboxEmailAddress test for that null.
            return domain == null ? null : Status(ToDto(domain), HttpStatusCode.OK, null);
        }

        public StatusDto DeleteMailDomain(MailDomainDto mailDomainDetails, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The agent call below uses the server and mail server type stored on this row.
                var domain = uow.Repository<MailDomain>().FirstOrDefault(x => x.Id == mailDomainDetails.MailDomainId);
                if (domain == null)
                {
                    return Status(HttpStatusCode.NotFound, "mail domain not found");
                }
                using (var endpoint = Endpoints.GetMailServerEndpoint(domain.ServerId))
                {
                    var deleted = endpoint.DeleteMailDomain(new MailDomainPDto { DomainName = domain.MailDomainName, MailServerType = domain.MailServerType });
                    // If the agent fails, both the domain row and its mailbox rows stay as they
                    // were.
                    if (deleted == null || !deleted.IsSucceed)
                    {
                        return FromAgent(new StatusDto(), deleted, "mail domain not deleted");
                    }
                }
                // The domain's mailbox rows go first in one set-based delete, then the domain row,
                // both inside the same scope.
                uow.Repository<MailBox>().Where(x => x.MailDomainId == domain.Id).Delete();
                uow.Repository<MailDomain>().Delete(domain);
                scope.Complete();
                return Status(HttpStatusCode.OK, "mail domain deleted");
            }
        }

        public MailDomainDetailsDto GetMailDomainBackendDetails(int serverId, string mailDomainName, string mailServerType)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                var domain = new MailDomainPDto { DomainName = mailDomainName, MailServerType = mailServerType };
                return Status(new MailDomainDetailsDto
                {
                    MailDomainName = mailDomainName,
                    MailBoxCount = endpoint.GetMailBoxes(domain).MailBoxes?.Count ?? 0,
                    DistributionListCount = endpoint.GetDistributionLists(domain).Lists?.Count ?? 0
                }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>Records a domain that is on the mail server but not in the panel, with its mailboxes.</summary>
        public MailDomainDto ImportMailDomain(ImportMailDomainDto input, string serverGuid, int serverResourceCount, int serverCapacity, ServerRoleDto serverRoleDetailsForMail)
        {
            // Only a domain that is on the server and not yet recorded for it (compared
            // case-insensitively) can be imported. An already recorded domain gets the same 404 as
            // an absent one.
            var onServer = ListSystemMailDomains(serverRoleDetailsForMail.ServerId, null, serverRoleDetailsForMail);
            if (onServer.MailDomains == null || !onServer.MailDomains.Contains(input.MailDomainName, StringComparer.OrdinalIgnoreCase))
            {
                return Status(new MailDomainDto { MailDomainName = input.MailDomainName }, HttpStatusCode.NotFound, "no mail domain " + input.MailDomainName + " on the server that the panel does not hold");
            }
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The new row has no MailServerType, WebsiteId or DNS role, and its mailboxes are
                // then listed with a null server type.
                var domain = uow.Repository<MailDomain>().Add(new MailDomain
                {
                    MailDomainName = input.MailDomainName, ServerId = serverRoleDetailsForMail.ServerId, ServerRoleId = serverRoleDetailsForMail.Id,
                    OwnerId = input.OwnerId, CreatedBy = input.ApiUserId, CreatedDate = DateTime.Now
                });
                foreach (var mailBox in GetSystemMailboxesList(domain.ServerId, domain.MailDomainName, null, domain.ServerRoleId).MailBoxes)
                {
                    // Each server mailbox becomes a row with its name and quota. The password is
                    // not known here, so none is stored.
                    uow.Repository<MailBox>().Add(new MailBox { MailDomainId = domain.Id, MailBoxName = mailBox.MailBoxName, QuotaMB = mailBox.QuotaMB, CreatedBy = input.ApiUserId, CreatedDate = DateTime.Now });
                }
                scope.Complete();
                return Status(ToDto(domain), HttpStatusCode.Created, "mail domain imported");
            }
        }

        /// <summary>The domains on the mail server that the panel does not hold.</summary>
        public SystemMailDomainListDto ListSystemMailDomains(int serverId, string mailServerType, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // Names already recorded for this server only; a domain recorded on another server
                // is still listed here.
                var known = new UnitOfWork().Repository<MailDomain>().Where(x => x.ServerId == serverId).Select(x => x.MailDomainName).ToList();
                // A null list from the agent means there are no domains. The comparison ignores
                // case, so 'Example.com' on the server matches a row 'example.com'.
                var domains = (endpoint.GetMailDomains(new MailDomainPDto { MailServerType = mailServerType }).Domains ?? new List<string>())
                    .Where(x => !known.Contains(x, StringComparer.OrdinalIgnoreCase)).ToList();
                return Status(new SystemMailDomainListDto { MailDomains = domains }, HttpStatusCode.OK, null);
            }
        }

        /// <summary>
        /// An exact name match in any row, on any server, answers 409. AddMailDomain reads Success
        /// of this reply to refuse a duplicate.
        /// </summary>
        public StatusDto IsMailDomainNameAvailable(string mailDomainName) =>
            new UnitOfWork().Repository<MailDomain>().Any(x => x.MailDomainName == mailDomainName)
                ? Status(HttpStatusCode.Conflict, "mail domain name already in use") : Status(HttpStatusCode.OK, "mail domain name available");

        /// <summary>
        /// Each mapping runs a query for the server's IP and a mailbox count, besides the
        /// ServerName and UserName lookups, so a page of domains costs several lookups per domain.
        /// </summary>
        MailDomainDto ToDto(MailDomain x) => new MailDomainDto
        {
            MailDomainId = x.Id, MailDomainName = x.MailDomainName, MailServerId = x.ServerId, ServerName = ServerName(x.ServerId), ServerRoleId = x.ServerRoleId,
            MailServerType = x.MailServerType, DnsServerRoleId = x.DnsServerRoleId, AddDns = x.DnsServerRoleId > 0, OwnerId = x.OwnerId, OwnerName = UserName(x.OwnerId),
            WebsiteId = x.WebsiteId, CreatedDate = x.CreatedDate,
            MailServerIp = new UnitOfWork().Repository<Server>().Where(s => s.Id == x.ServerId).Select(s => s.Ip).FirstOrDefault(),
            TotalMailboxes = new UnitOfWork().Repository<MailBox>().Count(m => m.MailDomainId == x.Id)
        };

        #endregion

        #region Mailboxes

        public MailBoxesDto ListAllMailBoxes(MailBoxSearchDto searchDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Always limited to one domain; an optional substring filter on the mailbox name
                // narrows it further.
                var query = uow.Repository<MailBox>().Where(x => x.MailDomainId == searchDto.MailDomainId);
                if (!string.IsNullOrEmpty(searchDto.MailBoxName)) query = query.Where(x => x.MailBoxName.Contains(searchDto.MailBoxName));
                var total = query.Count();
                // The domain name is read once and reused for every row's email address. For an
                // unknown domain id it is null, and the addresses end in '@'.
                var domainName = uow.Repository<MailDomain>().Where(x => x.Id == searchDto.MailDomainId).Select(x => x.MailDomainName).FirstOrDefault();
                var mailBoxes = Page(query.OrderBy(x => x.MailBoxName), searchDto).ToList().Select(x => ToDto(x, domainName)).ToList();
                scope.Complete();
                return Status(new MailBoxesDto { MailBoxes = mailBoxes, TotalRecords = total }, HttpStatusCode.OK, null);
            }
        }

        public MailBoxDto AddMailBox(string mailServerType, MailBoxDto input, MailDomainDto mailDomainDetails, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Names are unique per domain only, so 'info' may exist in several domains.
                if (!IsMailBoxNameAvailable(mailDomainDetails.MailDomainId, input.MailBoxName).Success)
                {
                    return Status(input, HttpStatusCode.Conflict, "mailbox " + input.MailBoxName + "@" + mailDomainDetails.MailDomainName + " already exists");
                }
                using (var endpoint = Endpoints.GetMailServerEndpoint(mailDomainDetails.MailServerId))
                {
                    // The server is the one recorded for the domain in the DTO passed in.
                    var created = endpoint.CreateMailBox(new MailBoxPDto { DomainName = mailDomainDetails.MailDomainName, MailBoxName = input.MailBoxName, Password = input.Password, QuotaMB = input.QuotaMB, IsAdmin = input.IsAdmin });
                    if (created == null || !created.IsSucceed)
                    {
                        return FromAgent(input, created, "mailbox not created");
                    }
                }
                // The row keeps the password as given, once the server has accepted it.
                var mailBox = new UnitOfWork().Repository<MailBox>().Add(new MailBox
                {
                    MailDomainId = mailDomainDetails.MailDomainId, MailBoxName = input.MailBoxName, Password = input.Password, QuotaMB = input.QuotaMB,
                    IsAdmin = input.IsAdmin, CreatedBy = input.ApiUserId, CreatedDate = DateTime.Now
                });
                scope.Complete();
                return Status(ToDto(mailBox, mailDomainDetails.MailDomainName), HttpStatusCode.Created, "mailbox created");
            }
        }

        /// <summary>The mailbox of that id (the parameter is the mailbox's id), or null.</summary>
        public MailBoxDto GetMailBoxDetails(int mailDomainId)
        {
            var uow = new UnitOfWork();
            var mailBox = uow.Repository<MailBox>().FirstOrDefault(x => x.Id == mailDomainId);
            // The domain name is looked up separately only to build EmailAddress.
            return mailBox == null ? null
                : Status(ToDto(mailBox, uow.Repository<MailDomain>().Where(x => x.Id == mailBox.MailDomainId).Select(x => x.MailDomainName).FirstOrDefault()), HttpStatusCode.OK, null);
        }

        public ServerMailBoxesListDto GetSystemMailboxesList(int serverId, string mailDomainName, string mailServerType, int serverRoleId)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // A null list from the agent becomes empty, so callers such as SyncMailboxes and
                // ImportMailDomain can enumerate MailBoxes without a null check.
                var mailBoxes = endpoint.GetMailBoxes(new MailDomainPDto { DomainName = mailDomainName, MailServerType = mailServerType }).MailBoxes ?? new List<MailBoxPDto>();
                return Status(new ServerMailBoxesListDto
                {
                    MailBoxes = mailBoxes.Select(x => new SystemMailBoxDto { MailBoxName = x.MailBoxName, MailDomainName = mailDomainName, QuotaMB = x.QuotaMB, Aliases = x.Aliases }).ToList()
                }, HttpStatusCode.OK, null);
            }
        }

        public SystemMailBoxDto GetSystemMailBoxDetails(int serverId, string mailDomainName, string mailboxName, string mailServerType, ServerRoleDto serverRoleDetailsForMail)
        {
            // The mailbox is matched case-insensitively among the server's mailboxes; with no
            // role, the role id passed is 0.
            var mailBox = GetSystemMailboxesList(serverId, mailDomainName, mailServerType, serverRoleDetailsForMail?.Id ?? 0).MailBoxes
                .FirstOrDefault(x => string.Equals(x.MailBoxName, mailboxName, StringComparison.OrdinalIgnoreCase));
            return mailBox == null ? Status(new SystemMailBoxDto { MailBoxName = mailboxName }, HttpStatusCode.NotFound, "mailbox not on the server") : Status(mailBox, HttpStatusCode.OK, null);
        }

        /// <summary>Sets the mailbox's quota, and its password when one is given.</summary>
        public MailBoxDto UpdateMailBox(string mailServerType, UpdateMailBoxDto input, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var mailBox = uow.Repository<MailBox>().FirstOrDefault(x => x.Id == input.MailBoxId);
                // A missing mailbox and a mailbox whose domain row is gone both end in the same
                // 404.
                var domain = mailBox == null ? null : uow.Repository<MailDomain>().FirstOrDefault(x => x.Id == mailBox.MailDomainId);
                if (domain == null)
                {
                    return Status(new MailBoxDto { MailBoxId = input.MailBoxId }, HttpStatusCode.NotFound, "mailbox not found");
                }
                using (var endpoint = Endpoints.GetMailServerEndpoint(domain.ServerId))
                {
                    // The agent always gets the requested password, even an empty one.
                    var updated = endpoint.UpdateMailBox(new MailBoxPDto { DomainName = domain.MailDomainName, MailBoxName = mailBox.MailBoxName, Password = input.Password, QuotaMB = input.QuotaMB });
                    if (updated == null || !updated.IsSucceed)
                    {
                        // On failure the reply shows the row as it still is.
                        return FromAgent(ToDto(mailBox, domain.MailDomainName), updated, "mailbox not updated");
                    }
                }
                mailBox.QuotaMB = input.QuotaMB;
                // An empty password leaves the stored one unchanged, while the quota is always
                // replaced.
                if (!string.IsNullOrEmpty(input.Password)) mailBox.Password = input.Password;
                uow.Repository<MailBox>().Update(mailBox);
                scope.Complete();
                return Status(ToDto(mailBox, domain.MailDomainName), HttpStatusCode.OK, "mailbox updated");
            }
        }

        public StatusDto DeleteMailBox(int apiUserId, int mailBoxId, int serverId, string mailBoxName, string mailDomainName, string mailServerType, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var mailBoxes = new UnitOfWork().Repository<MailBox>();
                var mailBox = mailBoxes.FirstOrDefault(x => x.Id == mailBoxId);
                if (mailBox == null)
                {
                    return Status(HttpStatusCode.NotFound, "mailbox not found");
                }
                // The agent call uses the server id and domain name given by the caller, while the
                // mailbox name comes from the row.
                using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
                {
                    var deleted = endpoint.DeleteMailBox(new MailBoxPDto { DomainName = mailDomainName, MailBoxName = mailBox.MailBoxName });
                    if (deleted == null || !deleted.IsSucceed)
                    {
                        return FromAgent(new StatusDto(), deleted, "mailbox not deleted");
                    }
                }
                // The row is removed only after the server has deleted the mailbox.
                mailBoxes.Delete(mailBox);
                scope.Complete();
                return Status(HttpStatusCode.OK, "mailbox deleted");
            }
        }

        /// <summary>
        /// Scoped to one domain; an exact match answers 409.
        /// </summary>
        public StatusDto IsMailBoxNameAvailable(int mailDomainId, string mailBoxName) =>
            new UnitOfWork().Repository<MailBox>().Any(x => x.MailDomainId == mailDomainId && x.MailBoxName == mailBoxName)
                ? Status(HttpStatusCode.Conflict, "mailbox name already in use") : Status(HttpStatusCode.OK, "mailbox name available");

        public StatusDto AddMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail) =>
            Alias(input, (endpoint, mailBox) => endpoint.AddMailBoxAlias(mailBox), "address added");

        public StatusDto DeleteMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail) =>
            Alias(input, (endpoint, mailBox) => endpoint.DeleteMailBoxAlias(mailBox), "address removed");

        /// <summary>
        /// Shared by adding and removing an address. It finds the domain, then passes the mailbox
        /// and alias to the given agent call, and FromAgent turns that reply into the result with
        /// the given message. No row is changed.
        /// </summary>
        StatusDto Alias(MailBoxDto input, Func<Provisioning.Endpoints.Interfaces.IMailServerEndpoint, MailBoxPDto, StatusPDto> call, string message)
        {
            var domain = GetMailDomainDetails(input.MailDomainId);
            if (domain == null)
            {
                return Status(HttpStatusCode.NotFound, "mail domain not found");
            }
            using (var endpoint = Endpoints.GetMailServerEndpoint(domain.MailServerId))
            {
                return FromAgent(new StatusDto(), call(endpoint, new MailBoxPDto { DomainName = domain.MailDomainName, MailBoxName = input.MailBoxName, Alias = input.EmailAlias }), message);
            }
        }

        public MailboxAliasesDto ListMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail)
        {
            var domain = GetMailDomainDetails(input.MailDomainId);
            if (domain == null)
            {
                return Status(new MailboxAliasesDto(), HttpStatusCode.NotFound, "mail domain not found");
            }
            var mailBox = GetSystemMailBoxDetails(domain.MailServerId, domain.MailDomainName, input.MailBoxName, mailServerType, serverRoleDetailsForMail);
            // Addresses come from the server's listing, not from rows. A null alias list becomes
            // empty, and a miss returns 404 with the lookup's message.
            return mailBox.Success ? Status(new MailboxAliasesDto { EmailAddresses = mailBox.Aliases ?? new List<string>() }, HttpStatusCode.OK, null)
                : Status(new MailboxAliasesDto(), HttpStatusCode.NotFound, mailBox.Message);
        }

        MailBoxDto ToDto(MailBox x, string domainName) => new MailBoxDto
        {
            MailBoxId = x.Id, MailDomainId = x.MailDomainId, MailDomainName = domainName, MailBoxName = x.MailBoxName, QuotaMB = x.QuotaMB, IsAdmin = x.IsAdmin,
            EmailAddress = x.MailBoxName + "@" + domainName
        };

        /// <summary>Makes the panel's mailboxes of each domain those on its mail server: adds the new ones, removes the gone ones.</summary>
        public StatusDto SyncMailboxes()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                foreach (var domain in uow.Repository<MailDomain>().ToList())
                {
                    // The server's listing decides. Names compare case-insensitively, so 'Info' on
                    // the server keeps a row named 'info'.
                    var onServer = GetSystemMailboxesList(domain.ServerId, domain.MailDomainName, domain.MailServerType, domain.ServerRoleId).MailBoxes.Select(x => x.MailBoxName).ToList();
                    var inPanel = uow.Repository<MailBox>().Where(x => x.MailDomainId == domain.Id).ToList();
                    // For example, with server {a, b} and rows {b, c}, c is deleted, a is added
                    // and b is kept.
                    foreach (var gone in inPanel.Where(x => !onServer.Contains(x.MailBoxName, StringComparer.OrdinalIgnoreCase)))
                    {
                        uow.Repository<MailBox>().Delete(gone);
                    }
                    foreach (var name in onServer.Where(x => !inPanel.Any(m => string.Equals(m.MailBoxName, x, StringComparison.OrdinalIgnoreCase))))
                    {
                        // Added rows carry only the name and date: no quota, password or creator.
                        uow.Repository<MailBox>().Add(new MailBox { MailDomainId = domain.Id, MailBoxName = name, CreatedDate = DateTime.Now });
                    }
                }
                // Complete runs once, after every domain is synced, so all the changes share one
                // scope.
                scope.Complete();
                return Status(HttpStatusCode.OK, "mailboxes in sync");
            }
        }

        #endregion

        #region Distribution lists

        public DistributionListsDto ListAllDistributionList(int serverId, string mailDomainName, string mailServerType, ServerRoleDto serverRoleDetailsForMail, bool rbx = false)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // A null list becomes empty; rows are never consulted for distribution lists.
                var lists = endpoint.GetDistributionLists(new MailDomainPDto { DomainName = mailDomainName, MailServerType = mailServerType }).Lists ?? new List<DistributionListPDto>();
                return Status(new DistributionListsDto
                {
                    DistributionLists = lists.Select(x => new DistributionListDto { DistributionListName = x.ListName, MailDomainName = mailDomainName, Members = x.Members }).ToList()
                }, HttpStatusCode.OK, null);
            }
        }

        public DistributionListDto AddDistributionList(int serverId, string providerName, string mailServerType, DistributionListDto input, ServerRoleDto serverRoleDetailsForMail, bool quotaCheck = true)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // Members are copied into a new list, and a null member set is passed on as null.
                var created = endpoint.CreateDistributionList(new DistributionListPDto { DomainName = input.MailDomainName, ListName = input.DistributionListName, Members = input.Members?.ToList() });
                // Returns Created on success, otherwise the agent's reply; nothing is recorded
                // either way.
                return created != null && created.IsSucceed ? Status(input, HttpStatusCode.Created, "distribution list created") : FromAgent(input, created, "distribution list not created");
            }
        }

        public StatusDto DeleteDistributionList(int serverId, string mailDomainName, string listName, string mailServerType, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // The agent's reply is passed to FromAgent with this message; no row is touched.
                return FromAgent(new StatusDto(), endpoint.DeleteDistributionList(new DistributionListPDto { DomainName = mailDomainName, ListName = listName }), "distribution list deleted");
            }
        }

        public DistributionListMembersDto GetDistributionListDetails(int serverId, string mailDomainName, string listName, string mailServerType, ServerRoleDto serverRoleDetailsForMail)
        {
            // The list is found by a case-insensitive name match in the full server listing.
            var list = ListAllDistributionList(serverId, mailDomainName, mailServerType, serverRoleDetailsForMail).DistributionLists
                .FirstOrDefault(x => string.Equals(x.DistributionListName, listName, StringComparison.OrdinalIgnoreCase));
            return list == null ? Status(new DistributionListMembersDto { DistributionListName = listName }, HttpStatusCode.NotFound, "distribution list not found")
                : Status(new DistributionListMembersDto { DistributionListName = list.DistributionListName, Members = list.Members }, HttpStatusCode.OK, null);
        }

        public StatusDto UpdateDistributionList(int serverId, string mailServerType, DistributionListDto input, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // Sends the full member set from the request, copied into a new list; nothing is
                // recorded.
                return FromAgent(new StatusDto(), endpoint.UpdateDistributionList(new DistributionListPDto { DomainName = input.MailDomainName, ListName = input.DistributionListName, Members = input.Members?.ToList() }), "distribution list updated");
            }
        }

        #endregion

        #region Scheduled restore (Rbx)

        public StatusDto CreateMailDomainRbx(int serverId, string mailServerType, string mailDomainName, string adminDefaultAlias, string adminEmailAddress, string mailDomainIp, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // Unlike AddMailDomain, there is no name check, no DNS records and no row: the
                // domain is made on the server only.
                return FromAgent(new StatusDto(), endpoint.CreateMailDomain(new MailDomainPDto { DomainName = mailDomainName, MailServerType = mailServerType, IpAddress = mailDomainIp }), "mail domain created");
            }
        }

        public StatusDto CreateMailBoxRbx(int serverId, string mailServerType, string mailDomainName, string mailboxName, string mailboxPassword, bool adminAccount, ServerRoleDto serverRoleDetailsForMail)
        {
            using (var endpoint = Endpoints.GetMailServerEndpoint(serverId))
            {
                // Only creates the mailbox on the server; no row is written and no quota is sent.
                return FromAgent(new StatusDto(), endpoint.CreateMailBox(new MailBoxPDto { DomainName = mailDomainName, MailBoxName = mailboxName, Password = mailboxPassword, IsAdmin = adminAccount }), "mailbox created");
            }
        }

        #endregion
    }
}
