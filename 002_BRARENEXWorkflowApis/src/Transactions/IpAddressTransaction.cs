/*
 * Keeps a pool of IP address rows in the database and lets callers add, soft-delete, search with
 * paging, read one, and give addresses to or take them from a customer. Each public method opens
 * its own UnitOfWorkScope, takes an IpAddress repository and calls Complete only on its success
 * path; failure returns go through OrganizationDirectory.Fail without calling Complete. Every
 * lookup skips rows whose IsDeleted is set. ToDto turns rows into the DTO used by add, list and
 * detail. The overloads at the end take extra arguments and pass on only what the core methods
 * use.
 */
#region Using Directives


using AutoMapper;

using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Logging;

#endregion

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The IP pool (IpAddress rows): addresses of a server's network, free or given to a customer
    /// (UserId) or a virtual machine (VirtualMachineId). Each call runs in its own unit-of-work scope.
    /// </summary>
    public class IpAddressTransaction:TransactionBase,IIpAddressTransaction
    {
        /// <summary>
        /// Passes the logger and name to the base class; this class keeps no state of its own.
        /// </summary>
        public IpAddressTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Copies only the listed columns, so IsDeleted and DeletedBy never reach the caller.
        /// </summary>
        private static IpAddressDto ToDto(IpAddress row) => new IpAddressDto
        {
            IpAddressId = row.Id,
            IpAddress = row.Address,
            NetworkAddress = row.NetworkAddress,
            CIDRNotation = row.CIDRNotation,
            Gateway = row.Gateway,
            IpType = row.IpType,
            ServerId = row.ServerId,
            ServerRoleId = row.ServerRoleId,
            UserId = row.UserId,
            VirtualMachineId = row.VirtualMachineId
        };

        public IpAddressDto AddIpAddress(IpAddressDto ipAddressDetails,bool internalNetworkEnabled)
        {
          
            // An address already in the pool is refused; internalNetwork marks it Private.
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IpAddress>();
                // The duplicate check only looks at rows that are not deleted, so a soft-deleted
                // address can be added again as a new row.
                if (repository.Any(x => x.Address == ipAddressDetails.IpAddress && !x.IsDeleted))
                    return OrganizationDirectory.Fail(ipAddressDetails, HttpStatusCode.Conflict, "IP address " + ipAddressDetails.IpAddress + " is already in the pool");
                var row = repository.Add(new IpAddress
                {
                    Address = ipAddressDetails.IpAddress,
                    NetworkAddress = ipAddressDetails.NetworkAddress,
                    CIDRNotation = ipAddressDetails.CIDRNotation,
                    Gateway = ipAddressDetails.Gateway,
                    IpType = internalNetworkEnabled ? "Private" : ipAddressDetails.IpType ?? "Public",
                    ServerId = ipAddressDetails.ServerId,
                    ServerRoleId = ipAddressDetails.ServerRoleId
                });
                scope.Complete();
                return OrganizationDirectory.Ok(ToDto(row));
            }
        }

        public StatusDto DeleteIpAddress(int ipAddressId, int apiUserId)
        {


            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IpAddress>();
                // A row that is already soft-deleted is not matched, so deleting the same id twice
                // returns NotFound the second time.
                var row = repository.FirstOrDefault(x => x.Id == ipAddressId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "IP address not found");
                // The row stays in the table, marked deleted and stamped with the user who deleted
                // it.
                row.IsDeleted = true;
                row.DeletedBy = apiUserId;
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }


        /// <summary>
        /// An empty list, not null, when nothing matches.
        /// </summary>
        public IpAddressesDto GetAllIpAddresses(IpAddressSearchDto searchDetails)
        {



            // A null search becomes an empty one, so every filter below is off.
            searchDetails = searchDetails ?? new IpAddressSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<IpAddress>().Where(x => !x.IsDeleted
                    && (searchDetails.ServerId == 0 || x.ServerId == searchDetails.ServerId)
                    && (searchDetails.IpAddress == null || x.Address.Contains(searchDetails.IpAddress))
                    && (searchDetails.IpType == null || x.IpType == searchDetails.IpType)
                    && (searchDetails.VirtualMachineId == 0 || x.VirtualMachineId == searchDetails.VirtualMachineId)
                    && (searchDetails.UserId == 0 || x.UserId == searchDetails.UserId)).OrderBy(x => x.Id);
                // The paged query runs first and its rows are mapped in memory. TotalRecords is a
                // separate count over the whole filtered set, not just the page.
                var result = new IpAddressesDto { IpAddresses = Page(query, searchDetails).ToList().Select(ToDto).ToList(), TotalRecords = query.Count() };
                scope.Complete();
                return OrganizationDirectory.Ok(result);
            }
        }


        public IpAddressDto GetIpAddressDetails(int ipAddressId)
        {

            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<IpAddress>().FirstOrDefault(x => x.Id == ipAddressId && !x.IsDeleted);
                scope.Complete();
                // A missing or deleted id gives null rather than a Fail result, and the scope is
                // completed either way.
                return row == null ? null : ToDto(row);
            }
        }


        /// <summary>An address of the pool that no virtual machine uses.</summary>
        public bool IsDedicatedIpAddress(int ipAddressId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // A VirtualMachineId of 0 means no machine holds the address; an unknown or
                // deleted id gives false.
                var dedicated = new UnitOfWork().Repository<IpAddress>().Any(x => x.Id == ipAddressId && !x.IsDeleted && x.VirtualMachineId == 0);
                scope.Complete();
                return dedicated;
            }
        }

        public StatusDto AssignUserIpAddress(UserIpAddressDto userIpAddressDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IpAddress>();
                var type = userIpAddressDto.IsPublicIps ? "Public" : "Private";
                // With no address given, this takes free rows (UserId 0) of the chosen type,
                // optionally limited to one server role, lowest ids first, up to Limit but at
                // least one: a Limit of 0 takes 1, and a Limit of 3 takes up to 3. With an address
                // given, type and role are ignored and only that exact free address is taken.
                var free = string.IsNullOrEmpty(userIpAddressDto.IpAddress)
                    ? repository.Where(x => !x.IsDeleted && x.UserId == 0 && x.IpType == type && (userIpAddressDto.ServerRoleId == 0 || x.ServerRoleId == userIpAddressDto.ServerRoleId)).OrderBy(x => x.Id).Take(System.Math.Max(1, userIpAddressDto.Limit)).ToList()
                    : repository.Where(x => !x.IsDeleted && x.UserId == 0 && x.Address == userIpAddressDto.IpAddress).ToList();
                // When nothing is free, no row is changed.
                if (free.Count == 0)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.BadRequest, "No free IP address");
                // Every row found is assigned even if there are fewer than Limit, so asking for 5
                // with 2 free assigns 2 and still succeeds.
                foreach (var row in free)
                {
                    row.UserId = userIpAddressDto.UserId;
                    repository.Update(row);
                }
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        /// <summary>
        /// Frees the address of its customer; an unknown id is not found.
        /// </summary>
        public StatusDto UnassignIpAddress(int ipAddressId, int loggedInUserId)
        {

            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<IpAddress>();
                var row = repository.FirstOrDefault(x => x.Id == ipAddressId && !x.IsDeleted);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "IP address not found");
                // Only UserId is cleared; VirtualMachineId keeps its value, and loggedInUserId is
                // not used. An address that is already free succeeds again.
                row.UserId = 0;
                repository.Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }


        }


    
        // The forms IpAddressController calls. The pool is kept in the database: no cloud platform
        // service is called, so the service names are not used.
        public IpAddressDto AddIpAddress(IpAddressDto ipAddressDetails, int apiUserId, string serviceUrl, string serviceUri) => AddIpAddress(ipAddressDetails, false);

        /// <summary>
        /// apiUserId is passed on and recorded as DeletedBy.
        /// </summary>
        public StatusDto DeleteIpAddress(int ipAddressId, int apiUserId, string serviceUrl, string serviceUri) => DeleteIpAddress(ipAddressId, apiUserId);

        /// <summary>
        /// apiUserId is dropped; the search alone decides the result.
        /// </summary>
        public IpAddressesDto GetAllIpAddresses(IpAddressSearchDto searchDetails, int apiUserId) => GetAllIpAddresses(searchDetails);

        /// <summary>
        /// Returns null for a missing id, the same as GetIpAddressDetails.
        /// </summary>
        public IpAddressDto GetIpAdressDetail(int ipAddressId) => GetIpAddressDetails(ipAddressId);

        /// <summary>
        /// apiUserId is not passed on; the customer comes from the DTO's UserId.
        /// </summary>
        public StatusDto AssignUserIpAddress(UserIpAddressDto userIpAddressDto, int apiUserId, string serviceUrl, string serviceUri) => AssignUserIpAddress(userIpAddressDto);

        /// <summary>
        /// apiUserId becomes loggedInUserId, which UnassignIpAddress does not use.
        /// </summary>
        public StatusDto UnassignUserIpAddress(int ipAddressId, int apiUserId, string serviceUrl, string serviceUri) => UnassignIpAddress(ipAddressId, apiUserId);
}
}
