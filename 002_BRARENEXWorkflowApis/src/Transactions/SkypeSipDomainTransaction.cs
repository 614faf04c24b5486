/*
 * Keeps the SipDomain rows that tie a SIP domain name to an organization, a server role and an
 * owner. These rows can be added (with a name check), listed, fetched and deleted, and they are
 * also grouped by server role into registrar pools. ImportSkypeOrganization chains the
 * Organizations transaction's import with AddSipDomain, so the organization is recorded first and
 * its domain second. Answers carry their outcome and HTTP status through Ok and Fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The SIP domains of the Skype organizations (SipDomain rows).
    /// </summary>
    public class SkypeSipDomainTransaction : TransactionBase, ISkypeSipDomainTransaction
    {
        /// <summary>
        /// Set from outside; ImportSkypeOrganization calls through it, so it must be set first.
        /// </summary>
        public IOrganizationTransaction Organizations { get; set; }

        public SkypeSipDomainTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// The one mapping from row to DTO used by the add, list and details answers; the row's
        /// Name becomes SipDomain.
        /// </summary>
        private static SkypeSipDomainDto ToDto(SipDomain row) => new SkypeSipDomainDto
        {
            SipDomainId = row.Id, OrganizationId = row.OrganizationId, SipDomain = row.Name, ServerRoleId = row.ServerRoleId, OwnerId = row.OwnerId
        };

        /// <summary>Records the SIP domain of the organization (a name it already holds is refused, 409).</summary>
        public SkypeSipDomainDto AddSipDomain(SkypeSipDomainDto sipDomainDto, ServerRoleDto serverRoleDetails)
        {
            var rows = new UnitOfWork().Repository<SipDomain>();
            // The name check spans every organization, so a domain name already held by any
            // organization is refused, not only one held by the same organization.
            if (rows.Any(x => x.Name == sipDomainDto.SipDomain))
            {
                return Fail(sipDomainDto, HttpStatusCode.Conflict, "SIP domain " + sipDomainDto.SipDomain + " already exists");
            }
            // A given server role's RoleId wins over the DTO's own ServerRoleId.
            // ImportSkypeOrganization passes null, so the DTO value is kept there.
            var row = new SipDomain { OrganizationId = sipDomainDto.OrganizationId, Name = sipDomainDto.SipDomain, ServerRoleId = serverRoleDetails?.RoleId ?? sipDomainDto.ServerRoleId, OwnerId = sipDomainDto.OwnerId };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<SipDomain>().Add(row);
                scope.Complete();
            }
            return Ok(ToDto(row));
        }

        public SkypeSipDomainListDto ListSipDomains(SkypeSipDomainSearchDto searchDetails)
        {
            // The organization filter (0 meaning all) runs in the query. The search term is then
            // matched in memory with string.Contains, which is case-sensitive, and a null Name
            // counts as empty. TotalRecords is the count after both filters; no paging is done.
            var rows = new UnitOfWork().Repository<SipDomain>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.Name ?? "").Contains(searchDetails.SearchTerm)).Select(ToDto).ToList();
            return Ok(new SkypeSipDomainListDto { SipDomains = rows, TotalRecords = rows.Count });
        }

        public SkypeSipDomainDto GetSipDomainDetails(int sipDomainId)
        {
            var row = new UnitOfWork().Repository<SipDomain>().FirstOrDefault(x => x.Id == sipDomainId);
            // Unlike GetSipDomain, a missing id gives a 404 answer rather than null.
            return row == null ? Fail(new SkypeSipDomainDto(), HttpStatusCode.NotFound, "SIP domain not found") : Ok(ToDto(row));
        }

        public StatusDto DeleteSipDomain(SkypeSipDomainDeleteDto deleteSipDomain)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SipDomain>();
                // Lookup and delete share the scope; a missing id returns 404 before Complete is
                // reached.
                var row = rows.FirstOrDefault(x => x.Id == deleteSipDomain.SipDomainId);
                if (row == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "SIP domain not found");
                }
                rows.Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        /// <summary>Records the Skype organization that exists on the server, then its SIP domain.</summary>
        public ImportSkypeOrganizationDto ImportSkypeOrganization(ImportSkypeOrganizationDto orgInfo, int apiUserId, int serverRoleId)
        {
            orgInfo.ApiUserId = apiUserId;
            orgInfo.AddedBy = apiUserId;
            // Owner rule: AddForMe, or no owner given (0), makes the caller the owner; otherwise
            // the given owner stays. The same owner is later passed to the SIP domain.
            orgInfo.OwnerId = orgInfo.AddForMe || orgInfo.OwnerId == 0 ? apiUserId : orgInfo.OwnerId;
            // A serverRoleId of 0 keeps whatever ServerRoleId the request already carried.
            if (serverRoleId != 0)
            {
                orgInfo.ServerRoleId = serverRoleId;
            }
            var imported = Organizations.ImportSkypeOrganization(orgInfo, null);
            // A failed import returns at once, so no SIP domain is added.
            if (!imported.Success)
            {
                return imported;
            }
            var domain = AddSipDomain(new SkypeSipDomainDto { OrganizationId = imported.OrganizationId, SipDomain = orgInfo.SIPDomain, ServerRoleId = orgInfo.ServerRoleId, OwnerId = orgInfo.OwnerId }, null);
            // If the domain is refused, for example with 409 because its name exists, that status
            // and message are put on the import answer. The organization imported just before is
            // not undone here.
            return domain.Success ? imported : Fail(imported, domain.HttpStatus, domain.Message);
        }

        public SkypeSipDomainDto GetSipDomain(int sipDomainId)
        {
            var sip = new UnitOfWork().Repository<SipDomain>().FirstOrDefault(x => x.Id == sipDomainId);
            // Returns null when the id has no row, where GetSipDomainDetails answers 404 instead.
            return sip == null ? null : new SkypeSipDomainDto { SipDomainId = sip.Id, OrganizationId = sip.OrganizationId, SipDomain = sip.Name, ServerRoleId = sip.ServerRoleId, OwnerId = sip.OwnerId };
        }

        /// <summary>A registrar pool is the server of a Skype server role: it takes the SIP domains recorded on the role.</summary>
        public List<Models.Servers.ServerRegistrarPoolDto> GetServerRegistrarPool() => Pools(x => true);

        public List<Models.Servers.ServerRegistrarPoolDto> GetServerRegistrarPool(int organizationId) => Pools(x => x.OrganizationId == organizationId);

        /// <summary>
        /// Loads all SipDomain rows, filters them in memory and groups them by ServerRoleId. Each
        /// group is one pool whose id is the role id and whose Lyncserver list holds the domain
        /// names in the SipAddress field. Example: rows on roles 4, 4 and 6 give pool 4 with two
        /// names and pool 6 with one.
        /// </summary>
        private static List<Models.Servers.ServerRegistrarPoolDto> Pools(Func<SipDomain, bool> which) =>
            new UnitOfWork().Repository<SipDomain>().ToList().Where(which).GroupBy(x => x.ServerRoleId).Select(g => new Models.Servers.ServerRegistrarPoolDto
            {
                ServerPoolId = g.Key,
                ServerPool = new Models.Servers.ServerPoolDto { Lyncserver = g.Select(x => new Models.Servers.LyncServerSipDto { SipAddress = x.Name }).ToList() }
            }).ToList();
    }
}
