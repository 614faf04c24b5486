/*
 * Keeps the NAT table of the servers, in which each row ties one internal address on a server to
 * the address seen from outside. Every method opens its own UnitOfWorkScope and completes it only
 * after its reads or writes succeed, so the early Fail returns leave the scope uncompleted. Rows
 * are never removed: deletion sets IsDeleted, and every query skips such rows. AddNatIpAddress
 * keeps a server's internal address unique among live rows, which is what lets GetNatExternalIp
 * take the first match.
 */
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.NatIpAddress;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The NAT mappings of the servers (NatIpAddress rows): internal address to external address.</summary>
    public class NatIpAddressTransaction : TransactionBase, INatIpAddressTransaction
    {
        public NatIpAddressTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static NatIpAddressDto ToDto(NatIpAddress row) => new NatIpAddressDto
        {
            Id = row.Id,
            ServerId = row.ServerId,
            ServerName = row.ServerName,
            InternalIpAddress = row.InternalIpAddress,
            ExternalIpAddress = row.ExternalIpAddress
        };

        /// <summary>Adds the mapping when it has no id, else updates it; an internal address mapped twice on one server is refused.</summary>
        public NatIpAddressDto AddNatIpAddress(NatIpAddressDto ipAddressDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<NatIpAddress>();
                // A null or zero Id means a new row; any other value must name an existing row
                // that is not deleted.
                var id = ipAddressDetails.Id ?? 0;
                // The row's own id is excluded so that saving mapping 5 unchanged does not
                // conflict with itself. Another live row with the same server and internal address
                // gives 409, while a deleted one does not count.
                if (repository.Any(x => x.Id != id && x.ServerId == ipAddressDetails.ServerId && x.InternalIpAddress == ipAddressDetails.InternalIpAddress && !x.IsDeleted))
                    return OrganizationDirectory.Fail(ipAddressDetails, HttpStatusCode.Conflict, ipAddressDetails.InternalIpAddress + " is already mapped on the server");
                // A deleted or unknown id gives null here, and so 404, rather than creating a new
                // row.
                var row = id == 0 ? new NatIpAddress() : repository.FirstOrDefault(x => x.Id == id && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(ipAddressDetails, HttpStatusCode.NotFound, "NAT address not found");
                row.ServerId = ipAddressDetails.ServerId;
                row.ServerName = ipAddressDetails.ServerName;
                row.InternalIpAddress = ipAddressDetails.InternalIpAddress;
                row.ExternalIpAddress = ipAddressDetails.ExternalIpAddress;
                // AddOrUpdate returns the row's id, which is written back so that a new mapping is
                // returned carrying the id it was given.
                ipAddressDetails.Id = repository.AddOrUpdate(row);
                scope.Complete();
                return OrganizationDirectory.Ok(ipAddressDetails);
            }
        }

        public NatIpAddressDto AddNatIpAddress(NatIpAddressDto ipAddressDetails, ApiUserContext apiUser) => AddNatIpAddress(ipAddressDetails);

        public StatusDto DeleteNatIpAddress(int ipAddressId, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<NatIpAddress>();
                // An already deleted mapping counts as not found, so deleting the same id twice
                // gives 404 the second time.
                var row = repository.FirstOrDefault(x => x.Id == ipAddressId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "NAT address not found");
                // Soft delete: the row stays in the table with IsDeleted set, and the uniqueness
                // check in AddNatIpAddress no longer counts it.
                row.IsDeleted = true;
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        public StatusDto DeleteNatIpAddress(int ipAddressId, ApiUserContext apiUser) => DeleteNatIpAddress(ipAddressId, apiUser.UserId);

        public NatIpAddressesDto GetAllNatIpAddresses(NatIpAddressSearchDto natIpAddressSearch)
        {
            // A null search or a ServerId of 0 lists the mappings of every server.
            var serverId = natIpAddressSearch?.ServerId ?? 0;
            using (var scope = new UnitOfWorkScope())
            {
                // The filter and the ordering by Id run in the database; ToList reads the rows
                // before the scope is completed.
                var rows = new UnitOfWork().Repository<NatIpAddress>().Where(x => !x.IsDeleted && (serverId == 0 || x.ServerId == serverId)).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return OrganizationDirectory.Ok(new NatIpAddressesDto { NatIpAddresses = rows.Select(ToDto).ToList() });
            }
        }

        public NatIpAddressesDto GetAllNatIpAddresses(ApiUserContext apiUser) => GetAllNatIpAddresses(new NatIpAddressSearchDto());

        /// <summary>The external address of the internal one on the server, null when it is not mapped.</summary>
        public string GetNatExternalIp(int serverId, string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // With no match FirstOrDefault gives null. Since AddNatIpAddress allows at most
                // one live mapping per server and internal address, the first match is the only
                // one.
                var external = new UnitOfWork().Repository<NatIpAddress>().Where(x => x.ServerId == serverId && x.InternalIpAddress == ipAddress && !x.IsDeleted).Select(x => x.ExternalIpAddress).FirstOrDefault();
                scope.Complete();
                return external;
            }
        }
    }
}
