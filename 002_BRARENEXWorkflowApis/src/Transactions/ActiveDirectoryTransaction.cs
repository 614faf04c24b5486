/*
 * Serves Active Directory operations for the workflow APIs: checking that domain controllers
 * answer and accept a bind, listing organizational units directly or across domains, storing
 * trusted directory records and their organization links, and listing, deleting and grouping
 * directory objects. Directory work binds DirectoryEntry objects to paths built from a controller,
 * an optional LDAP prefix and an OU path. Database work runs inside a UnitOfWorkScope through
 * datastores built on its Entities. The OU listing entry points route through
 * GetCrossDomainChildOUs to the private three-argument GetActiveDirectoryChildOUs.
 * DeleteMultipleAdObjects draws controller details from GetSubOUs and rechecks its work through
 * GetOrganizationObjects.
 */
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Logging;
using System.DirectoryServices;
using BRARENEX.Common.Constants;
using System.Configuration;
using System.Web.Script.Serialization;
using System.Text.RegularExpressions;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Organization;
using System.Net.NetworkInformation;
using BRARENEX.Common.Models;

namespace BRARENEX.Workflow.Apis.Transactions
{
    using Constants = BRARENEX.Common.Constants;

    public partial class ActiveDirectoryTransaction : TransactionBase, IActiveDirectoryTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// The new list is replaced by the GetActiveDirectoryChildOUs result for the configured AD
        /// OU path and parentOu; no other setting of the dto is read.
        /// </summary>
        public OrganizationalUnitListDto GetChildOUs(ExchangeSettingsDto exchangeSettingsDto, string parentOu)
        {
            var ouList = new OrganizationalUnitListDto();

            ouList = GetActiveDirectoryChildOUs(exchangeSettingsDto.AdOUPath, parentOu);

            return ouList;
        }

        /// <summary>
        /// Two checks run in order: a failed ping gives the unreachable error, a reachable host
        /// whose bound path Helper.DoesPathExists rejects gives the credentials error, and only
        /// both passing gives success. ADDomainController is the ping target and the start of the
        /// bind path, and the credentials go to DirectoryEntry as they are in the dto. Ping.Send
        /// throws, rather than returning a failed status, for a null, empty or unresolvable host
        /// name, and nothing here catches that.
        /// </summary>
        public StatusDto CheckADConnectivity(ExchangeSettingsDto exchangeSettingsDto)
        {
            Ping pingSender = new Ping();
            PingReply reply = pingSender.Send(exchangeSettingsDto.ADDomainController);
            if (reply.Status == IPStatus.Success)
            {
                DirectoryEntry dirEntry = new DirectoryEntry(exchangeSettingsDto.ADDomainController + "/" + exchangeSettingsDto.AdOUPath,
                                            exchangeSettingsDto.ADAdministrator, exchangeSettingsDto.ADAdministratorPassword);

                if (Helper.DoesPathExists(dirEntry))
                {
                    return GetDefaultSuccessMessage("Active Directory connection established successfully");
                }
                else
                {
                    return GetDefaultErrorMessage("Please check the active directory credentials");
                }
            }
            else
            {
                return GetDefaultErrorMessage("Active directory server is not reachable");
            }
        }

        public StatusDto GetADDomainDN(ExchangeSettingsDto exchangeSettingsDto)
        {
            StatusDto status = new StatusDto();
            DirectoryEntry dirEntry = new DirectoryEntry(exchangeSettingsDto.ADDomainController + "/" + exchangeSettingsDto.AdOUPath,
                                _Utilities.DecryptString(exchangeSettingsDto.ADAdministrator),
                                _Utilities.DecryptString(exchangeSettingsDto.ADAdministratorPassword));


            do
            {
                if (dirEntry.Parent.Name.ToLower().StartsWith("dc="))
                {
                    status.Message = dirEntry.Parent.Path.Split(new[] { "//" }, StringSplitOptions.None)[1];
                    break;
                }
                else
                    dirEntry = dirEntry.Parent;
            }
            while (dirEntry != null);

            return status;
        }

        /// <summary>
        /// Only the first record from GetTrustedActiveDirectoryDetails(ownerId) is used; its
        /// RootOuPath is listed and the result tagged with ownerId, while with no record the empty
        /// list comes back untagged. GetOrganizationObjects and DeleteMultipleAdObjects read
        /// DomainControllerConfiguredOu from this result to find a controller.
        /// </summary>
        public OrganizationalUnitListDto GetSubOUs(int organizationId, int ownerId)
        {
            var ouList = new OrganizationalUnitListDto();

            var adList = GetTrustedActiveDirectoryDetails(ownerId);
            if (adList != null && adList.TrustedActiveDirectoryList.Count > 0)
            {
                ExchangeSettingsDto exchandeSettings = new ExchangeSettingsDto();
                exchandeSettings.ADAdministrator = _Utilities.DecryptString(adList.TrustedActiveDirectoryList[0].ActiveDirectoryAdmin);
                exchandeSettings.ADAdministratorPassword = _Utilities.DecryptString(adList.TrustedActiveDirectoryList[0].ActiveDirectoryPassword);
                exchandeSettings.ADDomainController = adList.TrustedActiveDirectoryList[0].DomainController;
                exchandeSettings.AdOUPath = adList.TrustedActiveDirectoryList[0].RootOuPath;
                ouList = GetActiveDirectoryChildOUs(exchandeSettings.AdOUPath);
                ouList.TrustedActiveDirectoryId = ownerId;
            }

            return ouList;
        }

        /// <summary>
        /// Every address in DomainControllers gets one entry, reachable or not;
        /// IsDomainControllerAccessible is true only when the ping succeeds and
        /// Helper.DoesPathExists accepts the bind. An empty input returns an empty result with
        /// neither id set.
        /// </summary>
        public DomainControllerListDto GetDomainControllers(ActiveDirectorySettingsDto adSettingsDto)
        {
            DomainControllerListDto dcList = new DomainControllerListDto();
            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                foreach (var item in adSettingsDto.DomainControllers)
                {
                    var isDcAccessible = false;
                    Ping pingSender = new Ping();
                    PingReply reply = pingSender.Send(item);
                    // retrieveSsl picks the LDAP prefix here and also SecureSocketsLayer over
                    // Secure authentication at the bind below.
                    var ldapOUPath = $"{GetLdapPrefix(item, adSettingsDto.retrieveSsl)}/{adSettingsDto.RootOuPath}";

                    if (reply.Status == IPStatus.Success)
                    {
                        DirectoryEntry dirEntry = new DirectoryEntry(ldapOUPath, _Utilities.DecryptString(adSettingsDto.AdminUserName),
                        _Utilities.DecryptString(adSettingsDto.AdminUserPassword), adSettingsDto.retrieveSsl ? AuthenticationTypes.SecureSocketsLayer : AuthenticationTypes.Secure);
                        if (Helper.DoesPathExists(dirEntry))
                        {
                            isDcAccessible = true;
                        }
                    }

                    dcList.DomainControllerList.Add(new DomainControllerDto()
                    {
                        DomainControllerPath = item,
                        IsDomainControllerAccessible = isDcAccessible
                    });
                    // A non-zero trust id marks the list as a trusted directory's; otherwise the
                    // group policy configuration id is copied. Each pass repeats the same
                    // assignment.
                    if (adSettingsDto.ActiveDirectoryTrustId != 0)
                        dcList.TrustedActiveDirectoryId = adSettingsDto.ActiveDirectoryTrustId;
                    else
                        dcList.GroupPolicyObjId = adSettingsDto.GroupPolicyConfigurationId;

                }
            }

            return dcList;
        }


        /// <summary>
        /// With configured controllers on the dto the cross-domain route is taken; otherwise, a
        /// null dto included, ouPath goes to the single-argument GetActiveDirectoryChildOUs. Any
        /// exception becomes an error Status on the list, so callers get a result object instead of
        /// an exception.
        /// </summary>
        public OrganizationalUnitListDto GetChildOUs(OrganizationalUnitDto organizationalUnitDto, string ouPath)
        {
            var ouList = new OrganizationalUnitListDto();
            string localDC = string.Empty;

            try
            {
                if ((organizationalUnitDto != null) && (organizationalUnitDto.DomainControllerConfiguredOu != null) && (organizationalUnitDto.DomainControllerConfiguredOu.Count > 0))
                {
                    ouList = GetCrossDomainChildOUs(organizationalUnitDto, ouPath, localDC);
                }
                else
                {
                    ouList = GetActiveDirectoryChildOUs(ouPath);
                }

            }
            catch (Exception ex)
            {
                ouList.Status = GetDefaultErrorMessage(ex.Message.ToString());
            }

            return ouList;
        }

        /// <summary>
        /// The matched controller only gates the listing: without an accessible one related to dC,
        /// an empty list with no OrganizationalUnitPath returns. The first test lowercases only the
        /// controller path and the reverse test is case-sensitive, so dC "DC01.corp.local" fails
        /// the first against "DC01.corp.local" and passes the second. An empty dC matches the first
        /// accessible controller, since every string contains the empty string.
        /// </summary>
        private OrganizationalUnitListDto GetActiveDirectoryChildOUs(OrganizationalUnitDto organizationalUnitDto, string ouPath, string dC)
        {
            var ouList = new OrganizationalUnitListDto();
            var organizationalUnitDomainControllerDto = organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault(c => c.IsDomainControllerAccessible && (c.DomainControllerPath.ToLower().Contains(dC) || dC.Contains(c.DomainControllerPath)));
            if (organizationalUnitDomainControllerDto != null)
            {
                var directoryEntry = new DirectoryEntry(string.Concat("LDAP://", ouPath), _Utilities.DecryptString(organizationalUnitDto.AdminUserName), _Utilities.DecryptString(organizationalUnitDto.AdminUserPassword), organizationalUnitDto.IsUseSSLConfigured ? AuthenticationTypes.SecureSocketsLayer : AuthenticationTypes.Secure);

                foreach (DirectoryEntry child in directoryEntry.Children)
                {
                    // Only children whose schema class is organizationalUnit are counted, and each
                    // one adds an entry with its name and distinguished name to the list.
                    if (child.SchemaClassName == "organizationalUnit")
                        ouList.OUList.Add(new OrganizationalUnitDto { Name = child.Properties["ou"].Value.ToString(), OuPath = child.Properties["distinguishedName"].Value.ToString() });
                }

                // OrganizationalUnitPath is set only when Helper.DoesOuPathExist accepts the
                // entry, so it can stay empty even after children were listed.
                if (Helper.DoesOuPathExist(directoryEntry))
                {
                    ouList.OrganizationalUnitPath = ouPath;
                }
            }

            return ouList;
        }

        /// <summary>
        /// Rewrites an OU path naming a controller of a configured domain so it is read through the
        /// first configured controller instead; domains are group 1 of ExtractDomainRegex on each
        /// controller path and on ouPath. Both callers ensure the controller list is non-empty.
        /// localDC always resolves to the first configured controller, since its domain equals
        /// itself, and the three-argument GetActiveDirectoryChildOUs picks it by containment when
        /// it is accessible. OrganizationalUnitPath is reset to the caller's ouPath, so callers see
        /// the original path, not the rewritten one.
        /// </summary>
        private OrganizationalUnitListDto GetCrossDomainChildOUs(OrganizationalUnitDto organizationalUnitDto, string ouPath, string localDC)
        {
            var ouList = new OrganizationalUnitListDto();
            string remoteDC = string.Empty;

            List<string> replaceableDomains = organizationalUnitDto.DomainControllerConfiguredOu.Select(c => Regex.Match(c.DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value).ToList();

            var targetDomain = Regex.Match(ouPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value;
            if (replaceableDomains.Contains(targetDomain))
            {
                // The Contains check above guarantees a controller with the target domain exists,
                // so this lookup finds one.
                remoteDC = organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault(d => Regex.Match(d.DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value == targetDomain).DomainControllerPath;
                localDC = organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault(d => Regex.Match(d.DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value == Regex.Match(organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault().DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value).DomainControllerPath;
                // Every case-insensitive occurrence of remoteDC in ouPath becomes localDC; with
                // configured controllers dcA then dcB and ouPath "dcB/OU=Team", the read path is
                // "dcA/OU=Team".
                string tempOuPath = new Regex(remoteDC, RegexOptions.Compiled | RegexOptions.IgnoreCase).Replace(ouPath, localDC);
                ouList = GetActiveDirectoryChildOUs(organizationalUnitDto, tempOuPath, localDC);
                ouList.OrganizationalUnitPath = ouPath;
            }
            else
            {
                // When the domain is not configured, the path is used unchanged, read through the
                // local controller found as above.
                remoteDC = ouPath;
                localDC = organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault(d => Regex.Match(d.DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value == Regex.Match(organizationalUnitDto.DomainControllerConfiguredOu.FirstOrDefault().DomainControllerPath, Constants.Constants.Regex.ExtractDomainRegex).Groups[1].Value).DomainControllerPath;
                string tempOuPath = ouPath;
                ouList = GetActiveDirectoryChildOUs(organizationalUnitDto, tempOuPath, localDC);
                ouList.OrganizationalUnitPath = ouPath;
            }

            return ouList;
        }

        /// <summary>
        /// Same routing as GetChildOUs, but the path is the dto's own OrganizationalUnitPath;
        /// errors from either route come back as an error Status.
        /// </summary>
        public OrganizationalUnitListDto GetActiveDirectoryChildOUs(OrganizationalUnitDto organizationalUnitDto)
        {
            var ouList = new OrganizationalUnitListDto();
            string localDC = string.Empty;

            try
            {
                if ((organizationalUnitDto != null) && (organizationalUnitDto.DomainControllerConfiguredOu != null) && (organizationalUnitDto.DomainControllerConfiguredOu.Count > 0))
                {
                    ouList = GetCrossDomainChildOUs(organizationalUnitDto, organizationalUnitDto.OrganizationalUnitPath, localDC);

                }
                else
                {
                    ouList = GetActiveDirectoryChildOUs(organizationalUnitDto.OrganizationalUnitPath);
                }

            }
            catch (Exception ex)
            {
                ouList.Status = GetDefaultErrorMessage(ex.Message.ToString());
            }

            return ouList;
        }

        #region Trusted AD


        /// <summary>
        /// The error status is preset and turned to success only when the datastore returns true,
        /// so false leaves the error on the returned dto, the same instance passed in.
        /// EditTrustedActiveDirectory follows this pattern.
        /// </summary>
        public ActiveDirectoryDto AddTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            var status = default(bool);
            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                activeDirectoryDto.Status = GetDefaultErrorMessage();
                status = new ActiveDirectoryDatastore(Entities).AddTrustedActiveDirectory(activeDirectoryDto);
                if (status == true)
                    activeDirectoryDto.Status = GetDefaultSuccessMessage();
            }

            return activeDirectoryDto;
        }

        public ActiveDirectoryDto EditTrustedActiveDirectory(ActiveDirectoryDto activeDirectoryDto)
        {
            var status = false;
            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                activeDirectoryDto.Status = GetDefaultErrorMessage();
                status = new ActiveDirectoryDatastore(Entities).EditTrustedActiveDirectory(activeDirectoryDto);
                if (status == true)
                    activeDirectoryDto.Status = GetDefaultSuccessMessage();
            }

            return activeDirectoryDto;
        }

        /// <summary>
        /// Each trusted directory gets its group policy configuration id: first the configuration
        /// owned by the trust id, and when none matches (FirstOrDefault yields 0) the one whose
        /// trimmed prefix, "-" and the record's DomainName equal RootOuPath without its first three
        /// characters.
        /// </summary>
        public ActiveDirectoryListDto GetAllTrustedActiveDirectories(ActiveDirectorySearchDto searchDetails)
        {
            var activeDirectoryList = new ActiveDirectoryListDto();
            var gpoList = new GroupPolicyConfigurationListDto();
            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                activeDirectoryList = new ActiveDirectoryDatastore(Entities).GetAllTrustedActiveDirectories(searchDetails);

                //Update GPO Owner Name
                gpoList = new ActiveDirectoryDatastore(Entities).GetGroupPolicyOwnerNames(ApplicationConstants.GroupPolicyApiGroup);
                foreach (var item in activeDirectoryList.TrustedActiveDirectoryList)
                {
                    item.GroupPolicyObjId = gpoList.GroupPolcyConfigurationList.Where(c => c.GroupPolicyOwnerId == item.TrustedActiveDirectoryId)
                                                                .Select(a => a.GroupPolicyConfigurationId).FirstOrDefault();
                    if (item.GroupPolicyObjId == 0)
                    {
                        // For example, RootOuPath "OU=Sales-corp.local" drops to
                        // "Sales-corp.local", matching prefix "Sales " when DomainName is
                        // "corp.local". With no match either way the id stays 0.
                        item.GroupPolicyObjId = gpoList.GroupPolcyConfigurationList.Where(c => string.Concat(c.GroupPolicyPrefix.Trim(), "-", item.DomainName) == item.RootOuPath.Substring(3))
                                .Select(a => a.GroupPolicyConfigurationId).FirstOrDefault();
                    }
                }
            }

            return activeDirectoryList;
        }

        /// <summary>
        /// The preset error belongs to an object the datastore result replaces, so a found record
        /// carries success and a null result is returned as null.
        /// </summary>
        public ActiveDirectoryDto GetTrustedActiveDirectoryDetails(int adTrustId)
        {
            var activeDirectoryObj = new ActiveDirectoryDto();

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                activeDirectoryObj.Status = GetDefaultErrorMessage();
                activeDirectoryObj = new ActiveDirectoryDatastore(Entities).GetTrustedActiveDirectoryDetails(adTrustId);
                if (null != activeDirectoryObj)
                {
                    activeDirectoryObj.Status = GetDefaultSuccessMessage();
                }
            }



            return activeDirectoryObj;
        }

        /// <summary>
        /// Managed information for the trust is fetched and its data protection made inactive
        /// before the trust is deleted. Those statuses are overwritten, so the result reports only
        /// whether DeleteTrustedActiveDirectory returned true. The app type comes from the
        /// OnboardingGpoAppType setting and is null when absent.
        /// </summary>
        public StatusDto DeleteTrustedActiveDirectory(int adTrustId)
        {
            var status = false;
            var statusDto = new StatusDto();
            string gpoAppTypeGuid = ConfigurationManager.AppSettings[ApplicationConstants.OnboardingGpoAppType];

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {

                //Dataprotection
                var retrieveAdStatus = new ActiveDirectoryDatastore(Entities).RetriveManagedInformation(adTrustId, ApplicationConstants.ActiveDirectoryApiGroup, gpoAppTypeGuid);

                statusDto = retrieveAdStatus.Status;
                if (retrieveAdStatus.ActiveDirectoryList.Count > 0)
                {
                    statusDto = new ActiveDirectoryDatastore(Entities).MakeDataProtectionInactive(retrieveAdStatus.ActiveDirectoryList, statusDto);
                }

                status = new ActiveDirectoryDatastore(Entities).DeleteTrustedActiveDirectory(adTrustId);
                if (status == true)
                    statusDto = GetDefaultSuccessMessage();
                else
                    statusDto = GetDefaultErrorMessage();
            }

            return statusDto;
        }
        #endregion

        #region AD-Trust-Organization

        /// <summary>
        /// Links are read only when the trust has group policy configurations for the Active
        /// Directory API group. Each link's GroupPolicyDefinitionId is the configuration its
        /// organization owns, and First throws if an organization has none. Status becomes success
        /// only for a non-empty list.
        /// </summary>
        public ActiveDirectoryTrustOrganizationListDto GetActiveDirectoryTrustOrganizations(int adTrustId)
        {
            var activeDirectoryTrustOrganizationDtoList = new ActiveDirectoryTrustOrganizationListDto();
            var GPOList = new List<GroupPolicyConfigurationDto>();
            var activeDirectoryGpoOWnerList = new List<int>();

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                GPOList = new ActiveDirectoryDatastore(Entities).GetGroupPolicyConfigurationsByGPOwners(ApplicationConstants.ActiveDirectoryApiGroup, adTrustId).ToList();

                if (GPOList.Count>0)//for Trusted AD
                {
                    activeDirectoryGpoOWnerList = GPOList.Select(t => t.GroupPolicyOwnerId).ToList();
                    activeDirectoryTrustOrganizationDtoList = new ActiveDirectoryDatastore(Entities).GetActiveDirectoryTrustOrganizations(activeDirectoryGpoOWnerList, adTrustId);

                    foreach (var item in activeDirectoryTrustOrganizationDtoList.ActiveDirectoryTrustOrganizationList)
                    {
                        item.GroupPolicyDefinitionId = GPOList.First(a => a.GroupPolicyOwnerId == item.OrganizationId).GroupPolicyConfigurationId;
                    }
                }

                if (activeDirectoryTrustOrganizationDtoList.ActiveDirectoryTrustOrganizationList.Count > 0)
                {
                    activeDirectoryTrustOrganizationDtoList.Status = GetDefaultSuccessMessage();
                }

            }

            return activeDirectoryTrustOrganizationDtoList;
        }

        /// <summary>
        /// Synchronises a trust's organization links with the request: ids only requested are
        /// added, ids only stored are deleted, and each change is audited through the onboarding
        /// transaction with WPF as source. The returned status is from the add step, which always
        /// runs.
        /// </summary>
        public StatusDto AddRemoveTrustOrganizations(ActiveDirectoryTrustOrganizationListDto trustOrganizationList)
        {
            List<ActiveDirectoryTrustOrganizationDto> activeDirectoryTrustOrganizationList = new List<ActiveDirectoryTrustOrganizationDto>();
            ActiveDirectoryTrustOrganizationListDto activeDirectoryTrustOrganizationListDto = new ActiveDirectoryTrustOrganizationListDto();
            StatusDto manageAdOrganizationTrustStatus = new StatusDto();
            AuditAddDto auditData = new AuditAddDto();

            // Existing links are loaded whenever a request is given, an empty list included.
            if (trustOrganizationList != null && trustOrganizationList.ActiveDirectoryTrustOrganizationList != null)
            {
                using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
                {
                    activeDirectoryTrustOrganizationListDto = GetActiveDirectoryTrustOrganizations(trustOrganizationList.TrustedActiveDirectoryId);
                }
            }

            List<int> addedRecords = new List<int>();

            if (activeDirectoryTrustOrganizationListDto != null && activeDirectoryTrustOrganizationListDto.ActiveDirectoryTrustOrganizationList != null && activeDirectoryTrustOrganizationListDto.ActiveDirectoryTrustOrganizationList.Count > 0
                && trustOrganizationList != null && trustOrganizationList.ActiveDirectoryTrustOrganizationList != null)
            {
                // With stored ids {1, 2, 3} and requested {2, 3, 4}, addedRecords is {4} and
                // deleteRecords {1}; Except also drops duplicates.
                addedRecords = trustOrganizationList.ActiveDirectoryTrustOrganizationList.Select(x => x.OrganizationId).Except(activeDirectoryTrustOrganizationListDto.ActiveDirectoryTrustOrganizationList.Select(x => x.OrganizationId)).ToList();

                List<int> deleteRecords = activeDirectoryTrustOrganizationListDto.ActiveDirectoryTrustOrganizationList.Select(x => x.OrganizationId).Except(trustOrganizationList.ActiveDirectoryTrustOrganizationList.Select(x => x.OrganizationId)).ToList();
                if (deleteRecords.Count() > 0)
                {
                    using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
                    {
                        manageAdOrganizationTrustStatus = new ActiveDirectoryDatastore(Entities).DeleteOrganizationFromAdTrust(deleteRecords, trustOrganizationList.TrustedActiveDirectoryId);
                    }

                    OrganizationalUnitListDto organizationalUnitListDto = new OrganizationalUnitListDto();
                    IOnboardingTransaction onBoardingTransaction = _TransactionFactory.GetTransaction<IOnboardingTransaction>();
                    AuditLinkDataDto auditLinkDataDto = new AuditLinkDataDto();
                    auditLinkDataDto.AuditFlowSource = DataAuditFlowSourceConstants.WPF;
                    auditLinkDataDto.TrustedADId = trustOrganizationList.TrustedActiveDirectoryId;

                    organizationalUnitListDto.ManageAdOrganizationTrustAuditData = auditLinkDataDto;
                    using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
                    {
                        onBoardingTransaction.AssignAdTrustToOrganizationAudit(organizationalUnitListDto, deleteRecords);
                    }
                }
            }
            else if (trustOrganizationList.ActiveDirectoryTrustOrganizationList.Count() > 0)
            {
                addedRecords = trustOrganizationList.ActiveDirectoryTrustOrganizationList.Select(x => x.OrganizationId).ToList();
            }

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                foreach (int newRecordOrgId in addedRecords)
                {
                    // Each new id maps to the first request entry carrying it, so the datastore
                    // receives the full requested details.
                    activeDirectoryTrustOrganizationList.Add(trustOrganizationList.ActiveDirectoryTrustOrganizationList.First(a => a.OrganizationId == newRecordOrgId));
                }

                // Runs even when addedRecords is empty, and its status replaces the delete step's.
                manageAdOrganizationTrustStatus = new ActiveDirectoryDatastore(Entities).AddOrganizationToAdTrust(activeDirectoryTrustOrganizationList, trustOrganizationList.TrustedActiveDirectoryId);
            }

            OrganizationalUnitListDto listDto = new OrganizationalUnitListDto();
            IOnboardingTransaction transaction = _TransactionFactory.GetTransaction<IOnboardingTransaction>();
            AuditLinkDataDto linkDataDto = new AuditLinkDataDto();
            linkDataDto.AuditFlowSource = DataAuditFlowSourceConstants.WPF;
            linkDataDto.TrustedADId = trustOrganizationList.TrustedActiveDirectoryId;

            listDto.ManageAdOrganizationTrustAuditData = linkDataDto;
            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                // Added links are audited like deleted ones, also when none were added.
                transaction.AssignAdTrustToOrganizationAudit(listDto, addedRecords);
            }

            return manageAdOrganizationTrustStatus;

        }

        #endregion

        /// <summary>
        /// Lists directory objects of one type under an organization's OU path. ouPath must contain
        /// SubOUSplitPattern, since the text before it is kept as subOU and an IndexOf of -1 makes
        /// Substring throw. With managed information enabled for the Active Directory API group the
        /// trust GPO type is used and the sub-OU part appended; otherwise the default GPO type is
        /// used, "/{objectType}s" appended and a child-count limit applies.
        /// </summary>
        public OrganizationObjectsDto GetOrganizationObjects(string dc, string rootOu, string admin, string password, string ouPath, string objectType, int orgId, int ApiUserId, string objName = "", int pageSize = 0)
        {
            var result = new OrganizationObjectsDto();
            var subOU = ouPath.Substring(0, ouPath.IndexOf(ApplicationConstants.SubOUSplitPattern));

            ouPath = $"{RetrieveSecuredDataProperty(ouPath, ApplicationConstants.OnboardingGpoAppType)}";

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                ApiConfiguration ApiConfiguration = new AdminDatastore(Entities).GetApiConfiguration(ApplicationConstants.ActiveDirectoryApiGroup);
                if (ApiConfiguration != null && ApiConfiguration.IsManagedInformationEnabled == true)
                {
                    ouPath = AdOuPathExtractManagedObject(ouPath, objectType + "s", (int)GpoType.TrustGpo, ApiUserId);
                    OrganizationalUnitListDto subOuListDto = GetSubOUs(orgId, ApiUserId);
                    // Needs the GetSubOUs result to hold at least one configured controller.
                    var value = subOuListDto.DomainControllerConfiguredOu.FirstOrDefault().DomainControllerPath;
                    var subOuPath = subOuListDto.OrganizationalUnitPath;
                    if (subOuPath != null)
                        value += "/" + subOuPath;

                    subOU = subOU.Replace(value, "");
                    if (!string.IsNullOrEmpty(subOU))
                    {
                        subOU = subOU.Replace("LDAP://", "");
                        if (subOU.StartsWith("/"))
                            subOU = subOU.TrimStart('/');

                        ouPath = ouPath + "/" + subOU;
                    }
                }
                else
                {
                    ouPath = AdOuPathExtractManagedObject(ouPath, objectType + "s", (int)GpoType.DefaultGpo, ApiUserId);
                    ouPath = $"{ouPath}/{objectType}s";
                    //if Limit Exceeds show red V = 30,when unmanaged
                    Int32.TryParse(ConfigurationManager.AppSettings["ObjectAddUserLimit"], out int limitExceedNoOfObjects);

                    ///Default or Unmanaged - Get No of Children's present in OU
                    if (!string.IsNullOrEmpty(dc))
                    {
                        // The count uses dc, admin and password as passed, before the decryption
                        // attempt below.
                        result.NoOfObjectChildExists = Helper.GetPresentChildOUCount(ouPath, dc, admin, password);
                    }

                    // A missing or non-numeric ObjectAddUserLimit leaves the limit 0, so any
                    // counted child exceeds it; the early result carries only the count. Without
                    // dc the count stays 0.
                    if (result.NoOfObjectChildExists > limitExceedNoOfObjects)
                    {
                        return result;
                    }
                }
            }

            var decryptDC = dc;
            var decryptAdmin = admin;
            var decryptPwd = password;

            // Values are decrypted in turn and the first exception silently stops the rest: if the
            // admin name fails all three stay as passed, if the password fails only the admin name
            // is decrypted.
            try
            {
                decryptAdmin = _Utilities.DecryptString(admin);
                decryptPwd = _Utilities.DecryptString(password);
                decryptDC = _Utilities.DecryptString(dc);
            }
            catch
            {

            }

            ActiveDirectoryDto activeDirectoryInfo = Helper.GetActiveDirectoryPathForDomains(new DirectoryEntry(ouPath, decryptAdmin, decryptPwd));

            if ((activeDirectoryInfo.Status != null) && (activeDirectoryInfo.Status.IsError == true))
            {
                result.Status = activeDirectoryInfo.Status;
                return result;
            }

            if (!string.IsNullOrEmpty(dc))
            {
                activeDirectoryInfo = Helper.GetSingleActiveDirectoryObjects(new DirectoryEntry(ouPath, decryptAdmin, decryptPwd), objectType, objName, pageSize);
            }
            else
            {
                activeDirectoryInfo = Helper.GetSingleLDAPActiveDirectoryObjects(new DirectoryEntry(ouPath, decryptAdmin, decryptPwd), objectType, objName, pageSize);
            }

            ApplicationConstants.GetAttributeValues(activeDirectoryInfo.AdObjectsList);

            // An empty list is never reported as an error, which relies on the reader returning a
            // non-null Status; SubErrorCode is 1 on every result reaching this point.
            if ((activeDirectoryInfo.AdObjectsList.Count() == 0))
            {
                activeDirectoryInfo.Status.IsError = false;
            }

            result.NoOfObjectChildExists = activeDirectoryInfo.AdObjectsList.Count();
            result.Objects = activeDirectoryInfo.AdObjectsList;
            result.Status = activeDirectoryInfo.Status;
            result.Status.SubErrorCode = 1;
            return result;
        }

        #region Delete Objects
        /// <summary>
        /// Returns the status of the last delete call, so earlier failures are overwritten; the
        /// managed flag is read once per batch. For each object, the single-object
        /// DeleteMultipleAdObjects overload runs, then GetOrganizationObjects lists that type at
        /// the object's OU path and a remaining object triggers one more delete.
        /// </summary>
        public StatusDto DeleteMultipleAdObjects(AdObjectsDto input)
        {
            StatusDto status = GetDefaultSuccessMessage();
            ApiConfiguration apiGpoConfiguration = new ApiConfiguration();
            bool isManagedInformation = false;
            string objectType = string.Empty;

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                apiGpoConfiguration = new AdminDatastore(Entities).GetApiConfiguration(ApplicationConstants.ActiveDirectoryApiGroup);
            }
            if (apiGpoConfiguration != null && apiGpoConfiguration.IsManagedInformationEnabled)
            {
                isManagedInformation = apiGpoConfiguration.IsManagedInformationEnabled;
            }

            foreach (var item in input.Objects)
            {
                var result = new OrganizationObjectsDto();

                //if dc is empty then delete request is from OnboardingManager
                if (string.IsNullOrEmpty(item.DomainControllerAddress) || string.IsNullOrEmpty(item.DomainControllerAdmin) || string.IsNullOrEmpty(item.DomainControllerAdminPassword))
                {
                    // All three controller values are replaced together when any is missing, and
                    // stay missing if no configured controller is found.
                    var dcList = GetSubOUs(input.OrgId, input.ApiUserId);
                    if (dcList.DomainControllerConfiguredOu != null && dcList.DomainControllerConfiguredOu.Count > 0)
                    {
                        item.DomainControllerAddress = dcList.DomainControllerConfiguredOu.FirstOrDefault().DomainControllerPath;
                        item.DomainControllerAdmin = dcList.DomainControllerConfiguredOu.FirstOrDefault().AdminUserName;
                        item.DomainControllerAdminPassword = dcList.DomainControllerConfiguredOu.FirstOrDefault().AdminUserPassword;
                    }
                }

                objectType = ApplicationConstants.ObjectTypes[((AdObjectType)item.ObjectTypeId)];

                Subnet subnetObj = new Subnet();
                // Site links are read before the delete, while the subnet still exists, for the
                // clean-up pass below.
                if ((AdObjectType)item.ObjectTypeId == AdObjectType.Subnet)
                {
                    subnetObj.SiteLink = Helper.GetSubnetDetails(item.DistinguishedName, _Utilities.DecryptString(item.DomainControllerAdmin), _Utilities.DecryptString(item.DomainControllerAdminPassword));
                }

                status = DeleteMultipleAdObjects(item, item.DomainControllerAddress, isManagedInformation, objectType, input.OrgId, input.ApiUserId);

                // Delete object from destination LDAP
                result = GetOrganizationObjects(item.DomainControllerAddress, item.RootOu, item.DomainControllerAdmin, item.DomainControllerAdminPassword, item.OuPath, objectType, input.OrgId, input.ApiUserId);

                // GetOrganizationObjects gets no name, so any remaining object of the type, not
                // only this one, triggers the second delete.
                if (result != null && result.Objects != null && result.Objects.Count > 0)
                {
                    status = DeleteMultipleAdObjects(item, item.DomainControllerAddress, isManagedInformation, objectType, input.OrgId, input.ApiUserId);
                }

                if ((AdObjectType)item.ObjectTypeId == AdObjectType.Subnet)
                {
                    // The domain part starts at the first "DC" of the distinguished name:
                    // "CN=S1,CN=Subnets,CN=Sites,CN=Configuration,DC=corp,DC=local" gives
                    // "DC=corp,DC=local" and a path ending
                    // "/CN=Sites,CN=Configuration,DC=corp,DC=local", bound over SSL.
                    string dc = item.DistinguishedName.Substring(item.DistinguishedName.IndexOf("DC"));
                    dc = $"{GetLdapPrefix(item.DomainControllerAddress, true)}/CN=Sites,CN=Configuration,{dc}";
                    var ldapPath = new DirectoryEntry(dc, _Utilities.DecryptString(item.DomainControllerAdmin), _Utilities.DecryptString(item.DomainControllerAdminPassword), AuthenticationTypes.SecureSocketsLayer);

                    foreach (DirectoryEntry child in ldapPath.Children)
                    {
                        switch (child.SchemaClassName)
                        {
                            case ApplicationConstants.SchemaSubnetContainer:
                                // Entries whose CN equals a recorded site link, ignoring case, are
                                // checked with CheckPostSubnetDeletion; result keeps the last
                                // check, or the earlier listing if none matched.
                                foreach (DirectoryEntry childsite in child.Children)
                                {
                                    foreach (var siteLink in subnetObj.SiteLink)
                                    {
                                        if (childsite.Properties[Constants.Constants.EmailAddressConstants.CN].Value.ToString().ToLower() == siteLink.ToLower())
                                            result = CheckPostSubnetDeletion(ApplicationConstants.SchemaSubnetContainer, siteLink, childsite, item.DomainControllerAdmin, item.DomainControllerAdminPassword);
                                    }
                                }
                                // When that result lists no objects, the second comma-separated
                                // part of the container path, minus the CN marker, is recorded as
                                // a site link and the container closed.
                                if (result != null && result.Objects != null && result.Objects.Count == 0)
                                {
                                    string[] ou = child.Path.Split(',');
                                    string containerType;
                                    string stLink;
                                    if (ou != null)
                                    {
                                        containerType = ou[0].Replace(ApplicationConstants.CN, "");
                                        stLink = ou[1].Replace(ApplicationConstants.CN, "");
                                        if (containerType != null && stLink != null)
                                            subnetObj.SiteLink.Add(stLink);
                                    }
                                    child.Close();
                                }
                                break;
                            default:
                                break;
                        }

                    }
                }
            }

            return status;
        }
        #endregion

        #region List Object Mode
        public ListObjectSettingsDto IsListObjectModeEnabledOnServer(ExchangeSettingsDto serverSettingsDto)
        {

            var listObjectSettingsDto = new ListObjectSettingsDto();

            var userDirEntry = new DirectoryEntry("LDAP://" + serverSettingsDto.ADDomainController + "/" + serverSettingsDto.AdOUPath, serverSettingsDto.ADAdministrator, serverSettingsDto.ADAdministratorPassword);

            listObjectSettingsDto.ListObjectMode = Helper.CheckListObjectMode(userDirEntry);

            listObjectSettingsDto.UserPrincipalNameSuffix = "@" + Helper.GetUserPrincipalNameSuffix(userDirEntry);

            return listObjectSettingsDto;
        }
        #endregion

        #region Group Members
        /// <summary>
        /// Each UserName is split on ';'. For a managed and configured organization one name goes
        /// to EditGroupMember and several, as in "userA;userB", to AddMultipleGroupMember, neither
        /// changing the returned status; otherwise AddGroupMembers adds all names under RootOu. The
        /// result is the last AddGroupMembers status, or success if none ran.
        /// </summary>
        public StatusDto UpdateGroupMembers(int organizationId, string groupName, AdObjectsListDto input)
        {
            StatusDto status = GetDefaultSuccessMessage();
            OrganizationDto org = null;

            using (UnitOfWorkScope uowScope = new UnitOfWorkScope(GetGaltaLinDbEntities()))
            {
                org = new OrganizationDatastore(Entities).RetrieveOrganizationByOrgId(organizationId);
            }

            foreach (var item in input.Objects)
            {
                var usernames = item.UserName.Split(';');

                if (usernames.Count() > 0)
                {
                    if (org != null && org.IsManagedAndConfigured == true)
                    {
                        // Edit Group Member
                        if (usernames.Count() == 1)
                        {
                            //update
                            EditGroupMember(organizationId, item.ObjectTypeId, item.ObjectGuid, item.RootOu, groupName, item.UserName, item.AdminUserName, item.AdminUserPassword);

                        }// end of edit Group Member
                        // Add Multiple Group Member
                        else
                        {
                            //add
                            AddMultipleGroupMember(organizationId, item.ObjectTypeId, item.ObjectGuid, item.RootOu, groupName, usernames, item.AdminUserName, item.AdminUserPassword);

                        }// end of add Multiple Group Member
                    }
                    else
                    {
                        status = AddGroupMembers(item.RootOu, groupName, item.AdminUserName, item.AdminUserPassword, usernames);
                    }
                }

            }

            return status;

        }

        /// <summary>
        /// Members of groupName are read over SSL, filtered to the user object class. Only an empty
        /// list with an error status throws; an error with members, or an empty list without error,
        /// is returned as is.
        /// </summary>
        public AdObjectsListDto GetGroupMembers(string dc, string rootOu, string adAdmin, string adAdminPwd, string groupName)
        {
            var adList = new AdObjectsListDto();

            adList = Helper.GetADGroupMembers(new DirectoryEntry(GetLdapPrefix(dc, true) + "/" + rootOu, adAdmin, adAdminPwd, AuthenticationTypes.SecureSocketsLayer), groupName, Constants.Constants.ActiveDirectoryConstants.AD_ObjectClass_User);

            if ((adList.Objects.Count() == 0) && (adList.Status.IsError == true))
            {
                throw new Exception(adList.Status.Message);
            }

            return adList;
        }
        #endregion
    }
}
