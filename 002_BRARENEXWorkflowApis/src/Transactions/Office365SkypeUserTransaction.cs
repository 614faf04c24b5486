/*
 * Manages Skype for Business online users by pairing database lookups with PowerShell calls. Most
 * operations first read the environment options of type 44 inside a unit-of-work scope and pick
 * the admin user name and password out of them by key. They then hand those credentials, with the
 * request, to a static PowerShellTransaction method. GetSkypeUserDetials also redeploys a license
 * through License in a nested scope before querying the user, so License must be assigned before
 * that call. Audio/video settings go only to the database through stored-procedure services, with
 * no PowerShell step.
 */
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.DomainModels.OnPremisesServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Transactions
{
  public class Office365SkypeUserTransaction : TransactionBase, IOffice365SkypeUserTransaction
  {
    /// <summary>
    /// Backing field for License. It stays null until InitializeTransactions or the setter assigns
    /// it, and GetSkypeUserDetials dereferences it.
    /// </summary>
    private ILicenseTransaction license;
    /// <summary>
    /// Backing field for Endpoints, assigned alongside license by InitializeTransactions.
    /// </summary>
    private IEndpointsTransaction endpoints;

    public ILicenseTransaction License
    {
      get { return this.license; }
      set { this.license = value; }
    }

    public IEndpointsTransaction Endpoints
    {
      get { return this.endpoints; }
      set { this.endpoints = value; }
    }

    /// <summary>
    /// Resolves both collaborating transactions from the base class factory. Running it before
    /// GetSkypeUserDetials is what keeps License non-null there.
    /// </summary>
    private void InitializeTransactions()
    {
      this.License = base.TransactionServiceFactory.Create<ILicenseTransaction>();
      this.Endpoints = base.TransactionServiceFactory.Create<IEndpointsTransaction>();
    }

    /// <summary>
    /// Reads the type-44 options in an outer scope. It then redeploys the Skype service package
    /// license in an inner scope that is completed on its own, and fetches the user's online
    /// details through PowerShell with the admin credentials. The outer scope is completed only
    /// after the PowerShell call returns, so an exception there leaves it uncompleted.
    /// </summary>
    public SkypeOnlineUserDetailsDto GetSkypeUserDetials(O365UserDto user)
    {
      using (UnitOfWorkScope unitOfWorkScope1 = this.Provider.GetUnitOfWorkScope())
      {
        // The type-44 options must hold all four keys used below. Each key is matched
        // case-insensitively by upper-casing both sides, so "azureforskypeforbusinessuser" matches
        // too.
        List<EnvironmentOptionsDto> source = unitOfWorkScope1.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
        {
          OptionType = new int?(44)
        });
        using (UnitOfWorkScope unitOfWorkScope2 = this.Provider.GetUnitOfWorkScope())
        {
          // Each FirstOrDefault yields null when its key is absent, and reading OptionValue then
          // throws NullReferenceException. An option whose OptionKey is null throws even earlier,
          // inside ToUpper. Subscription id, tenant, user and password each come from a separate
          // key.
          this.License.RedeployLicense(unitOfWorkScope2, new O365LicenseDto()
          {
            DefaultSubscriptionId = source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessSubscriptionId".ToUpper())).OptionValue,
            AzureADTenant = source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessTenant".ToUpper())).OptionValue,
            AzureADUserCredentialDto = new AzureADAppCredentialDto()
            {
              UserName = source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue,
              Password = source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue
            }
          }, LicensesConstants.O365_SKYPE_SERVICE_PACKAGE_KEY, (List<string>) null);
          // The inner scope is completed before the PowerShell lookup runs, so the license step is
          // finished first.
          unitOfWorkScope2.Complete();
        }
        // The user name and password are looked up again from the same list, under the same null
        // rules as above.
        SkypeOnlineUserDetailsDto onlineSkypeUserDetails = PowerShellTransaction.GetOnlineSkypeUserDetails(user, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
        unitOfWorkScope1.Complete();
        return onlineSkypeUserDetails;
      }
    }

    /// <summary>
    /// Runs the audio/video settings read procedure on the caller's DTO and returns that same
    /// object as the StatusDto. The result of Execute is not used, and Complete is not called.
    /// </summary>
    public StatusDto GetUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        unitOfWorkScope.GetTransactionService<O365_sp_GetO365AudioVideoSettingTransaction>().Execute<SkypeOnlineUserAudioVideoSettingsDto>(userAudioVideoSettingsDto);
        return userAudioVideoSettingsDto;
      }
    }

    public StatusDto UpdateUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        // Create-or-update procedure, followed by Complete. The fixed RECORD_UPDATED/OK status is
        // built only after Execute returns without throwing.
        unitOfWorkScope.GetTransactionService<O365_sp_CreateUpdateO365AudioVideoSettingTransaction>().Execute<SkypeOnlineUserAudioVideoSettingsDto>(userAudioVideoSettingsDto);
        unitOfWorkScope.Complete();
        return new StatusDto()
        {
          MessageKey = "RECORD_UPDATED",
          Status = System.Net.HttpStatusCode.OK
        };
      }
    }

    /// <summary>
    /// Assigns a voice policy. A null DTO skips all work and returns a StatusDto with neither
    /// MessageKey nor Status set, so the absence of an OK status signals that nothing was done.
    /// Otherwise the scope is completed right after the options are read, before the remote call. A
    /// PowerShell failure then propagates as an exception, and the OK status is never set.
    /// </summary>
    public StatusDto AssignVoicePolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          // Same option type 44 read as in GetSkypeUserDetials; only the user and password keys
          // are used here.
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          // PolicyName and UserIdentity pass through unchanged. A missing credential key throws
          // before PowerShell is reached.
          PowerShellTransaction.AssignSkypeForBusinessVoicePolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      // Both paths end here; for null input this is the empty StatusDto created at the start.
      return statusDto;
    }

    /// <summary>
    /// Dial plan variant of AssignVoicePolicyToUser. Null handling, the option read, the early
    /// Complete and the OK status are the same; only the PowerShell method called differs.
    /// </summary>
    public StatusDto AssignDialPlanPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessDialPlanPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Conferencing variant of the same pattern: null input returns an empty status, and OK is set
    /// only after PowerShell returns.
    /// </summary>
    public StatusDto AssignConferencingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessConferencingPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// External access variant of the same pattern: null input returns an empty status, and OK is
    /// set only after PowerShell returns.
    /// </summary>
    public StatusDto AssignExternalAccessPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessExternalAccessPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Archiving variant of the same pattern: null input returns an empty status, and OK is set
    /// only after PowerShell returns.
    /// </summary>
    public StatusDto AssignArchivingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessArchivingPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Location variant of the same pattern: null input returns an empty status, and OK is set only
    /// after PowerShell returns.
    /// </summary>
    public StatusDto AssignLocationPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessLocationPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Client variant of the same pattern: null input returns an empty status, and OK is set only
    /// after PowerShell returns.
    /// </summary>
    public StatusDto AssignClientPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessClientPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Mobility variant of the same pattern: null input returns an empty status, and OK is set only
    /// after PowerShell returns.
    /// </summary>
    public StatusDto AssignMobilityPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto)
    {
      StatusDto statusDto = new StatusDto();
      if (userPolicyDto != null)
      {
        using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
        {
          List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
          {
            OptionType = new int?(44)
          });
          unitOfWorkScope.Complete();
          PowerShellTransaction.AssignSkypeForBusinessMobilityPolicyToUser(userPolicyDto.PolicyName, userPolicyDto.UserIdentity, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
          statusDto.MessageKey = "RECORD_UPDATED";
          statusDto.Status = System.Net.HttpStatusCode.OK;
        }
      }
      return statusDto;
    }

    /// <summary>
    /// Returns the PowerShell result directly, with no StatusDto wrapping. Unlike the Assign
    /// methods, it has no null check on userPolicy, which is handed to PowerShellTransaction as is.
    /// </summary>
    public SkypeOnlineUserPoliciesListDto GetSkypeOnlineUserPolicies(SkypeOnlineUserPolicyDto userPolicy)
    {
      using (UnitOfWorkScope unitOfWorkScope = this.Provider.GetUnitOfWorkScope())
      {
        List<EnvironmentOptionsDto> source = unitOfWorkScope.GetTransactionService<Provision_sp_GetEnvironmentOptionsTransaction>().Execute<EnvironmentOptionsDto, List<EnvironmentOptionsDto>>(new EnvironmentOptionsDto()
        {
          OptionType = new int?(44)
        });
        unitOfWorkScope.Complete();
        // Complete has already run, so the database scope is finished before the remote query
        // starts.
        return PowerShellTransaction.GetOnlineSkypeUserPolicies(userPolicy, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessUser".ToUpper())).OptionValue, source.FirstOrDefault<EnvironmentOptionsDto>((Func<EnvironmentOptionsDto, bool>) (a => a.OptionKey.ToUpper() == "AzureForSkypeForBusinessPassword".ToUpper())).OptionValue);
      }
    }
  }
}
