using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.DAL.Entities;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The users, contacts and groups of the organizations' directories: each is made on the
    /// organization's Active Directory (through its agent) and recorded in an ActiveDirectoryObject
    /// row by its distinguished name. An object is named by its row id or by its distinguished name.
    /// A directory operation that fails throws, with the directory's message.
    /// </summary>
    public class ActiveDirectoryObjectTransaction : TransactionBase, IActiveDirectoryObjectTransaction
    {
        #region Properties

        public IEndpointsTransaction Endpoints { get; set; }

        #endregion

        public ActiveDirectoryObjectTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Private

        private static Organization GetOrganization(int organizationId) =>
            OrganizationDirectory.Find(organizationId) ?? throw new InvalidOperationException("Organization " + organizationId + " does not exist");

        private static IQueryable<ActiveDirectoryObject> Rows(UnitOfWork uow) => uow.Repository<ActiveDirectoryObject>();

        /// <summary>The row of an object, by its id or its distinguished name (null when there is none).</summary>
        private static ActiveDirectoryObject FindRow(string idOrDn)
        {
            var rows = Rows(new UnitOfWork());
            return int.TryParse(idOrDn, out var id) ? rows.FirstOrDefault(x => x.Id == id) : rows.FirstOrDefault(x => x.DistinguishedName == idOrDn);
        }

        private static ActiveDirectoryObject GetRow(string idOrDn) =>
            FindRow(idOrDn) ?? throw new InvalidOperationException("Active Directory object " + idOrDn + " does not exist");

        /// <summary>The organization given, else that of the object's row.</summary>
        private static Organization OrganizationOf(int organizationId, string idOrDn) =>
            GetOrganization(organizationId != 0 ? organizationId : GetRow(idOrDn).OrganizationId);

        private static string DnOf(string idOrDn) => FindRow(idOrDn)?.DistinguishedName ?? idOrDn;

        private T Call<T>(Organization organization, Func<IActiveDirectoryEndpoint, T> operation) =>
            OrganizationDirectory.Call(Endpoints, organization, operation);

        /// <summary>Runs a directory operation; its failure throws with the directory's message.</summary>
        private StatusDto Run(Organization organization, Func<IActiveDirectoryEndpoint, StatusPDto> operation)
        {
            var status = Call(organization, operation);
            if (status == null || !status.IsSucceed)
            {
                throw new InvalidOperationException(string.Join("; ", status?.Errors ?? new List<string>()));
            }
            return Ok(new StatusDto());
        }

        private static string TypeName(int objectType) => ((ActiveDirectoryObjectType)objectType).ToString().ToLower();

        private static void Change(int rowId, Action<ActiveDirectoryObject> change)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ActiveDirectoryObject>();
                var row = rows.FirstOrDefault(x => x.Id == rowId);
                if (row != null)
                {
                    change(row);
                    rows.Update(row);
                }
                scope.Complete();
            }
        }

        private static AdObjectDto ToAdObject(AdObjectPDto item) => new AdObjectDto
        {
            DdObjectGudId = FindRow(item.DistinguishedName)?.Id.ToString(),
            Name = item.Name,
            DisplayName = item.DisplayName,
            ObjectType = item.ObjectType,
            OuPath = item.OuPath,
            DistinguishedName = item.DistinguishedName,
            UserPrincipalName = item.UserPrincipalName,
            EmailAddress = item.EmailAddress,
            IsEnabled = item.IsEnabled
        };

        private static ActiveDirectoryObjectDto ToDto(ActiveDirectoryObject row, Organization organization) => new ActiveDirectoryObjectDto
        {
            ActiveDirectoryObjectId = row.Id,
            ActiveDirectoryObjectType = row.ObjectType,
            SystemName = row.SystemName,
            DisplayName = row.DisplayName,
            DistinguishedName = row.DistinguishedName,
            UPN = row.UPN,
            Email = row.Email,
            OuPath = row.OuPath,
            OU = row.OuPath,
            IsDisabled = row.IsDisabled,
            OrganizationId = row.OrganizationId,
            OrganizationName = organization?.SystemName,
            OwnerId = row.OwnerId,
            DateAdded = row.DateAdded
        };


        #endregion

        #region Public

        /// <summary>
        /// Makes the object (ActiveDirectoryObjectType: user, contact or group) in the OU given (else
        /// the organization's OU) and records it; a group gets the ListMembers (distinguished names)
        /// as members. guid is kept as the object's GUID; capacity, when above 0, is the most objects
        /// of that type the organization may hold. A name (UPN for a user, e-mail for a contact or
        /// group) that the organization already holds is refused (409).
        /// </summary>
        public ActiveDirectoryObjectDto AddActiveDirectoryObject(ActiveDirectoryObjectDto input, string guid, int capacity)
        {
            var organization = GetOrganization(input.OrganizationId);
            var type = input.ActiveDirectoryObjectType;
            var existing = Rows(new UnitOfWork()).Where(x => x.OrganizationId == organization.Id && x.ObjectType == type).ToList();
            var key = type == (int)ActiveDirectoryObjectType.User ? input.UPN : type == (int)ActiveDirectoryObjectType.Contact ? input.Email : input.SystemName;
            if (existing.Any(x => string.Equals(key, type == (int)ActiveDirectoryObjectType.User ? x.UPN : type == (int)ActiveDirectoryObjectType.Contact ? x.Email : x.SystemName, StringComparison.OrdinalIgnoreCase)))
            {
                return Fail(input, HttpStatusCode.Conflict, "Active Directory " + TypeName(type) + " " + key + " already exists");
            }
            if (capacity > 0 && existing.Count >= capacity)
            {
                return Fail(input, HttpStatusCode.Forbidden, "The organization holds the most " + TypeName(type) + "s it may");
            }

            var ouPath = ContainerOf(organization, input.OU);
            var made = Call(organization, directory => directory.CreateActiveDirectoryObject(new ActiveDirectoryObjectPDto
            {
                OrganizationName = organization.SystemName,
                OuPath = ouPath,
                Name = input.SystemName,
                ObjectType = TypeName(type),
                DisplayName = input.DisplayName,
                EmailAddress = input.Email,
                UserPrincipalName = input.UPN,
                Password = input.Password
            }));
            var row = new ActiveDirectoryObject
            {
                OrganizationId = organization.Id,
                ObjectType = type,
                SystemName = input.SystemName,
                DisplayName = input.DisplayName,
                DistinguishedName = made.DistinguishedName,
                UPN = input.UPN,
                Email = input.Email,
                OuPath = made.OuPath,
                IsDisabled = type == (int)ActiveDirectoryObjectType.User && !made.IsEnabled,
                OwnerId = organization.OwnerId,
                AddedBy = input.ApiUserId,
                DateAdded = DateTime.Now
            };
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ActiveDirectoryObject>().Add(row);
                scope.Complete();
            }
            if (input.IsDisabled && type == (int)ActiveDirectoryObjectType.User)
            {
                UpdateActiveDirectoryUserStatus(ToDto(row, organization), new ActiveDirectoryObjectStatusDto { IsEnabled = false });
            }
            if (input.ListMembers != null && input.ListMembers.Count > 0)
            {
                UpdateGroupMembers(new AdObjectsListDto
                {
                    OrganizationId = organization.Id,
                    DistinguishedName = row.DistinguishedName,
                    Items = input.ListMembers.Select(m => new AdObjectDto { DistinguishedName = DnOf(m), IsActive = true }).ToList()
                });
            }
            var result = ToDto(FindRow(row.Id.ToString()), organization);
            result.Guid = guid;
            result = Ok(result);
            result.HttpStatus = HttpStatusCode.Created;
            return result;
        }

        /// <summary>
        /// The OU path of ou: the organization's OU when empty, a path as given, else a container of
        /// that name under the organization's OU, made when the directory lacks it.
        /// </summary>
        private string ContainerOf(Organization organization, string ou)
        {
            if (string.IsNullOrEmpty(ou))
            {
                return organization.OuPath;
            }
            if (ou.Contains("="))
            {
                return ou;
            }
            var path = "OU=" + ou + "," + organization.OuPath;
            var existing = Call(organization, directory => directory.GetChildOUs(new ActiveDirectorySettingsPDto(), organization.OuPath));
            if (!(existing.OrganizationalUnits ?? new List<string>()).Contains(path, StringComparer.OrdinalIgnoreCase))
            {
                Run(organization, directory => directory.CreateAdSubOu(new OrganizationSubOuPDto { OrganizationName = organization.SystemName, ParentOu = organization.OuPath, Name = ou }));
            }
            return path;
        }

        /// <summary>The object with its state on the directory; null when there is no such row (or of another type than objectType, when given).</summary>
        public ActiveDirectoryObjectDto GetActiveDirectoryObjectDetails(int adObjectId, int objectType = 0)
        {
            var row = FindRow(adObjectId.ToString());
            if (row == null || (objectType != 0 && row.ObjectType != objectType))
            {
                return null;
            }
            var organization = GetOrganization(row.OrganizationId);
            var details = Call(organization, directory => directory.GetObjectDetails(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = row.DistinguishedName }));
            var dto = ToDto(row, organization);
            dto.DisplayName = details.DisplayName;
            dto.Email = details.EmailAddress ?? dto.Email;
            dto.IsDisabled = row.ObjectType == (int)ActiveDirectoryObjectType.User && !details.IsEnabled;
            dto.ManagedBy = details.ManagedBy;
            dto.GeneralProfile = Profile(row, details);
            if (row.ObjectType == (int)ActiveDirectoryObjectType.Group)
            {
                dto.ListMembers = GetGroupMembers(new AdObjectDto { DistinguishedName = row.DistinguishedName }).Items.Select(m => m.DistinguishedName).ToList();
            }
            return Ok(dto);
        }

        public ActiveDirectoryObjectDto GetActiveDirectoryObject(int adObjectId) => GetActiveDirectoryObjectDetails(adObjectId);

        /// <summary>
        /// Removes the object from the directory (one the directory no longer holds is only
        /// forgotten) and its row.
        /// </summary>
        public StatusDto DeleteActiveDirectoryObject(int adObjectId)
        {
            var row = FindRow(adObjectId.ToString());
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "Active Directory object " + adObjectId + " does not exist");
            }
            var organization = GetOrganization(row.OrganizationId);
            Call(organization, directory => directory.DeleteActiveDirectoryObject(new ActiveDirectoryObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = row.DistinguishedName }));
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ActiveDirectoryObject>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto { Message = "Active Directory " + TypeName(row.ObjectType) + " " + row.SystemName + " deleted" });
        }

        /// <summary>The objects of the organization (of ActiveDirectoryObjectType ObjectType when given), by name or display name, a page at a time.</summary>
        public ActiveDirectoryObjectListDto GetAllActiveDirectoryObjects(ActiveDirectoryObjectSearchDto searchDetails)
        {
            var organization = GetOrganization(searchDetails.OrganizationId);
            var rows = Rows(new UnitOfWork()).Where(x => x.OrganizationId == organization.Id && (searchDetails.ObjectType == 0 || x.ObjectType == searchDetails.ObjectType)).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.SystemName + " " + x.DisplayName + " " + x.UPN + " " + x.Email).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(x => x.Id).ToList();
            var page = searchDetails.PageSize > 0 ? rows.Skip(Math.Max(searchDetails.PageNumber - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : rows;
            return Ok(new ActiveDirectoryObjectListDto { Items = page.Select(x => ToDto(x, organization)).ToList(), TotalCount = rows.Count });
        }

        /// <summary>Sets the user's password (an empty one changes nothing) and its state to Enable.</summary>
        public StatusDto ChangeUserPassword(string userDn, ActiveDirectoryChangePasswordDto userPassDto)
        {
            if (string.IsNullOrWhiteSpace(userPassDto.NewPassword))
            {
                return Ok(new StatusDto());
            }
            var row = GetRow(userDn);
            var organization = GetOrganization(row.OrganizationId);
            Run(organization, directory => directory.ChangePassword(new AdUserPasswordPDto { OrganizationName = organization.SystemName, DistinguishedName = row.DistinguishedName, NewPassword = userPassDto.NewPassword }));
            if (userPassDto.ForceChangePasswordNextLogon)
            {
                var account = GetAccountSettings(new ADUserAccountSettingDto { OrganizationId = organization.Id, UserDn = row.DistinguishedName });
                account.RequirePasswordOnNextLogon = true;
                UpdateAccountSettings(account);
            }
            return EnableDisableActiveDirectoryObject(organization.ServerRoleId, row.UPN, row.DistinguishedName, new ActiveDirectoryObjectStatusDto { IsEnabled = userPassDto.Enable });
        }

        public StatusDto ChangeActiveDirectoryPassword(ActiveDirectoryObjectDto adObject, ActiveDirectoryChangePasswordDto userPassDto) =>
            ChangeUserPassword((adObject ?? throw new InvalidOperationException("Active Directory object does not exist")).DistinguishedName, userPassDto);

        /// <summary>Enables or disables the user (by its distinguished name, else its UPN).</summary>
        public StatusDto EnableDisableActiveDirectoryObject(int serverRoleId, string userUPN, string userDN, ActiveDirectoryObjectStatusDto statusDto)
        {
            var row = FindRow(userDN) ?? Rows(new UnitOfWork()).FirstOrDefault(x => x.UPN == userUPN) ?? throw new InvalidOperationException("User " + (userDN ?? userUPN) + " does not exist");
            if (row.IsDisabled == !statusDto.IsEnabled)
            {
                return Ok(new StatusDto());
            }
            return ToggleAdUserState(new AdUsersDto { OrganizationId = row.OrganizationId, DistinguishedName = row.DistinguishedName });
        }

        public StatusDto UpdateActiveDirectoryUserStatus(ActiveDirectoryObjectDto adObject, ActiveDirectoryObjectStatusDto statusDto) =>
            EnableDisableActiveDirectoryObject(0, adObject?.UPN, (adObject ?? throw new InvalidOperationException("Active Directory object does not exist")).DistinguishedName, statusDto);

        public ActiveDirectoryGeneralProfileDto GetSharePointUserGeneralProfile(EnterpriseUserDto dto) => GeneralProfile(dto, true);

        public ActiveDirectoryGeneralProfileDto GetSkypeUserGeneralProfile(EnterpriseUserDto dto, bool checkExistence) => GeneralProfile(dto, checkExistence);

        public ActiveDirectoryGeneralProfileDto GetUserMailboxGeneralProfile(EnterpriseUserDto dto, bool checkExistence = true) => GeneralProfile(dto, checkExistence);

        /// <summary>The directory user of the organization named UserName (its name or UPN); a missing one is 404 when checkExistence.</summary>
        private ActiveDirectoryGeneralProfileDto GeneralProfile(EnterpriseUserDto dto, bool checkExistence)
        {
            var row = Rows(new UnitOfWork()).Where(x => x.OrganizationId == dto.OrganizationId && x.ObjectType == (int)ActiveDirectoryObjectType.User).ToList()
                .FirstOrDefault(x => string.Equals(x.SystemName, dto.UserName, StringComparison.OrdinalIgnoreCase) || string.Equals(x.UPN, dto.UserName, StringComparison.OrdinalIgnoreCase));
            if (row == null)
            {
                var missing = new ActiveDirectoryGeneralProfileDto { UserPrincipalName = dto.UserName };
                return checkExistence ? Fail(missing, HttpStatusCode.NotFound, "User " + dto.UserName + " does not exist") : Ok(missing);
            }
            var profile = GetAdObjectGeneralProfile(new AdObjectDto { DistinguishedName = row.DistinguishedName });
            return Ok(new ActiveDirectoryGeneralProfileDto { UserPrincipalName = row.UPN, DisplayName = profile.DisplayName, FirstName = profile.FirstName, LastName = profile.LastName, IsEnabled = !row.IsDisabled });
        }

        public UserGeneralProfileDto GetAdObjectGeneralProfile(AdObjectDto input)
        {
            var row = GetRow(input.DdObjectGudId ?? input.DistinguishedName);
            var organization = GetOrganization(row.OrganizationId);
            var details = Call(organization, directory => directory.GetObjectDetails(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = row.DistinguishedName }));
            return Ok(Profile(row, details));
        }

        private static UserGeneralProfileDto Profile(ActiveDirectoryObject row, AdObjectDetailsPDto details) => new UserGeneralProfileDto
        {
            DdObjectGudId = row.Id.ToString(),
            OrganizationId = row.OrganizationId,
            FirstName = details.FirstName,
            LastName = details.LastName,
            DisplayName = details.DisplayName,
            EmailAddress = details.EmailAddress,
            Office = details.Office,
            Department = details.Department,
            Company = details.Company,
            JobTitle = details.JobTitle,
            PhoneNumber = details.PhoneNumber
        };

        /// <summary>The user's subOu / userName general profile; null when there is no such user.</summary>
        public UserGeneralProfileDto GetActiveDirectoryGeneralProperties(string subOu, string userName, bool checkExistence)
        {
            var row = Rows(new UnitOfWork()).Where(x => x.ObjectType == (int)ActiveDirectoryObjectType.User).ToList()
                .FirstOrDefault(x => (string.Equals(x.SystemName, userName, StringComparison.OrdinalIgnoreCase) || string.Equals(x.UPN, userName, StringComparison.OrdinalIgnoreCase))
                    && (string.IsNullOrEmpty(subOu) || (x.DistinguishedName ?? "").EndsWith(subOu, StringComparison.OrdinalIgnoreCase)));
            return row == null ? null : GetAdObjectGeneralProfile(new AdObjectDto { DdObjectGudId = row.Id.ToString() });
        }

        public UserGeneralProfileDto GetADObjectGeneralProperties(int organizationId, string adObjectId) =>
            GetAdObjectGeneralProfile(new AdObjectDto { OrganizationId = organizationId, DdObjectGudId = adObjectId });

        /// <summary>Writes the general profile to the directory; the row keeps the display name.</summary>
        public StatusDto UpdateGeneralProperties(UserGeneralProfileDto userProfileDto)
        {
            var row = GetRow(userProfileDto.DdObjectGudId);
            var organization = GetOrganization(row.OrganizationId);
            var status = Run(organization, directory => directory.SetObjectDetails(new AdObjectPDto
            {
                OrganizationName = organization.SystemName,
                DistinguishedName = row.DistinguishedName,
                FirstName = userProfileDto.FirstName,
                LastName = userProfileDto.LastName,
                DisplayName = userProfileDto.DisplayName,
                EmailAddress = userProfileDto.EmailAddress,
                Office = userProfileDto.Office,
                Department = userProfileDto.Department,
                Company = userProfileDto.Company,
                JobTitle = userProfileDto.JobTitle,
                PhoneNumber = userProfileDto.PhoneNumber
            }));
            if (!string.IsNullOrEmpty(userProfileDto.DisplayName))
            {
                Change(row.Id, x => x.DisplayName = userProfileDto.DisplayName);
            }
            return status;
        }

        public StatusDto UpdateADObjectGeneralProperties(int organizationId, UserGeneralProfileDto userProfileDto) => UpdateGeneralProperties(userProfileDto);

        /// <summary>Enables a disabled user, disables an enabled one.</summary>
        public StatusDto ToggleAdUserState(AdUsersDto input)
        {
            var organization = OrganizationOf(input.OrganizationId, input.DistinguishedName);
            var dn = DnOf(input.DistinguishedName);
            var status = Run(organization, directory => directory.ToggleUserState(new AdObjectsPDto { OrganizationName = organization.SystemName, DistinguishedNames = new List<string> { dn } }));
            var row = FindRow(dn);
            if (row != null)
            {
                Change(row.Id, x => x.IsDisabled = !x.IsDisabled);
            }
            status.Message = "The state of the user has been toggled";
            return status;
        }

        public StatusDto ChangeAdUserPassword(AdUserPasswordDto input)
        {
            var organization = OrganizationOf(input.OrganizationId, input.DistinguishedName);
            var dn = DnOf(input.DistinguishedName);
            var status = Run(organization, directory => directory.ChangePassword(new AdUserPasswordPDto { OrganizationName = organization.SystemName, DistinguishedName = dn, NewPassword = input.NewPassword }));
            status.Message = "The password of the user has been updated";
            return status;
        }

        public StatusDto UpdateAccountSettings(ADUserAccountSettingDto accountExpiryDateDto)
        {
            var organization = OrganizationOf(accountExpiryDateDto.OrganizationId, accountExpiryDateDto.UserDn);
            return Run(organization, directory => directory.SetAccountExpiryDate(new ADUpdateAccountExpiryDatePDto
            {
                OrganizationName = organization.SystemName,
                DistinguishedName = DnOf(accountExpiryDateDto.UserDn),
                ExpiryDateTime = accountExpiryDateDto.ExpiryDateTime,
                SetToNeverExpire = accountExpiryDateDto.SetToNeverExpire,
                RequirePasswordOnNextLogon = accountExpiryDateDto.RequirePasswordOnNextLogon
            }));
        }

        public ADUserAccountSettingDto GetAccountSettings(ADUserAccountSettingDto input)
        {
            var organization = OrganizationOf(input.OrganizationId, input.UserDn);
            var dn = DnOf(input.UserDn);
            var account = Call(organization, directory => directory.GetAdAccountExpiryDate(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = dn }));
            return Ok(new ADUserAccountSettingDto
            {
                OrganizationId = organization.Id,
                UserDn = dn,
                UserPrincipalName = FindRow(dn)?.UPN,
                ExpiryDateTime = account.ExpiryDateTime,
                SetToNeverExpire = account.SetToNeverExpire,
                RequirePasswordOnNextLogon = account.RequirePasswordOnNextLogon
            });
        }

        public ADUserAccountSettingDto GetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input)
        {
            input.OrganizationId = organizationId;
            input.UserDn = input.UserDn ?? input.DdObjectGudId;
            return GetAccountSettings(input);
        }

        public StatusDto SetObjectAccountSettings(int organizationId, ADUserAccountSettingDto input)
        {
            input.OrganizationId = organizationId;
            input.UserDn = input.UserDn ?? input.DdObjectGudId;
            return UpdateAccountSettings(input);
        }

        public AdObjectDetailsDto GetObjectDetails(AdObjectDto input)
        {
            var idOrDn = input.DistinguishedName ?? input.DdObjectGudId;
            var organization = OrganizationOf(input.OrganizationId, idOrDn);
            var details = Call(organization, directory => directory.GetObjectDetails(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = DnOf(idOrDn) }));
            return Ok(new AdObjectDetailsDto
            {
                Name = details.Name,
                DisplayName = details.DisplayName,
                ObjectType = details.ObjectType,
                DistinguishedName = details.DistinguishedName,
                EmailAddress = details.EmailAddress,
                UserPrincipalName = details.UserPrincipalName,
                IsEnabled = details.IsEnabled
            });
        }

        public AdObjectDetailsDto GetObjectDetails(int organizationId, AdObjectDto input)
        {
            input.OrganizationId = organizationId;
            return GetObjectDetails(input);
        }

        public StatusDto SetObjectDetails(AdObjectDto input)
        {
            var idOrDn = input.DistinguishedName ?? input.DdObjectGudId;
            var organization = OrganizationOf(input.OrganizationId, idOrDn);
            var dn = DnOf(idOrDn);
            var status = Run(organization, directory => directory.SetObjectDetails(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = dn, DisplayName = input.DisplayName, EmailAddress = input.EmailAddress }));
            var row = FindRow(dn);
            if (row != null)
            {
                Change(row.Id, x =>
                {
                    x.DisplayName = input.DisplayName ?? x.DisplayName;
                    x.Email = input.EmailAddress ?? x.Email;
                });
            }
            return status;
        }

        public StatusDto SetObjectDetails(int organizationId, AdObjectDto input)
        {
            input.OrganizationId = organizationId;
            return SetObjectDetails(input);
        }

        private AdObjectsListDto List(int organizationId, string idOrDn, Func<IActiveDirectoryEndpoint, Organization, string, AdObjectsListPDto> read)
        {
            var organization = OrganizationOf(organizationId, idOrDn);
            var dn = DnOf(idOrDn);
            var items = (Call(organization, directory => read(directory, organization, dn)).Objects ?? new List<AdObjectPDto>()).Select(ToAdObject).ToList();
            return Ok(new AdObjectsListDto { OrganizationId = organization.Id, DistinguishedName = dn, Items = items, TotalCount = items.Count });
        }

        public AdObjectsListDto GetGroupMembers(AdObjectDto input) =>
            List(input.OrganizationId, input.DistinguishedName ?? input.DdObjectGudId, (directory, organization, dn) => directory.GetGroupMembers(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = dn }));

        public AdObjectsListDto GetObjectMemberDetails(AdObjectDto input) => GetGroupMembers(input);

        public AdObjectsListDto GetObjectMemberOf(AdObjectDto input) =>
            List(input.OrganizationId, input.DistinguishedName ?? input.DdObjectGudId, (directory, organization, dn) => directory.GetObjectMemberOf(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = dn }));

        public AdObjectsListDto GetObjectMemberOfDetails(AdObjectDto input) => GetObjectMemberOf(input);

        private StatusDto UpdateList(AdObjectsListDto input, Func<IActiveDirectoryEndpoint, AdObjectsListPDto, StatusPDto> update)
        {
            var organization = OrganizationOf(input.OrganizationId, input.DistinguishedName);
            var list = new AdObjectsListPDto
            {
                OrganizationName = organization.SystemName,
                DistinguishedName = DnOf(input.DistinguishedName),
                Objects = (input.Items ?? new List<AdObjectDto>()).Select(x => new AdObjectPDto { DistinguishedName = DnOf(x.DistinguishedName ?? x.DdObjectGudId), IsActive = x.IsActive }).ToList()
            };
            return Run(organization, directory => update(directory, list));
        }

        /// <summary>Adds the items marked IsActive to the group, removes the others.</summary>
        public StatusDto UpdateGroupMembers(AdObjectsListDto input) => UpdateList(input, (directory, list) => directory.UpdateGroupMembers(list));

        /// <summary>Adds the object to the groups (items) marked IsActive, removes it from the others.</summary>
        public StatusDto UpdateObjectMemberOf(AdObjectsListDto input) => UpdateList(input, (directory, list) => directory.UpdateObjectMemberOf(list));

        public StatusDto UpdateObjectMemberOfDetails(AdObjectsListDto input) => UpdateObjectMemberOf(input);

        public GroupMangaedByDto GetGroupAdmin(AdObjectDto input)
        {
            var idOrDn = input.DistinguishedName ?? input.DdObjectGudId;
            var organization = OrganizationOf(input.OrganizationId, idOrDn);
            var admin = Call(organization, directory => directory.GetGroupAdmin(new AdObjectPDto { OrganizationName = organization.SystemName, DistinguishedName = DnOf(idOrDn) }));
            return Ok(new GroupMangaedByDto { OrganizationId = organization.Id, DistinguishedName = admin.DistinguishedName, ManagedBy = admin.ManagedBy, GroupManagedBy = admin.ManagedBy });
        }

        public GroupMangaedByDto GetObjectAdmin(AdObjectDto input) => GetGroupAdmin(input);

        /// <summary>The group is managed by ManagedBy; "org-admin" names the organization's administrators.</summary>
        public StatusDto UpdateGroupAdmin(GroupMangaedByDto input)
        {
            var organization = OrganizationOf(input.OrganizationId, input.DistinguishedName);
            var managedBy = string.Equals(input.GroupManagedBy, "org-admin", StringComparison.OrdinalIgnoreCase) ? organization.SystemName + " administrators" : DnOf(input.ManagedBy ?? input.GroupManagedBy);
            return Run(organization, directory => directory.UpdateGroupAdmin(new GroupMangaedByPDto { OrganizationName = organization.SystemName, DistinguishedName = DnOf(input.DistinguishedName), ManagedBy = managedBy }));
        }

        public StatusDto UpdateObjectAdmin(GroupMangaedByDto input) => UpdateGroupAdmin(input);

        public StatusDto UpdateObjectAdmin(string groupDn, GroupMangaedByDto input)
        {
            input.DistinguishedName = groupDn;
            return UpdateGroupAdmin(input);
        }

        /// <summary>Moves the objects to DestinationOUPath; their rows follow them.</summary>
        public StatusDto MoveObjectToOu(ADMoveObjectListDto input)
        {
            var organization = GetOrganization(input.OrganizationId);
            var objects = (input.Objects ?? new List<AdObjectDto>()).Select(x => DnOf(x.DistinguishedName ?? x.DdObjectGudId)).ToList();
            var status = Run(organization, directory => directory.MoveObjectToOu(new AdObjectsListPDto
            {
                OrganizationName = organization.SystemName,
                TargetOu = input.DestinationOUPath,
                Objects = objects.Select(dn => new AdObjectPDto { DistinguishedName = dn }).ToList()
            }));
            foreach (var row in objects.Select(FindRow).Where(x => x != null))
            {
                Change(row.Id, x =>
                {
                    x.DistinguishedName = "CN=" + x.SystemName + "," + input.DestinationOUPath;
                    x.OuPath = input.DestinationOUPath;
                });
            }
            return status;
        }

        #endregion
    }
}
