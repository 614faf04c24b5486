using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// GetChildOUs is overloaded: one version takes Exchange settings and the other takes an OU
    /// DTO, each with a root OU. GetGroupMembers and GetOrganizationObjects take the domain
    /// controller, root OU and admin credentials as separate strings. GetOrganizationObjects
    /// defaults objName to an empty string and pageSize to 0. DeleteMultipleAdObjects reports
    /// status code 1 for success and 2 for failure.
    /// </summary>
    public interface IActiveDirectoryTransaction
    {
        /// <summary>
        /// This method determines the OUs within a given OU
        /// </summary>
        /// <param name="exchangeSettingsDto">AD credentials</param>
        /// <param name="parentOu">The top-most OU, to be used as starting point</param>
        /// <returns>List of OU paths within the starting OU</returns>
        OrganizationalUnitListDto GetChildOUs(ExchangeSettingsDto exchangeSettingsDto, string parentOu);

        /// <summary>
        /// This method connects to the AD Server using the provided Admin username and password
        /// </summary>
        /// <param name="exchangeSettingsDto"></param>
        /// <returns></returns>
        StatusDto CheckADConnectivity(ExchangeSettingsDto exchangeSettingsDto);

        /// <summary>
        /// This method determines the AD Domain DN
        /// </summary>
        /// <param name="exchangeSettingsDto">AD credentials</param>
        /// <returns>The DN of the Domain</returns>
        StatusDto GetADDomainDN(ExchangeSettingsDto exchangeSettingsDto);

        /// <summary>
        /// This method determines the available OUs within the organization OU.
        /// </summary>
        /// <param name="organizationId"></param>
        /// <param name="ownerId"></param>
        /// <returns></returns>
        OrganizationalUnitListDto GetSubOUs(int organizationId, int ownerId);

        /// <summary>
        /// This method determines the DCs available for a given tenant
        /// </summary>
        /// <param name="adSettingsDto">AD Settings containing AD Credentials</param>
        /// <returns>List of DCs</returns>
        DomainControllerListDto GetDomainControllers(ActiveDirectorySettingsDto adSettingsDto);

        /// <summary>
        /// This method would Add a TrustedActiveDirectory without any ADTrust organizations
        /// </summary>
        /// <param name="activeDirectoryDto">AciceDirectoryDto object, containing the details of AD</param>
        /// <returns>newly created AD object</returns>
        ActiveDirectoryDto AddTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto);

        /// <summary>
        /// This method pushs the incoming request for retrieving list of Trusted AD to the underlying data layer
        /// </summary>
        /// <param name="searchDetails">ActiveDirectorySearchDto object</param>
        /// <returns>ActiveDirectoryListDto, containing list of ActiveDirectoryDto object</returns>
        ActiveDirectoryListDto GetAllTrustedActiveDirectories(ActiveDirectorySearchDto searchDetails);

        /// <summary>
        /// This method pushs the incoming request for retrieving details of Trusted AD object to the underlying data layer
        /// </summary>
        /// <param name="adTrustId">Id of the TrustedAD</param>
        /// <returns>ActiveDirectoryDto, containing list of ActiveDirectoryDto objects</returns>
        ActiveDirectoryDto GetTrustedActiveDirectoryDetails(int adTrustId);

        /// <summary>
        /// This method 
        ///     1- pushes the incoming request for deleting a Trusted AD to the underlying data layer
        /// </summary>
        /// <param name="adTrustId"></param>
        /// <returns></returns>
        StatusDto DeleteTrustedActiveDirectory(int adTrustId);

        /// <summary>
        /// This method pushes the incoming request for retrieving list of Agreed Trust organizations to the underlying data layer
        /// </summary>
        /// <param name="adTrustId">Id of the TrustedAD</param>
        /// <returns>ActiveDirectoryTrustOrganizationListDto, containing list of ActiveDirectoryTrustOrganizationDto objects</returns>
        ActiveDirectoryTrustOrganizationListDto GetActiveDirectoryTrustOrganizations(int adTrustId);

        /// <summary>
        ///This method 
        /// </summary>
        /// <param name="trustOrganizationList"></param>
        /// <returns></returns>
        StatusDto AddRemoveTrustOrganizations(ActiveDirectoryTrustOrganizationListDto trustOrganizationList);

        /// <summary>
        /// This method pushes the incoming request for Editing Trusted active Directory to the underlying data layer and perform other actions required
        /// </summary>
        /// <param name="activeDirectoryDto"></param>
        /// <returns></returns>
        ActiveDirectoryDto EditTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto);

        /// <summary>
        /// This method fetches ous under a given organization 
        /// </summary>
        /// <param name="organizationalUnitDto">OU info containing credentials</param>
        /// <param name="rootOu">OU</param>
        /// <returns>List of OU</returns>
        OrganizationalUnitListDto GetChildOUs(OrganizationalUnitDto organizationalUnitDto, string rootOu);

        /// <summary>
        /// This method fetches ou child objects from the Active Directory
        /// </summary>
        /// <returns></returns>
        OrganizationalUnitListDto GetActiveDirectoryChildOUs(OrganizationalUnitDto organizationalUnitDto);

        /// <summary>
        /// This method fetches group members for a security group
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="rootOu"></param>
        /// <param name="adAdmin"></param>
        /// <param name="adAdminPwd"></param>
        /// <param name="groupName"></param>
        /// <returns></returns>
        AdObjectsListDto GetGroupMembers(string dc, string rootOu, string adAdmin, string adAdminPwd, string groupName);

        /// <summary>
        /// Get Organization Objects
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="rootOu"></param>
        /// <param name="admin"></param>
        /// <param name="password"></param>
        /// <param name="ouPath"></param>
        /// <param name="objectType"></param>
        /// <param name="orgId"></param>
        /// <param name="ApiUserId"></param>
        /// <param name="objName"></param>
        /// <param name="pageSize"></param>
        /// <returns>OrganizationObjectsDto</returns>
        OrganizationObjectsDto GetOrganizationObjects(string dc, string rootOu, string admin, string password, string ouPath, string objectType, int orgId, int ApiUserId, string objName = "", int pageSize = 0);

        /// <summary>
        /// This method updates the Group members for a given security group
        /// </summary>
        /// <param name="organizationId">Organization Id</param>
        /// <param name="groupName">Name of the group</param>
        /// <param name="input">List of members in</param>
        /// <returns>Status Dto</returns>
        StatusDto UpdateGroupMembers(int organizationId, string groupName, AdObjectsListDto input);

        /// <summary>
        /// This method checks whether the list-object-mode is enabled on the server or not
        /// </summary>
        /// <param name="serverSettingsDto">Server Settings Dto</param>
        /// <returns>ListObjectSettingsDto</returns>
        ListObjectSettingsDto IsListObjectModeEnabledOnServer(ExchangeSettingsDto serverSettingsDto);

        /// <summary>
        /// This method is for Multiple AD Object Deletions
        ///
        /// Possible Status Codes:
        /// 1 -> Success
        /// 2 -> Failure
        /// </summary>
        /// <param name="input">AdObjectsDto as input</param>
        /// <returns>Success/Failure message in StatusDto</returns>
        StatusDto DeleteMultipleAdObjects(AdObjectsDto input);

        // The forms in which ActiveDirectoryController calls the transaction.
        OrganizationalUnitListDto GetAllOrganizationalUnits(ActiveDirectorySettingsDto adSettings);

        StatusDto CheckADConnectivity(ActiveDirectorySettingsDto adSettings);

        OrganizationalUnitListDto GetAllChildOrganizationalUnits(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationalUnitDto organizationalUnitDto);

        DomainControllerListDto GetActiveDirectoryDomainControllers(ActiveDirectorySettingsDto adSettings);

        ActiveDirectoryDto AddTrustedActiveDirectory(string displayName, string domainController, ApiUserContext apiUser, int defaultOrgId);

        ActiveDirectoryDto EditTrustedActiveDirectory(int adTrustId, string displayName, string domainController);

        ActiveDirectoryDto GetTrustedActiveDirectoryServerFqdn(int adTrustId);

        StatusDto AddRemoveTrustOrganizations(int adTrustId, IList<ActiveDirectoryTrustOrganizationDto> organizations);

        AdObjectsListDto GetAdGroupMembers(int organizationId, ActiveDirectorySettingsDto adSettings, string groupName);

        StatusDto UpdateADGroupMembers(string groupName, int organizationId, ActiveDirectorySettingsDto adSettings, IList<AdObjectDto> members);

        OrganizationObjectsDto GetADSingleUserDetails(int organizationId, ActiveDirectorySettingsDto adSettings, string name);

        OrganizationObjectsDto GetAdOrganizationObjects(int organizationId, ActiveDirectorySettingsDto adSettings, OrganizationObjectSearchDto input);

        StatusDto DeleteMadObjects(int organizationId, string groupName, int remotePowerShellPort);
    }
}
