/*
 * Manages directory objects on the domain behind a chosen endpoint. Each public method that starts
 * from an endpoint id looks up the endpoint's DNS host name and builds a domain principal context
 * for it. It then finds the target principal or entry by distinguished name and reads attributes,
 * edits them through EditProperties, saves principal state, or runs a PowerShell batch through
 * ExecuteAdBatch. ActiveDirectoryObject rows tie stored ids to directory objects, so details and
 * delete begin at the row, resolve its DN with Helpers.GetAdObjectDn and only then touch the
 * directory. Most methods log any exception with an error id and rethrow it as a KnownException.
 * The private escape helpers serve the batch builders, which splice distinguished names into LDAP
 * filters and quoted PowerShell strings.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Constants.ActiveDirectory;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Models;
using BRARENEX.Common.Models.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ActiveDirectoryObjectTransaction : TransactionBase, IActiveDirectoryObjectTransaction
    {
        #region Properties

        /// <summary>
        /// Resolves endpoint ids to DNS host names and lists endpoint services. It is a settable
        /// property, so it must be assigned before any method that starts from an endpoint id runs;
        /// otherwise that method fails with a null reference.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public ILicenseTransaction License { get; set; }

        /// <summary>
        /// Used only by UpdateGeneralProperties, to compare a submitted company value with the
        /// organization's name.
        /// </summary>
        public IOrganizationTransaction OrganizationTransaction { get; set; }
        #endregion
        #region Private

        /// <summary>
        /// Loads the Organization row by id in its own unit of work. AddActiveDirectoryObject
        /// treats a null result as a missing organization and throws.
        /// </summary>
        private Organization GetOrganization(int organizationId)
        {
            return UnitOfWorkService.Do<OrganizationRepository, Organization>(repo => repo.GetById(organizationId));
        }

        /// <summary>
        /// Doubles each quote character in the class so the value can sit inside a PowerShell
        /// single-quoted string, where a doubled quote stands for one literal quote; for example
        /// it's becomes it''s. A null value yields an empty string instead of throwing.
        /// </summary>
        private static string EscapeForSingleQuotes(string value)
        {
            return Regex.Replace(value ?? string.Empty, "['\u2018\u2019\u201A\u201B]", "$0$0");
        }

        /// <summary>
        /// Prefixes each backtick, dollar sign and double-quote character in the class with a
        /// backtick, PowerShell's escape character inside double-quoted strings. For example a$b"c
        /// becomes a`$b`"c, so no variable expansion or early end of string can happen. Null yields
        /// an empty string.
        /// </summary>
        private static string EscapeForDoubleQuotes(string value)
        {
            return Regex.Replace(value ?? string.Empty, "[`$\"\u201C\u201D\u201E]", "`$0");
        }

        /// <summary>
        /// Replaces each character that has meaning inside an LDAP filter value with a backslash
        /// and its two-digit hex code. The backslash is replaced first; done later, it would
        /// re-escape the backslashes the other replacements insert. Example: a(b)* becomes
        /// a\28b\29\2a.
        /// </summary>
        private static string EscapeLdapFilterValue(string value)
        {
            return (value ?? string.Empty)
                .Replace("\\", "\\5c")
                .Replace("*", "\\2a")
                .Replace("(", "\\28")
                .Replace(")", "\\29")
                .Replace("\0", "\\00");
        }

        #endregion

        #region Public

        /// <summary>
        /// Finishes registering a directory object that already exists. When ResourceType is 1, it
        /// creates the folder pair plus the relation and resource-folder rows for a new OU.
        /// Otherwise it copies the description onto the existing object and records its objectGUID.
        /// Both paths return the same input instance, updated in place.
        /// </summary>
        public ActiveDirectoryObjectDto AddActiveDirectoryObject(ActiveDirectoryObjectDto input, string guid, int capacity)
        {
            // logkey prefixes each log line so the entries from one call can be grouped.
            var logkey = Helpers.GuidSplitter(guid);
            logger.Info(logkey + "AddActiveDirectoryObject", "Started");

            try
            {
                // SiteId is used as an endpoint id; the endpoint's DNS host name decides which
                // domain the principal context binds to and which host the folders are created on.
                var endpoint = Endpoints.GetEndpointById(input.SiteId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                // OuExternalId holds the organization's database id as text. A non-numeric value
                // makes Convert.ToInt32 throw, and the catch turns that into a KnownException.
                var organization = GetOrganization(Convert.ToInt32(input.OuExternalId));

                if (organization == null)
                    throw new KnownException("Cannot get OU from database.");

                // ResourceType must also be numeric text, and only the value 1 takes the OU
                // branch.
                if (Convert.ToInt32(input.ResourceType) == 1)
                {
                    // With organization name OrgA and alias Team1, ouStructure is /OrgA/Team1. It
                    // is appended to resourcePath for each resource-folder row below, giving for
                    // example resourcePath/OrgA/Team1/OrgA_Admins for the admin group.
                    var ouStructure = "/" + organization.Name + "/" + input.Alias;
                    // resourcePath is a UNC path on the endpoint host, built from the
                    // SharePointServerSyncFolder template with its $DomainName$ token replaced by
                    // the FQDN that Helpers.GetFqdnForPowershell derives from the host name. The
                    // physical folder, by contrast, is created under SharePointDefaultFolder.
                    var resourcePath = @"\\" + endpointDNS + @"\" + SharePointServerSyncFolder.Replace("$DomainName$", Helpers.GetFqdnForPowershell(endpointDNS));
                    var localResourcePath = @"\\" + endpointDNS + @"\" + SharePointDefaultFolder;
                    var dirStructure = new DirectoryInfo(localResourcePath);
                    // CreateSubdirectory creates OrgA\Team1 along with any missing parent in one
                    // call, and does nothing if the folders already exist.
                    var op = dirStructure.CreateSubdirectory(organization.Name + @"\" + input.Alias);

                    //update relations
                    var spOuId = AddOu(input, new DirectoryEntry("LDAP://" + principalContext.ConnectedServer + "/" + input.OuUpn));

                    // The organization's _Admins and _Users groups are looked up by name on the
                    // same context. A value Convert.ToInt32 cannot convert throws here, after
                    // AddOu has run but before any relation row is written.
                    var spOuAdminGroupId = Convert.ToInt32(GetAdObjectIdByName(principalContext, organization.Name + "_Admins"));
                    var spOuExchangeAdminGroupId =  Convert.ToInt32(GetAdObjectIdByName(principalContext, organization.Name + "_Users"));

                    // Relation rows are written in both directions for each group, OU to group and
                    // group to OU; the values returned by these calls are not read afterwards.
                    var spOuAdminGroupListOwner = AddRelationData(spOuId, spOuAdminGroupId);
                    var spOuAdminGroupListMember = AddRelationData(spOuAdminGroupId, spOuId);

                    // Three resource-folder rows follow: one for the OU at ouStructure, and one
                    // for each group in a subfolder named after that group.
                    var spOuAdminResourceFolderData = AddResourceFolderData(spOuId, resourcePath + ouStructure);
                    var spOuAdminGroupResourceFolderData = AddResourceFolderData(spOuAdminGroupId, resourcePath + ouStructure + "/" + organization.Name + "_Admins");
                    var spOuAdminGroupExchangeResourceFolderData = AddResourceFolderData(spOuExchangeAdminGroupId, resourcePath + ouStructure + "/" + organization.Name + "_Users");

                    var spOuExchangeAdminGroupListOwner = AddRelationData(spOuId, spOuExchangeAdminGroupId);
                    var spOuExchangeAdminGroupListMember = AddRelationData(spOuExchangeAdminGroupId, spOuId);

                    // Reads the new OU back through GetActiveDirectoryObjectDetails with the
                    // default objectType 0, which throws unless the row AddOu created has
                    // AdObjectTypeId 0. The DistinguishedName read back becomes both the DN and
                    // the ResourceAddress returned.
                    var ouProperties = GetActiveDirectoryObjectDetails(spOuId);

                    input.DistinguishedName = ouProperties.ObjectPropertiesDto.DistingusiedName;
                    input.ResourceAddress = input.DistinguishedName;
                    return input;
                }
                else
                {
                    // Non-OU resources must already exist in the directory; ResourceAddress is the
                    // identity FindPrincipal searches with.
                    var principal = FindPrincipal(principalContext, input.ResourceAddress);
                    var mailboxDn = PullProperty(principal, "distinguishedName");

                    // A failed description write is only logged, not thrown, so registration still
                    // succeeds and still records the GUID.
                    if (EditProperties(null, input.ResourceAddress, string.Empty, new UserInfoValues
                    {
                        AttributeName = "description",
                        Value = input.Description,
                        IsMultivalue = false,
                        WillAdd = false
                    }).IsSucceed == false)
                    {
                        logger.Info(logkey + "AddActiveDirectoryObject", "Error setting description for object in fixDescAfterMove");
                    }

                    // objectGUID comes back through PullProperty as text and is turned into a Guid
                    // by GetGuidFromString, then stored in its default string form.
                    var mailboxObjectGuid = GetGuidFromString(PullProperty(principal, "objectGUID"));

                    input.ResourceAdObjectGuid = mailboxObjectGuid.ToString();

                    logger.Info(logkey + "AddActiveDirectoryObject", "input.OuUpn:" + input.OuUpn);
                    logger.Info(logkey + "AddActiveDirectoryObject", "principalContext.BaseDn:" + principalContext.BaseDn);
                }

                return input;
            }
            catch (Exception ex)
            {
                // The original exception is logged with an error id; callers receive only a new
                // KnownException carrying its message.
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));

                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Returns the directory view of a stored object. It loads the row, requires the row's type
        /// to equal objectType, and resolves the row's DN on its endpoint. The result carries the
        /// object's properties, a related mailbox id, an Orphaned status for removed rows and the
        /// enabled state.
        /// </summary>
        public ActiveDirectoryObjectDto GetActiveDirectoryObjectDetails(int adObjectId,
            int objectType = 0)
        {
            logger.Info("GetActiveDirectoryObjectDetails", "Started");
            try
            {
                var adObject =
                    UnitOfWorkService.Do(
                        unitOfWork => unitOfWork.GetRepo<ActiveDirectoryObject>().GetById(adObjectId));
                logger.Info("GetActiveDirectoryObjectDetails", "adObject:" + (adObject == null ? "" : adObject.Title));
                if (adObject != null)
                {
                    // objectType defaults to 0, so callers that omit it succeed only for rows with
                    // AdObjectTypeId 0. Any mismatch throws, and the catch rewraps it with the
                    // same message.
                    if (adObject.AdObjectTypeId != objectType)
                    {
                        logger.Info("GetActiveDirectoryObjectDetails", "Checking adObjectTypeId Mismatch");
                        throw new KnownException(
                            "The required item does not match the specified product, please check the specified product and try again.",
                            new Exception());
                    }

                    var endpoint = Endpoints.GetEndpointById(adObject.EndpointId);
                    var endpointDNS = endpoint.DnsHostName;

                    var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                    // Helpers.GetAdObjectDn builds the object's DN from the stored row. If no
                    // principal matches, control falls through to the not-found exception at the
                    // end.
                    var principal = FindPrincipal(principalContext, Helpers.GetAdObjectDn(adObject));

                    if (principal != null)
                    {
                        logger.Info("GetActiveDirectoryObjectDetails", "Principal is found");

                        // GetUnderlyingObject returns the DirectoryEntry behind the principal. Its
                        // parent path is only logged, and nothing below depends on it.
                        var propertyCollection = principal.GetUnderlyingObject() as DirectoryEntry;

                        if (propertyCollection != null)
                        {
                            logger.Info("principal.DistinguishedName", "Parent Path:" + propertyCollection.Parent.Path);
                        }

                        var objectProperties = GetObjectProperties(principalContext, principal);

                        logger.Info("GetActiveDirectoryObjectDetails", "adObject.AdObjectTypeId" + adObject.AdObjectTypeId);
                        var endpointServices = Endpoints.GetEndpointServices(adObject.EndpointId);

                        var relatedMailbox = "";
                        logger.Info("GetActiveDirectoryObjectDetails", "endpointServices" + endpointServices.Count());
                        // relatedMailbox stays empty unless the endpoint offers the service that
                        // EndpointsOuNamesBasedOnType maps this object's type to. In that case it
                        // is set to the row's ExternalId, and the loop stops at the first match.
                        foreach (var endpointService in endpointServices)
                        {
                            logger.Info("GetActiveDirectoryObjectDetails", "endpointService.ServiceId" + endpointService.ServiceId);
                            //if this site supports this resource type then get details of the child ou that associated to this pro
                            if (endpointService.ServiceId == EndpointsOuNamesBasedOnType((AdObjectType)adObject.AdObjectTypeId))
                            {
                                relatedMailbox = adObject.ExternalId;
                                break;
                            }
                        }
                        logger.Info("GetActiveDirectoryObjectDetails", "relatedMailbox:" + relatedMailbox);
                        // Enabled Status.
                        bool? isEnabled = true;
                        logger.Info("GetActiveDirectoryObjectDetails", " (AdObjectType)objectType:" + ((AdObjectType)objectType));
                        // For AdObjectType.Exchange, the disabled flag is searched by
                        // relatedMailbox and read from the second semicolon-separated field, so
                        // the result must contain a semicolon or the indexing throws. A field that
                        // does not parse as a boolean leaves isDisabled false, which reports the
                        // object as enabled. Example: x;True gives IsEnabled false.
                        if (((AdObjectType)objectType) == AdObjectType.Exchange)
                        {
                            var isEnabledResult = SearchProperties(null, null, relatedMailbox, "AccountDisabled", ";");
                            var isEnabledReslutParts = isEnabledResult.SearchResult.Split(';');
                            bool isDisabled;
                            bool.TryParse(isEnabledReslutParts[1], out isDisabled);
                            isEnabled = !isDisabled;
                        }
                        else
                        {
                            // Other types are searched by DN, and the whole result must be boolean
                            // text. Convert.ToBoolean throws on anything else; a null result
                            // converts to false, so IsEnabled becomes true.
                            isEnabled =
                                !Convert.ToBoolean(
                                    SearchProperties(null, Helpers.GetAdObjectDn(adObject), null, "AccountDisabled", ";")
                                        .SearchResult);
                        }

                        // ObjectType is named from the requested objectType, which the check above
                        // forces to equal the row's type.
                        return new ActiveDirectoryObjectDto
                        {
                            ObjectPropertiesDto = objectProperties,
                            ObjectType = ((AdObjectType)objectType).ToString(),
                            Id = adObject.Id,
                            RelatedMailbox = relatedMailbox,
                            Status = adObject.Removed ? "Orphaned" : "",
                            IsEnabled = isEnabled
                        };
                    }
                }

                // Reached when the row is missing or when no principal matches its DN.
                throw new KnownException("The requested Office 365 User could not be found",
                    new Exception());
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Sets a new password on the user found by DN. In the same call it can force a change at
        /// next logon, and it unlocks the account and applies the requested Enabled flag.
        /// </summary>
        public StatusDto ChangeUserPassword(string userDn, ActiveDirectoryChangePasswordDto userPassDto)
        {
            logger.Info("ChangeUserPassword", "Started");
            // A blank or whitespace password returns success at once, so the unlock and Enable
            // settings are skipped as well in that case.
            if (string.IsNullOrWhiteSpace(userPassDto.NewPassword))
            {
                logger.Info("GetActiveDirectoryObjectDetails", "new password is empty and password is not required to set");
                return new StatusDto()
                {
                    IsSucceed = true,
                };
            }
            try
            {
                var endpoint = Endpoints.GetEndpointById(userPassDto.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                // FindUser is used here rather than FindPrincipal because the steps below need
                // members such as SetPassword, ExpirePasswordNow and UnlockAccount.
                var principal = FindUser(principalContext, userDn);

                if (principal != null)
                {
                    logger.Info("ChangeUserPassword", "Principal is found.");

                    // Expiry comes after SetPassword because setting a password resets its age.
                    // Unlock follows, and the Enabled flag is persisted by the Save below.
                    principal.SetPassword(userPassDto.NewPassword);

                    if (userPassDto.ForceChangePasswordNextLogon)
                    {
                        principal.ExpirePasswordNow();
                    }

                    principal.UnlockAccount();

                    principal.Enabled = userPassDto.Enable;
                    principal.Save();

                    return new StatusDto()
                    {
                        IsSucceed = true,
                    };
                }

                // A DN that matches no user ends here and, like any other failure, is rewrapped by
                // the catch.
                throw new KnownException("The requested object could not be found",
                    new Exception());
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Marks a stored object as removed. When the object is of type ActiveDirectory and still
        /// present, its directory entry and all children are deleted first. This method has no
        /// catch, so directory and database errors reach the caller unwrapped.
        /// </summary>
        public StatusDto DeleteActiveDirectoryObject(int adObjectId)
        {
            logger.Info("DeleteActiveDirectoryObject", "Started");

            // A missing row skips everything and throws the KnownException at the end.
            var adObject =
                UnitOfWorkService.Do(
                    unitOfWork => unitOfWork.GetRepo<ActiveDirectoryObject>().GetById(adObjectId));

            logger.Info("DeleteActiveDirectoryObject", "Found object to be removed.");

            if (adObject != null)
            {
                // Enum.Parse on numeric text yields the enum value for that number even when no
                // member is defined for it, so an unknown type id does not throw here.
                var ouType = (AdObjectType)System.Enum.Parse(typeof(AdObjectType), adObject.AdObjectTypeId.ToString(), true);

                //get object from AD and delete
                var endpoint = Endpoints.GetEndpointById(adObject.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);
                // The object's DN is passed through the exchangeResourceUPN parameter by name.
                var principal = FindPrincipal(principalContext, exchangeResourceUPN: Helpers.GetAdObjectDn(adObject));

                // DeleteTree removes the entry and every entry below it in one operation, so an OU
                // that still holds objects is deleted with them.
                if (principal != null && ouType == AdObjectType.ActiveDirectory)
                    ((DirectoryEntry)(principal.GetUnderlyingObject())).DeleteTree();

                if (principal == null && ouType == AdObjectType.ActiveDirectory)
                    logger.Info("DeleteActiveDirectoryObject", "Active directory object could not be found, deleting database data");

                    logger.Info("DeleteActiveDirectoryObject", "Found object to be removed.");

                    // The row is kept and flagged Removed rather than deleted;
                    // GetActiveDirectoryObjectDetails later reports such rows with the status
                    // Orphaned. The transaction is begun before the update and committed through
                    // the repository.
                    var unitOfWork = new UnitOfWorkScope();
                    {
                        var repository = unitOfWork.Resolve<ActiveDirectoryObjectRepository>();

                        adObject.Removed = true;

                        unitOfWork.BeginTransaction();

                        repository.Update(adObject);
                        repository.Commit();
                    }

                return new StatusDto() { IsSucceed = true };
            }

            throw new KnownException("the required object could not be found.");
        }

        /// <summary>
        /// Pages stored object rows through the repository's GetAll, passing the search details and
        /// a fixed 0 as the second argument. Each row is mapped to its id, its type name, and its
        /// Title exposed as EmailAddress.
        /// </summary>
        public ActiveDirectoryObjectListDto GetAllActiveDirectoryObjects(ActiveDirectoryObjectSearchDto searchDetails)
        {
            try
            {
                var relatedOuResourceOrUser = 0;

                var allObjects =
                    UnitOfWorkService.Do<ActiveDirectoryObjectRepository, PageResultDto<ActiveDirectoryObject>>(
                        repo => repo.GetAll(searchDetails, relatedOuResourceOrUser));

                // Enum.GetName returns null for a type id with no defined member, so such rows
                // come back with a null ObjectType. TotalCount is copied from the repository
                // result rather than counted from Items.
                return new ActiveDirectoryObjectListDto
                {
                    Items =
                        allObjects.Items.Select(
                            item => new ActiveDirectoryObjectDto
                            {
                                ObjectType = System.Enum.GetName(typeof(AdObjectType), item.AdObjectTypeId),
                                EmailAddress = item.Title,
                                Id = item.Id
                            }).ToList(),
                    TotalCount = allObjects.TotalCount
                };
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Sets the Enabled flag of the user found by DN, then aligns a related resource object
        /// found by searching for userUPN followed by the Resource suffix. serverRoleId is used as
        /// the endpoint id.
        /// </summary>
        public StatusDto EnableDisableActiveDirectoryObject(int serverRoleId, string userUPN, string userDN, ActiveDirectoryObjectStatusDto statusDto)
        {
            logger.Info("EnableDisableActiveDirectoryObject", "Started");
            try
            {
                var endpoint = Endpoints.GetEndpointById(serverRoleId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                // Get user by DN.
                var principal = FindPrincipal(principalContext, userDN);
                if (principal != null)
                {
                    // Check if mailbox is found, mark it as enabled / disabled.
                    var isEnabled = principal.Enabled;
                    // The previous Enabled value is kept only for the debug log.
                    principal.Enabled = statusDto.Enabled;
                    principal.Save();

                    // Mark related resource mailbox as enabled / disabled.
                    var searchResult = SearchProperties(null, null, userUPN + Resource, "DistinguishedName;AccountDisabled", ";");

                    // Log the change of status.
                    logger.Debug("EnableDisableActiveDirectoryObject", "User DN, enabled: " + userDN + "; " + isEnabled);

                    // A failed search leaves the related object untouched but still returns
                    // success. The result is read as DN;disabled, so Split(';') gives the DN at
                    // index 0 and the disabled flag at index 1.
                    if (searchResult.IsSucceed)
                    {
                        // Get DN and AD status of resource mailbox.
                        var searchResultParts = searchResult.SearchResult.Split(';');
                        var relatedDN = searchResultParts[0];

                        // relatedAdStatus holds the disabled flag, so equality with Enabled means
                        // the two objects disagree. Example: enabling (true) while the related
                        // object reports True makes them equal, and the disabled attribute is
                        // written as false. Enabling while it reports False means it is already
                        // enabled, and nothing is written. An unparseable flag counts as false.
                        bool relatedAdStatus;
                        bool.TryParse(searchResultParts[1], out relatedAdStatus);

                        // If related AD status is inversly different, edit.
                        if (statusDto.Enabled == relatedAdStatus)
                        {
                            logger.Debug("EnableDisableActiveDirectoryObject", "Related DN: " + relatedDN);

                            // The result of this EditProperties call is not checked, so a failed
                            // write on the related object does not change the returned status.
                            var props = new UserInfoValues
                            {
                                AttributeName = ADUsersProperties.AD_USERS_DISABLED,
                                Value = statusDto.Enabled == false ? "true" : "false",
                                IsMultivalue = false,
                                WillAdd = false
                            };

                            // Set property of resource mailbox.
                            EditProperties(null, relatedDN,
                                "",
                                props);
                        }
                    }

                    return new StatusDto()
                    {
                        IsSucceed = true,
                        IsSelfCompleted = true
                    };
                }

                throw new KnownException("The requested object could not be found", new Exception());
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));

                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Takes the first endpoint service for the organization with server role id 5, in the
        /// order returned, and builds the profile through GetObjectProfile as
        /// AdObjectType.SharePoint. When no service matches, FirstOrDefault gives 0, and that value
        /// is passed on as the endpoint.
        /// </summary>
        public ActiveDirectoryGeneralProfileDto GetSharePointUserGeneralProfile(EnterpriseUserDto dto)
        {
            logger.Info("GetSharePointUserGeneralProfile", "Started");
            try
            {
                //get one random sharepoint server
                var endpoint = Endpoints.GetEndpointServices(dto.OrganizationId).Where(item => item.ServerRoleId == 5).Select(item => item.EndpointId).FirstOrDefault();
                return GetObjectProfile(endpoint, dto, AdObjectType.SharePoint);
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Same selection as the method above, with role id 11 and AdObjectType.SfB; an unmatched
        /// role again passes 0 as the endpoint.
        /// </summary>
        public ActiveDirectoryGeneralProfileDto GetSkypeUserGeneralProfile(EnterpriseUserDto dto, bool checkExistence)
        {
            logger.Info("GetSkypeUserGeneralProfile", "Started:" + dto.OrganizationId);
            try
            {
                var endpoint = Endpoints.GetEndpointServices(dto.OrganizationId).Where(item => item.ServerRoleId == 11).Select(item => item.EndpointId).FirstOrDefault();

                logger.Info("GetSkypeUserGeneralProfile", ":" + endpoint);

                return GetObjectProfile(endpoint, dto, AdObjectType.SfB);
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Same selection with role id 8 and AdObjectType.Exchange. The log key is built from a
        /// fresh Guid, so it only groups the log lines of this call.
        /// </summary>
        public ActiveDirectoryGeneralProfileDto GetUserMailboxGeneralProfile(EnterpriseUserDto dto, bool checkExistence = true)
        {
            var logkey = helperslog.LogKey(Guid.NewGuid());
            logger.Info(logkey + "тум-GetUserMailboxGeneralProfile", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointServices(dto.OrganizationId).Where(item => item.ServerRoleId == 8).Select(item => item.EndpointId).FirstOrDefault();
                logger.Info(logkey + "тум-GetUserMailboxGeneralProfile", ":" + endpoint);

                return GetObjectProfile(endpoint, dto, AdObjectType.Exchange);
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Builds the OU path under which a mailbox is provisioned. A blank organization name
        /// returns OutPath null without consulting the database. Otherwise the path from
        /// GetMailboxOuPath is prefixed with the organization's DN and Seperator when
        /// CheckOrganizationExistenceAndUpdateDatabaseIfNeeded finds the organization, and used
        /// alone when it does not.
        /// </summary>
        private OrganizationalUnitPathDto GetMailboxOuNeedForProvision(string organizationName, int endpointId, string endpointDNS)
        {
            logger.Info("GetMailboxOuNeedForProvision", "Started");
            var baseOuStructure = new OrganizationalUnitPathDto();
            var mailboxOuPath = GetMailboxOuPath();

            logger.Info("mailboxOuPath", "mailboxOuPath" + mailboxOuPath);

            if (String.IsNullOrWhiteSpace(organizationName))
            {
                baseOuStructure.OutPath = null;
                return baseOuStructure;
            }

            // Every organization id tied to the endpoint is passed to the existence check below.
            var organizationId = Endpoints.GetOrganizationIdListByEndpointId(endpointId);

            logger.Info("GetMailboxOuNeedForProvision", "organizationId length:" + organizationId.Count);

            try
            {
                var organizationExists = CheckOrganizationExistenceAndUpdateDatabaseIfNeeded(endpointDNS, organizationName, organizationId);

                if (organizationExists != null)
                    mailboxOuPath = organizationExists.DistinguishedName + Seperator + mailboxOuPath; ;

                baseOuStructure.OutPath = mailboxOuPath;
                return baseOuStructure;
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Saves the General property group of a user's profile. It checks the company value
        /// against the organization, writes the display name if it changed, then validates and
        /// writes each changed additional property in turn. The first failure returns its message,
        /// and writes already done stay in place.
        /// </summary>
        public StatusDto UpdateGeneralProperties(UserGeneralProfileDto userProfileDto)
        {
            logger.Info("UpdateGeneralProperties", "Started");
            try
            {
                var endpoint = Endpoints.GetEndpointById(userProfileDto.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                // The target is found by the related mailbox UPN held in the profile, not by a DN
                // in the request.
                var principal = FindPrincipal(principalContext, userProfileDto.ProvisionedUser.RelatedExchangeUser.RelatedMailboxUpn);

                var organization = OrganizationTransaction.GetOrganizationById(userProfileDto.OrganizationId);

                if (principal != null)
                {
                    logger.Info("UpdateGeneralProperties", "Principal is found.");

                    // First throws when the profile has no General entry; the catch rewraps that
                    // as a KnownException.
                    var props = userProfileDto.Properties.First(
                        item => item.PropertyName == Resources.Bands.HubConstants.General);

                    // Every additional property named company, changed or not, must equal the
                    // organization name exactly, case included, with null treated as empty. This
                    // runs before any write, so a mismatch changes nothing.
                    foreach (Property prop in props.AdditionalProps)
                    {
                        if (prop.PropertyName.ToLower() == "company")
                        {
                            if (prop.Value == null)
                                prop.Value = "";
                            if (prop.Value != organization.Name)
                            {
                                return new StatusDto
                                {
                                    IsSucceed = false,
                                    IsSelfCompleted = false,
                                    Extension = "The company must be the same as the associated organization"
                                };
                            }
                        }

                    }



                    // The General entry's own Value is written as the display name.
                    if (props.IsValueChanged)
                    {
                        var displayNameValues = new UserInfoValues
                        {
                            AttributeName = ADUsersProperties.AD_USERS_DISPLAY_NAME,
                            Value = props.Value,
                            IsMultivalue = false,
                            WillAdd = false
                        };

                        var result = EditProperties(null,
                            principal.DistinguishedName,
                            "",
                            displayNameValues);

                        if (!result.IsSucceed)
                            return new StatusDto()
                            {
                                IsSucceed = false,
                                IsSelfCompleted = false,
                                Extension = result.Extension
                            };
                    }

                    StatusDto returnStatus = new StatusDto();

                    // Only properties flagged IsValueChanged are written, in list order.
                    // Validation runs inside the loop, so a bad value in a later property returns
                    // after the earlier ones were already saved.
                    foreach (var prop in from prop in props.AdditionalProps where prop.IsValueChanged let arrProp = prop.PropertyName.Split('|') select prop)
                    {
                        logger.Info("UpdateGeneralProperties", "prop.IsValueChanged" + prop.IsValueChanged);

                        // Telephone and fax values may contain only digits, whitespace, dots, plus
                        // signs and hyphens: +1 555-0100 passes, while 555 ext 12 fails. An empty
                        // value skips the check and is written as empty.
                        if (prop.PropertyName.ToLower() == "telephonenumber")
                        {
                            prop.Value = prop.Value == null ? "" : prop.Value;

                            Regex r = new Regex(@"^[\d\s.+-]+$");

                            if (prop.Value != "")
                            {
                                if (!r.IsMatch(prop.Value))
                                {
                                    return new StatusDto
                                    {
                                        IsSucceed = false,
                                        IsSelfCompleted = false,
                                        Extension = "Invalid phone number format"
                                    };
                                }
                            }
                        }
                        if (prop.PropertyName.ToLower() == "facsimiletelephonenumber")
                        {
                            prop.Value = prop.Value == null ? "" : prop.Value;

                            Regex r = new Regex(@"^[\d\s.+-]+$");

                            if (prop.Value != "")
                            {
                                if (!r.IsMatch(prop.Value))
                                {
                                    return new StatusDto
                                    {
                                        IsSucceed = false,
                                        IsSelfCompleted = false,
                                        Extension = "Invalid fax number format"
                                    };
                                }
                            }
                        }
                        // A mobile number must be exactly ten digits starting with 1: 1234567890
                        // passes, while 0234567890 and +1234567890 fail.
                        if (prop.PropertyName.ToLower() == "mobile")
                        {
                            prop.Value = prop.Value == null ? "" : prop.Value;

                            Regex r = new Regex(@"^[1]\d{9}$");

                            if (prop.Value != "")
                            {
                                if (!r.IsMatch(prop.Value))
                                {
                                    return new StatusDto
                                    {
                                        IsSucceed = false,
                                        IsSelfCompleted = false,
                                        Extension = "Invalid mobile number format"
                                    };
                                }
                            }
                        }

                        var propValues = new UserInfoValues
                        {
                            AttributeName = prop.PropertyName,
                            Value = prop.Value,
                            IsMultivalue = false,
                            WillAdd = false
                        };

                        // returnStatus keeps the status of the last write, and that is what the
                        // method returns when every write succeeds.
                        returnStatus = EditProperties(null,
                            principal.DistinguishedName,
                            "",
                            propValues);

                        if (!returnStatus.IsSucceed)
                            return new StatusDto()
                            {
                                IsSucceed = false,
                                IsSelfCompleted = false,
                                Extension = returnStatus.Extension
                            };


                        // A non-empty telephone number is also sent as a multivalue add on
                        // telephoneNumber after the single-value write. The result of that second
                        // call is not checked.
                        if (prop.PropertyName.ToLower() == "telephonenumber" && prop.Value != "")
                        {
                            EditProperties(null, principal.DistinguishedName, "",
                                new UserInfoValues
                                {
                                    AttributeName = "telephoneNumber",
                                    Value = prop.Value,
                                    IsMultivalue = true,
                                    WillAdd = true,
                                    OldValue = ""
                                });
                        }
                    }


                    // With no changed additional properties, this is the StatusDto constructed
                    // before the loop, not one returned by EditProperties.
                    return returnStatus;
                }

                throw new KnownException("The requested Office 365 User could not be found",
                    new Exception());
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Flips the Enabled flag of the user found by DN and unlocks the account when the new
        /// state is enabled. Because Enabled is a nullable bool, a null state stays null after
        /// negation. A missing user returns a failed status instead of throwing.
        /// </summary>
        public StatusDto ToggleAdUserState(AdUsersDto input)
        {
            logger.Info("ToggleAdUserState", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var principal = FindUser(principalContext, input.UserDn);

                if (principal != null)
                {
                    // Example: false becomes true, the account is unlocked and saved; true becomes
                    // false and is saved with no unlock.
                    principal.Enabled = !principal.Enabled;

                    if (principal.Enabled == true)
                        principal.UnlockAccount();

                    principal.Save();
                    logger.Info("ToggleAdUserState", "The requested Office 365 User state has been toggled.");

                    return new StatusDto
                    {
                        IsSelfCompleted = true,
                        IsSucceed = true,
                        Extension = "The state of the requested office 365 user has been toggled successfully"
                    };
                }

                return new StatusDto()
                {
                    IsSelfCompleted = false,
                    IsSucceed = false
                };
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                // This catch rethrows a KnownException without the original message, so callers
                // see only that the toggle failed.
                throw new KnownException();
            }
        }

        /// <summary>
        /// Sets a new password for the user found by DN and always expires it, so the next logon
        /// must change it. Unlike ChangeUserPassword, it neither unlocks the account nor changes
        /// Enabled. A missing user returns a failed status.
        /// </summary>
        public StatusDto ChangeAdUserPassword(AdUserPasswordDto input)
        {
            logger.Info("ChangeAdUserState", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.Endpoint);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var principal = FindUser(principalContext, input.UserDn);

                if (principal != null)
                {
                    principal.SetPassword(input.NewPassword);
                    principal.ExpirePasswordNow();
                    principal.Save();

                    logger.Info("ToggleAdUserState", "The requested Office 365 User password has been updated.");

                    return new StatusDto
                    {
                        IsSelfCompleted = true,
                        IsSucceed = true,
                        Extension = "The password of the requested office 365 user has been updated successfully"
                    };
                }

                return new StatusDto()
                {
                    IsSelfCompleted = false,
                    IsSucceed = false
                };
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException();
            }
        }

        /// <summary>
        /// Reads the Enabled flag and four logon-related attributes of the user found by DN. Each
        /// attribute is matched case-insensitively, and its returned name is copied into the
        /// matching Field property so UpdateAccountSettings can write it back under that name.
        /// Absent attributes leave both the value and the name unset. A DN with no user fails and
        /// surfaces as a KnownException without a message.
        /// </summary>
        public ADUserAccountSettingDto GetAccountSettings(ADUserAccountSettingDto input)
        {
            logger.Info("GetAccountSettings", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var principal = FindUser(principalContext, input.UserDn);

                var props = GetObjectProperties(principalContext, principal, false).AdditionalProps;

                var result = new ADUserAccountSettingDto
                {
                    Enabled = principal.Enabled,
                    UserDn = input.UserDn
                };

                var temp = props.FirstOrDefault(prop => prop.PropertyName.ToLower() == "badpasswordtime");
                if (temp != null)
                {
                    result.BadPasswordTime = temp.Value;
                    result.BadPasswordTimeField = temp.PropertyName;
                }

                temp = props.FirstOrDefault(prop => prop.PropertyName.ToLower() == "lastlogon");
                if (temp != null)
                {
                    result.LastLogon = temp.Value;
                    result.LastLogonField = temp.PropertyName;
                }

                temp = props.FirstOrDefault(prop => prop.PropertyName.ToLower() == "lastlogoff");
                if (temp != null)
                {
                    result.LastLogoffField = temp.PropertyName;
                    result.LastLogoff = temp.Value;
                }

                temp = props.FirstOrDefault(prop => prop.PropertyName.ToLower() == "lastlogontimestamp");
                if (temp != null)
                {
                    result.LastLogonTimestamp = temp.Value;
                    result.LastLogonTimestampField = temp.PropertyName;
                }

                return result;

            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException();
            }

        }

        /// <summary>
        /// Writes back what GetAccountSettings returned. Enabled goes first and is saved only when
        /// it differs; then badPasswordTime, lastLogon, lastLogoff and lastLogonTimestamp follow,
        /// each under the attribute name carried in its Field property. The first failed write
        /// returns its message, and earlier changes, including Enabled, stay saved.
        /// </summary>
        public StatusDto UpdateAccountSettings(ADUserAccountSettingDto input)
        {
            logger.Info("UpdateAccountSettings", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var principal = FindUser(principalContext, input.UserDn);

                // A DN with no user fails at this comparison, before anything is written.
                if (principal.Enabled != input.Enabled)
                {
                    principal.Enabled = input.Enabled;
                    principal.Save();
                }

                var result = EditProperties(null,
                    input.UserDn,
                    "",
                    new UserInfoValues
                    {
                        AttributeName = input.BadPasswordTimeField,
                        Value = input.BadPasswordTime,
                        IsMultivalue = false,
                        WillAdd = false
                    });

                if (!result.IsSucceed)
                    return new StatusDto()
                    {
                        IsSucceed = false,
                        IsSelfCompleted = false,
                        Extension = result.Extension
                    };


                result = EditProperties(null,
                input.UserDn,
                "",
                    new UserInfoValues
                    {
                        AttributeName = input.LastLogonField,
                        Value = input.LastLogon,
                        IsMultivalue = false,
                        WillAdd = false
                    });

                if (!result.IsSucceed)
                    return new StatusDto()
                    {
                        IsSucceed = false,
                        IsSelfCompleted = false,
                        Extension = result.Extension
                    };

                result = EditProperties(null,
                input.UserDn,
                "",
                    new UserInfoValues
                    {
                        AttributeName = input.LastLogoffField,
                        Value = input.LastLogoff,
                        IsMultivalue = false,
                        WillAdd = false
                    });

                if (!result.IsSucceed)
                    return new StatusDto()
                    {
                        IsSucceed = false,
                        IsSelfCompleted = false,
                        Extension = result.Extension
                    };

                result = EditProperties(null,
                input.UserDn,
                "",
                    new UserInfoValues
                    {
                        AttributeName = input.LastLogonTimestampField,
                        Value = input.LastLogonTimestamp,
                        IsMultivalue = false,
                        WillAdd = false
                    });

                if (!result.IsSucceed)
                    return new StatusDto()
                    {
                        IsSucceed = false,
                        IsSelfCompleted = false,
                        Extension = result.Extension
                    };

                return new StatusDto
                {
                    IsSelfCompleted = true,
                    IsSucceed = true,
                    Extension = "The password of the requested office 365 user has been updated successfully"
                };
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException();
            }

        }

        /// <summary>
        /// Returns a view of any principal found by DN: its name, account name, enabled flag,
        /// description, display name as Title, all additional properties as name/value pairs, and
        /// the endpoint host name.
        /// </summary>
        public AdObjectDetailsDto GetObjectDetails(AdObjectDto input)
        {
            logger.Info("GetObjectDetails", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var principal = FindPrincipal(principalContext, input.Dn);

                var resourcePropertyCollection = GetObjectProperties(principalContext, principal, false);

                var userCollection = principal.GetUnderlyingObject() as DirectoryEntry;

                // DistinguishedName in the result is the parent container's DN, not the object's
                // own; an entry with no parent gives an empty string.
                string parentDistinguishedName = "";
                if (userCollection != null)
                {
                    //Cannot remove the null check since this might be temporarily being added to database and not present on AD
                    parentDistinguishedName = (userCollection.Parent == null
                        ? "" : userCollection.Parent.Properties["distinguishedName"].Value).ToString();
                }

                logger.Info("GetObjectDetails", "Ou Dn from usercollection: " + parentDistinguishedName);

                var resourceUser = new AdObjectDetailsDto
                {
                    DistinguishedName = parentDistinguishedName,
                    EndpointDnsHostName = endpointDNS,
                    Name = principal.Name,
                    SamAccountName = principal.SamAccountName,
                    IsEnabled = principal.Enabled,
                    Description = resourcePropertyCollection.Description,
                    Title = resourcePropertyCollection.DisplayName,
                    AdditionalProperties = resourcePropertyCollection.AdditionalProps
                        .Select(item => new NameValueModelDto
                        {
                            Name = item.PropertyName,
                            Value = item.Value
                        }).ToList()
                };

                logger.Info("GetObjectDetails", "Ended");
                return resourceUser;
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException();
            }
        }

        /// <summary>
        /// Writes the title and the other submitted properties to the principal found by DN in one
        /// EditProperties call, with title as the main value and the rest as the additional list. A
        /// null Dn returns success without writing anything.
        /// </summary>
        public StatusDto SetObjectDetails(AdObjectDto input)
        {
            logger.Info("SetObjectDetails", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);
                var principal = FindPrincipal(principalContext, input.Dn);

                if (input.Dn != null)
                {
                    // Entries named exactly title, case-sensitive, are excluded here and handled
                    // separately.
                    var additionalProps = input.Props.Where(item => item.Name != "title")
                    .Select(item => new UserInfoValues
                    {
                        AttributeName = item.Name,
                        Value = item.Value,
                        IsMultivalue = false,
                        WillAdd = false
                    }).ToList();

                    // When no title entry is submitted, title is still written, as an empty
                    // string.
                    var titlePropInfo = input.Props.FirstOrDefault(item => item.Name == "title");

                    var title = titlePropInfo == null ? "" : titlePropInfo.Value;

                    var props = new UserInfoValues
                    {
                        AttributeName = "title",
                        Value = title,
                        IsMultivalue = false,
                        WillAdd = false
                    };

                    var result = EditProperties
                    (
                        null,
                        principal.DistinguishedName,
                        "",
                        props,
                        additionalProps
                    );

                    if (!result.IsSucceed)
                        return new StatusDto()
                        {
                            IsSucceed = false,
                            IsSelfCompleted = false,
                            Extension = result.Extension
                        };

                    return new StatusDto
                    {
                        IsSelfCompleted = true,
                        IsSucceed = true,
                        Extension = result.Extension
                    };
                }

                return new StatusDto()
                {
                    IsSucceed = true,
                    IsSelfCompleted = true,
                    Extension = ""
                };

            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Lists the direct members of the group found by DN by reading its member attribute, which
        /// holds member DNs. Each DN is bound over LDAP on the same connected server, and the
        /// display name is used as Name, falling back to cn.
        /// </summary>
        public AdObjectsListDto GetGroupMembers(AdObjectDto input)
        {
            logger.Info("GetGroupMembers", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                //Required context to save later
                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                // A DN with no matching group throws on GetUnderlyingObject, and the catch
                // rethrows without a message.
                var groupResource = ((DirectoryEntry)FindPrincipal(principalContext, input.Dn).GetUnderlyingObject());

                var members = groupResource.Properties["member"]
                    .Cast<string>()
                    .Select(item => new DirectoryEntry("LDAP://" + principalContext.ConnectedServer + "/" + item))
                    .Select(item => new AdObjectDto
                    {
                        Dn = (string)item.Properties["distinguishedName"].Value,
                        Name = (string)item.Properties["displayname"].Value
                        ?? (string)item.Properties["cn"].Value,
                        EndpointId = input.EndpointId
                    })
                    .ToList();

                var adObjectsList = new AdObjectsListDto
                {
                    Items = members,
                    TotalCount = members.Count,
                    EndpointDnsHostName = endpointDNS
                };

                logger.Info("GetGroupMembers", "Ended");
                return adObjectsList;
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException();
            }
        }
        /// <summary>
        /// Adds the items flagged IsActive to the group input.Dn and removes the others, all in one
        /// PowerShell batch sent through ExecuteAdBatch. The endpoint comes from the first item, so
        /// an empty list throws before any batch is built.
        /// </summary>
        public StatusDto UpdateGroupMembers(AdObjectsListDto input)
        {
            logger.Info("UpdateGroupMembers", "Started");

            try
            {
                var endpointDnsHostName =
                    Endpoints.GetEndpointById(input.Items.First().EndpointId).DnsHostName;
                var toBeAdded = input.Items.Where(item => item.IsActive)
                    .Select(item => item.Dn).ToList();
                var toBeRemoved = input.Items.Where(item => !item.IsActive)
                    .Select(item => item.Dn).ToList();

                if (toBeAdded.Any() || toBeRemoved.Any())
                {
                    // $obj is declared once and reassigned by each statement. Each member DN is
                    // escaped for the LDAP filter first, and then for the double-quoted PowerShell
                    // string that contains the filter. The group DN is escaped for the
                    // single-quoted -identity argument.
                    var batch = "";

                    // Declare one obj praram.
                    batch += "$obj = \"\";";

                    // adding username
                    foreach (var selectedObj in toBeAdded)
                    {
                        // For an added member, get-ADObject resolves the DN through an LDAP filter
                        // into $obj, which add-adgroupmember then receives as -Members.
                        batch +=
                            @"$obj = get-ADObject -LDAPFilter ""(distinguishedName="
                            + EscapeForDoubleQuotes(EscapeLdapFilterValue(selectedObj))
                            + @")"";" +
                             @" add-adgroupmember -identity '"
                            + EscapeForSingleQuotes(input.Dn)
                            + @"' -Members $obj; ";

                    }

                    // removing username
                    foreach (var selectedObj in toBeRemoved)
                    {
                        // For a removal, the member name is the first comma-separated part of the
                        // DN with CN= stripped: CN=svc01,OU=Staff,DC=corp,DC=local gives svc01.
                        // That name is passed as -members alongside the piped $obj, with
                        // -confirm:$false so no prompt blocks the batch.
                        var tempObjRow = selectedObj.Split(',');

                        batch +=
                            @"$obj = get-ADObject -LDAPFilter ""(distinguishedName="
                            + EscapeForDoubleQuotes(EscapeLdapFilterValue(selectedObj))
                            + @")"" | remove-adgroupmember -identity '"
                            + EscapeForSingleQuotes(input.Dn)
                            + @"' -members '" + EscapeForSingleQuotes(tempObjRow[0].Replace("CN=", ""))
                            + @"' -confirm:$false;";
                    }

                    // The last argument is the group DN in the form that
                    // Helpers.GetAdObjectDnForDomainPrinciple builds for the endpoint host. An
                    // unsuccessful batch throws, and the catch rewraps it.
                    var result = ExecuteAdBatch(batch, input.EndpointId, new List<ADMoveObjectDto>(), Helpers.GetAdObjectDnForDomainPrinciple(input.Dn, endpointDnsHostName));

                    if (!result.IsSucceed)
                        throw new KnownException("Updating members.");
                }

                return new StatusDto()
                {
                    IsSucceed = true,
                    IsSelfCompleted = true,
                    Extension = ""
                };

            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Returns the people reached through the group's managedBy DN; when managedBy is empty,
        /// the group's own DN is used instead. Only indirect members are listed, meaning recursive
        /// members whose Name differs from the Name of every direct member.
        /// </summary>
        public GroupMangaedByDto GetGroupAdmin(AdObjectDto input)
        {
            logger.Info("GetGroupAdmin", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                //Required context to save later
                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var groupResource = (DirectoryEntry)FindPrincipal(principalContext, input.Dn).GetUnderlyingObject();

                // GroupPrincipal.FindByIdentity returns null when the DN does not identify a
                // group. GetMembers then throws, and the failure surfaces as a KnownException.
                var groupPrinciple = GroupPrincipal.FindByIdentity(principalContext,
                    IdentityType.DistinguishedName,
                    groupResource.Properties[ADGroupsProperties.ADG_GROUPS_MANAGED_BY].Value as string ?? input.Dn);

                logger.Info("GetGroupAdmin", "Group manager Found.");

                AdObjectsListDto people = new AdObjectsListDto();

                var groupMemberExplicitList = groupPrinciple.GetMembers().ToList();
                var groupMemberIndirectList = groupPrinciple.GetMembers(true).ToList();

                // Example: direct members A and B with recursive members A, B and C leave People
                // holding only C. Because matching is by Name, a different principal that shares a
                // direct member's name is dropped too.
                groupMemberIndirectList = groupMemberIndirectList.Where(item => groupMemberExplicitList.All(item2 => item2.Name != item.Name)).ToList();

                people.Items = groupMemberIndirectList.Select(item => new AdObjectDto { Dn = item.DistinguishedName, Name = item.Name }).ToList();
                people.TotalCount = groupMemberIndirectList.Count;

                var adObjectsList = new GroupMangaedByDto
                {
                    People = people,
                    EndpointDnsHostName = endpointDNS,
                    GrossPropertyBag = new GeneralProperity
                    {
                        IsSelfCompleted = true,
                        IsSucceed = true,
                        Extension = string.Empty
                    }
                };
                logger.Info("GetGroupAdmin", "Ended");
                return adObjectsList;
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }
        /// <summary>
        /// The EditProperties result is only written to the log. The method reports success
        /// whatever that result contains, and only an exception produces a failure.
        /// </summary>
        public StatusDto UpdateGroupAdmin(GroupMangaedByDto input)
        {
            logger.Info("UpdateGroupAdmin", "Started");

            try
            {
                //Responsible to save the changes to directory
                var endpointDnsHostName =
                    Endpoints.GetEndpointById(input.People.Items.First().EndpointId).DnsHostName;

                // The group (DistinguishedName) is the object being edited. Only the first item is
                // used as the managedBy value, because managedBy holds a single DN. An empty list
                // throws from First() before the Value check is reached.
                var resourcePath = input.DistinguishedName;

                //just set the managed by value is enough so no need to loop
                var result =
                    EditProperties(null,
                        resourcePath,
                        "",
                        new UserInfoValues
                        {
                            AttributeName = ADGroupsProperties.ADG_GROUPS_MANAGED_BY,
                            Value = input.People != null && input.People.Items != null && input.People.Items.Count > 0 ? input.People.Items.First().Dn : "",
                            IsMultivalue = false,
                            WillAdd = false
                        }
                    );

                logger.Info("UpdateGroupAdmin", "Edit Results:" + result);

                return new StatusDto()
                {
                    IsSucceed = true,
                    IsSelfCompleted = true,
                    Extension = ""
                };

            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Lists the groups the object found by DN belongs to, taken from its memberOf attribute,
        /// which does not include the primary group. Each group DN is resolved through
        /// Helpers.GetRootPathAndParseDns, which receives the context by ref and can replace it;
        /// Name falls back to cn.
        /// </summary>
        public AdObjectsListDto GetObjectMemberOf(AdObjectDto input)
        {
            logger.Info("GetObjectMemberOf", "Started");

            try
            {
                var endpoint = Endpoints.GetEndpointById(input.EndpointId);
                var endpointDNS = endpoint.DnsHostName;

                //Responsible to save the changes to directory
                var principalContext = Helpers.GetDomainPrincipal("", endpointDNS);

                var assocGroups =
                    ((DirectoryEntry)FindPrincipal(principalContext, input.Dn).GetUnderlyingObject()).Properties[
                        ADUsersProperties.AD_USERS_MEMBER_OF];

                var people = new List<AdObjectDto>();

                // An empty attribute gives an empty list and a TotalCount of 0.
                if (assocGroups != null)
                    people = assocGroups.Cast<string>()
                        .Select(adObjectDn => Helpers.GetRootPathAndParseDns(ref principalContext, adObjectDn))
                        .Select(item => new AdObjectDto
                        {
                            Dn = (string)item.Properties["distinguishedName"].Value,
                            Name = (string)item.Properties["name"].Value ?? (string)item.Properties["cn"].Value,
                            EndpointId = input.EndpointId
                        })
                        .ToList();

                var adObjectsList = new AdObjectsListDto
                {
                    Items = people,
                    TotalCount = people.Count,
                    EndpointDnsHostName = endpointDNS
                };

                logger.Info("GetObjectMemberOf", "Ended");
                return adObjectsList;
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Builds one PowerShell batch in the same way as UpdateGroupMembers and runs it on the
        /// endpoint of the first item, so an empty list throws. Items flagged IsActive become
        /// additions, and the rest become removals.
        /// </summary>
        public StatusDto UpdateObjectMemberOf(AdObjectsListDto input)
        {
            logger.Info("UpdateObjectMemberOf", "Started");

            try
            {
                var endpointDnsHostName =
                    Endpoints.GetEndpointById(input.Items.First().EndpointId).DnsHostName;

                var toBeAdded = input.Items.Where(item => item.IsActive)
                    .Select(item => item.Dn).ToList();
                var toBeRemoved = input.Items.Where(item => !item.IsActive)
                    .Select(item => item.Dn).ToList();

                if (toBeAdded.Any() || toBeRemoved.Any())
                {
                    var batch = "";

                    // Declare one obj praram.
                    batch += "$obj = \"\";";

                    // adding username
                    foreach (var selectedObj in toBeAdded)
                    {
                        // Here the listed DNs are the groups, and the member is resolved from the
                        // object's DN through RetrieveLinks. This means every statement adds
                        // or removes the same member.
                        batch +=
                            @"$obj = get-ADObject -LDAPFilter ""(distinguishedName="
                            + EscapeForDoubleQuotes(EscapeLdapFilterValue(selectedObj))
                            + @")"";" +
                             @" add-adgroupmember -identity '"
                             + EscapeForSingleQuotes(selectedObj)
                             + @"' -Members '" + EscapeForSingleQuotes(Convert.ToString(Helpers.RetrieveLinks(input.Dn).First().LinkId)) + "'; ";

                    }

                    // removing username
                    foreach (var selectedObj in toBeRemoved)
                    {
                        // Each statement calls Helpers.RetrieveLinks(input.Dn) again, so the
                        // lookup is repeated once per listed group, and First throws when it
                        // returns no links.
                        batch +=
                            @"$obj = get-ADObject -LDAPFilter ""(distinguishedName="
                            + EscapeForDoubleQuotes(EscapeLdapFilterValue(selectedObj))
                            + @")"" | remove-adgroupmember -identity '"
                            + EscapeForSingleQuotes(selectedObj)
                            + @"' -members '" + EscapeForSingleQuotes(Convert.ToString(Helpers.RetrieveLinks(input.Dn).First().LinkId)) + "' -confirm:$false;";
                    }

                    // Unlike UpdateGroupMembers, this call passes an empty string as the last
                    // ExecuteAdBatch argument.
                    var result = ExecuteAdBatch(batch, input.Items.First().EndpointId, new List<ADMoveObjectDto>(), "");

                    if (!result.IsSucceed)
                        throw new KnownException("Updating Object Member of list!");

                    //However the member of structure is mentioned in SQL server service there is no need to do that at SQL
                }

                return new StatusDto()
                {
                    IsSucceed = true,
                    IsSelfCompleted = true,
                    Extension = ""
                };

            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        /// <summary>
        /// Registers a rollback task, described as moving objects back, that carries the
        /// RepeatDevice flag and the move list, and only then calls MoveObjects. The task is
        /// therefore registered even when the move throws.
        /// </summary>
        public StatusDto MoveObjectToOu(ADMoveObjectListDto input)
        {
            logger.Info("MoveObjectToOu", "Started");

            try
            {
                AddDoRollBackTask("Moving Object back to its original OU", new
                {
                    repeatDevice = input.RepeatDevice,
                    moveObjectDtolist = input.MoveObjectDtolist
                });

                return MoveObjects(input);
            }
            catch (Exception ex)
            {
                logger.Error(errorId: LoggingExceptionHandler.ExceptionHandling(ex, GetType().Namespace),
                    ex: new KnownException(string.Format(ex.Message)));
                throw new KnownException(ex.Message);
            }
        }

        #endregion

    }
}
