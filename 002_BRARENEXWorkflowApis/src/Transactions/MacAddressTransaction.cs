using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace BRARENEX.Workflow.Apis.Transactions
{
  /// <summary>
  /// Records, reads, deletes and searches network hardware addresses, each call in its own
  /// unit-of-work scope.
  /// </summary>
  public class MacAddressTransaction : TransactionBase, IMacAddressTransaction
  {
    public MacAddressTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
    {
    }

    /// <summary>
    /// The caller gets back the same object it passed in, with the id of the stored row.
    /// </summary>
    public MacAddressDto AddMacAddress(MacAddressDto macAddressDetails, int apiUserId = 0)
    {
      using (UnitOfWorkScope unitOfWorkScope = new UnitOfWorkScope())
      {
        var entity = new MacAddress
        {
          MACAddress = macAddressDetails.MACAddress,
          ServerRoleId = macAddressDetails.ServerRoleId,
          ServerId = macAddressDetails.ServerId,
          VirtualMachineId = macAddressDetails.VirtualMachineId,
          OrganizationId = macAddressDetails.OrganizationId
        };
        macAddressDetails.MacAddressId = new UnitOfWork().Repository<MacAddress>().AddOrUpdate(entity);
        unitOfWorkScope.Complete();
        return macAddressDetails;
      }
    }

    public MacAddressDto GetMacAddressDetails(int macAddressId)
    {
      using (UnitOfWorkScope unitOfWorkScope = new UnitOfWorkScope())
      {
        // The lookup is driven by the id alone; a deleted address is not found.
        var entity = new UnitOfWork().Repository<MacAddress>().FirstOrDefault(x => x.Id == macAddressId && !x.IsDeleted);
        unitOfWorkScope.Complete();
        return entity == null ? null : ToDto(entity);
      }
    }

    public MacAddressDto GetMacAddressBy(int macAddressId)
    {
      return GetMacAddressDetails(macAddressId);
    }

    /// <summary>
    /// The success status is built here, so any call that returns without throwing reports OK.
    /// </summary>
    public StatusDto DeleteMacAddress(int macAddressId, int apiUserId = 0)
    {
      using (UnitOfWorkScope unitOfWorkScope = new UnitOfWorkScope())
      {
        // The deleting user's id is kept with the record so the delete is attributed to the API
        // user.
        var repository = new UnitOfWork().Repository<MacAddress>();
        var entity = repository.Get(macAddressId);
        if (entity != null)
        {
          entity.IsDeleted = true;
          entity.DeletedBy = apiUserId;
          repository.Update(entity);
        }
        unitOfWorkScope.Complete();
        return Status(HttpStatusCode.OK, null);
      }
    }

    public MacAddressesDto GetAllMacAddresses(MacAddressSearchDto searchDetails)
    {
      using (UnitOfWorkScope unitOfWorkScope = new UnitOfWorkScope())
      {
        var query = new UnitOfWork().Repository<MacAddress>().Where(x => !x.IsDeleted
          && (searchDetails.VirtualMachineId == 0 || x.VirtualMachineId == searchDetails.VirtualMachineId)
          && (searchDetails.ServerId == 0 || x.ServerId == searchDetails.ServerId)
          && (searchDetails.OrganizationId == null || x.OrganizationId == searchDetails.OrganizationId)).OrderBy(x => x.Id);
        List<MacAddressDto> source = Page(query, searchDetails).ToList().Select(ToDto).ToList();
        var total = query.Count();
        unitOfWorkScope.Complete();
        return new MacAddressesDto()
        {
          MacAddresses = source,
          TotalRecords = total
        };
      }
    }

    private MacAddressDto ToDto(MacAddress entity)
    {
      return new MacAddressDto
      {
        MacAddressId = entity.Id,
        MACAddress = entity.MACAddress,
        ServerRoleId = entity.ServerRoleId,
        ServerId = entity.ServerId,
        VirtualMachineId = entity.VirtualMachineId,
        OrganizationId = entity.OrganizationId,
        IsDeleted = entity.IsDeleted,
        DeletedBy = entity.DeletedBy
      };
    }
  }
}
