/*
 * Wraps MAC address persistence: each public method opens a unit-of-work scope from Provider, runs
 * one stored-procedure transaction service, and returns a DTO built from the input or from the
 * service result. Adding and single lookup share the same procedure service and differ only in
 * what the MacAddressDto carries. Delete and search each use their own service.
 */
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.DomainModels.Virtualization;
using BRARENEX.Virtualization.Dtos;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Collections.Generic;
using System.Net;

namespace BRARENEX.Workflow.Apis.Transactions
{
  public class MacAddressTransaction : TransactionBase, IMacAddressTransaction
  {
    /// <summary>
    /// Logger and transaction name go straight to TransactionBase; the class sets up no state of
    /// its own.
    /// </summary>
    public MacAddressTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
    {
    }

    /// <summary>The form MacAddressController calls.</summary>
    public MacAddressDto AddMacAddress(MacAddressDto macAddressDetails, int apiUserId = 0)
    {
      return AddMacAddress(macAddressDetails);
    }

    public MacAddressDto GetMacAddressBy(int macAddressId)
    {
      return GetMacAddressDetails(macAddressId);
    }

    public MacAddressDto AddMacAddress(MacAddressDto macAddressDetails)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        unitOfWorkScope.GetTransactionService<Provision_sp_MacAddressTransaction>().Execute<MacAddressDto>(macAddressDetails);
        // The caller's own object is returned, not the value from Execute.
        return macAddressDetails;
      }
    }

    public MacAddressDto GetMacAddressDetails(int macAddressId)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        MacAddressDto macAddressDto = new MacAddressDto();
        // Only Id is set, so the procedure receives a lookup key with every other field left at
        // its default.
        macAddressDto.Id = macAddressId;
        return unitOfWorkScope.GetTransactionService<Provision_sp_MacAddressTransaction>().Execute<MacAddressDto>(macAddressDto);
      }
    }

    public StatusDto DeleteMacAddress(int macAddressId, int apiUserId)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        // The StatusDto from Execute is discarded. The OK status below is built locally whenever
        // Execute returns without throwing.
        unitOfWorkScope.GetTransactionService<Provision_sp_DeleteMacAddressTransaction>().Execute<StatusDto>(new MacAddressDto()
        {
          Id = macAddressId,
          DeletedByUserId = new int?(apiUserId)
        });
        return new StatusDto()
        {
          Code = ((int)HttpStatusCode.OK).ToString(), Success = true
        };
      }
    }

    public MacAddressesDto GetAllMacAddresses(MacAddressSearchDto searchDetails)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        // GetStringXML serializes the search criteria to an XML string, and the procedure returns
        // the matching rows as a list.
        List<MacAddressDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_MacAddresssBySearchCriteriaTransaction>().Execute<string, List<MacAddressDto>>(searchDetails.GetStringXML());
        return new MacAddressesDto()
        {
          MacAddresses = source
        };
      }
    }
  }
}
