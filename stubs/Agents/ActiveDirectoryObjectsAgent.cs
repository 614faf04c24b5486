// The agents' stand-in (see Program.cs): the objects of an organization's directory. Users,
// contacts, groups and sub-OUs live under the organization's OU, keyed by distinguished name
// (CN=name,<OU path> or OU=name,<parent OU>); groups keep their members, organizations their UPN
// suffixes and list-object mode. State is in memory, like the rest of the stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;

namespace Agents
{
    public partial class ActiveDirectoryAgent
    {
        const string OrganizationalUnit = "organizationalUnit";

        class DirectoryObject
        {
            public AdObjectDetailsPDto Details;
            public string OuPath;
            public string Password;
            public ADUpdateAccountExpiryDatePDto Account = new ADUpdateAccountExpiryDatePDto { SetToNeverExpire = true };
            public readonly HashSet<string> Members = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        class Directory
        {
            public readonly Dictionary<string, DirectoryObject> Objects = Names.Map<DirectoryObject>();
            public readonly HashSet<string> Suffixes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public bool ListObjectMode;
        }

        readonly Dictionary<string, Directory> _directories = Names.Map<Directory>();

        Directory Of(string organization)
        {
            if (!_organizations.ContainsKey(organization ?? ""))
                throw new InvalidOperationException("Organization " + organization + " does not exist");
            if (!_directories.TryGetValue(organization, out var directory))
                _directories[organization] = directory = new Directory();
            return directory;
        }

        DirectoryObject FindObject(string organization, string distinguishedName) =>
            Of(organization).Objects.TryGetValue(distinguishedName ?? "", out var found) ? found : throw new InvalidOperationException("Object " + distinguishedName + " does not exist");

        static string RootOu(string organization) => "OU=" + organization;

        public ActiveDirectoryObjectPDto CreateActiveDirectoryObject(ActiveDirectoryObjectPDto adObject)
        {
            var directory = Of(adObject.OrganizationName);
            var ouPath = string.IsNullOrEmpty(adObject.OuPath) ? RootOu(adObject.OrganizationName) : adObject.OuPath;
            if (ouPath != RootOu(adObject.OrganizationName) && !directory.Objects.ContainsKey(ouPath))
                throw new InvalidOperationException("OU " + ouPath + " does not exist");
            var dn = "CN=" + adObject.Name + "," + ouPath;
            if (directory.Objects.ContainsKey(dn))
                throw new InvalidOperationException("Object " + dn + " already exists");
            var isUser = string.Equals(adObject.ObjectType, "user", StringComparison.OrdinalIgnoreCase);
            directory.Objects[dn] = new DirectoryObject
            {
                OuPath = ouPath,
                Password = adObject.Password,
                Details = new AdObjectDetailsPDto
                {
                    Name = adObject.Name, ObjectType = adObject.ObjectType, DistinguishedName = dn, DisplayName = adObject.DisplayName,
                    FirstName = adObject.FirstName, LastName = adObject.LastName, EmailAddress = adObject.EmailAddress,
                    UserPrincipalName = adObject.UserPrincipalName, IsEnabled = isUser
                }
            };
            return new ActiveDirectoryObjectPDto
            {
                OrganizationName = adObject.OrganizationName, OuPath = ouPath, Name = adObject.Name, ObjectType = adObject.ObjectType, DistinguishedName = dn,
                DisplayName = adObject.DisplayName, FirstName = adObject.FirstName, LastName = adObject.LastName, EmailAddress = adObject.EmailAddress,
                UserPrincipalName = adObject.UserPrincipalName, IsEnabled = isUser
            };
        }

        public StatusPDto DeleteActiveDirectoryObject(ActiveDirectoryObjectPDto userPDto) =>
            Remove(userPDto.OrganizationName, userPDto.DistinguishedName) ? Program.Succeeded() : Program.Failed("Object " + userPDto.DistinguishedName + " does not exist");

        bool Remove(string organization, string distinguishedName)
        {
            var directory = Of(organization);
            var below = directory.Objects.Keys.Where(k => k.EndsWith("," + distinguishedName, StringComparison.OrdinalIgnoreCase)).ToList();
            if (!directory.Objects.Remove(distinguishedName ?? ""))
                return false;
            foreach (var child in below)
                directory.Objects.Remove(child);
            foreach (var group in directory.Objects.Values)
                group.Members.RemoveWhere(m => m.Equals(distinguishedName, StringComparison.OrdinalIgnoreCase) || below.Contains(m));
            return true;
        }

        public OrganizationObjectsPDto GetOrganizationObjects(OrganizationObjectSearchPDto input) => new OrganizationObjectsPDto
        {
            Objects = Of(input.OrganizationName).Objects.Values
                .Where(o => string.IsNullOrEmpty(input.ObjectType) || string.Equals(o.Details.ObjectType, input.ObjectType, StringComparison.OrdinalIgnoreCase))
                .Where(o => string.IsNullOrEmpty(input.OuPath) || input.OuPath == RootOu(input.OrganizationName) || o.Details.DistinguishedName.EndsWith("," + input.OuPath, StringComparison.OrdinalIgnoreCase))
                .Where(o => string.IsNullOrEmpty(input.SearchKey) || (o.Details.Name + " " + o.Details.DisplayName).IndexOf(input.SearchKey, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(o => Public(o, input.OrganizationName)).ToList()
        };

        public OrganizationStatsPDto GetOrganizationStats(OrganizationStatsInputPDto input)
        {
            var objects = Of(input.OrganizationName).Objects.Values.Where(o => string.IsNullOrEmpty(input.OuPath) || input.OuPath == RootOu(input.OrganizationName) || o.Details.DistinguishedName.EndsWith("," + input.OuPath, StringComparison.OrdinalIgnoreCase))
                .Select(o => o.Details.ObjectType).ToList();
            int Count(string type) => objects.Count(t => string.Equals(t, type, StringComparison.OrdinalIgnoreCase));
            return new OrganizationStatsPDto
            {
                OrganizationDn = RootOu(input.OrganizationName),
                TotalUsers = Count("user"), TotalContacts = Count("contact"), TotalGroups = Count("group"), TotalSubOus = Count(OrganizationalUnit)
            };
        }

        public StatusPDto CreateAdSubOu(OrganizationSubOuPDto input)
        {
            var directory = Of(input.OrganizationName);
            var parent = string.IsNullOrEmpty(input.ParentOu) ? RootOu(input.OrganizationName) : input.ParentOu;
            if (parent != RootOu(input.OrganizationName) && !directory.Objects.ContainsKey(parent))
                return Program.Failed("OU " + parent + " does not exist");
            var dn = "OU=" + input.Name + "," + parent;
            if (directory.Objects.ContainsKey(dn))
                return Program.Failed("OU " + dn + " already exists");
            directory.Objects[dn] = new DirectoryObject { OuPath = parent, Details = new AdObjectDetailsPDto { Name = input.Name, DisplayName = input.Name, ObjectType = OrganizationalUnit, DistinguishedName = dn } };
            return Program.Succeeded();
        }

        public OrganizationalUnitListPDto GetChildOUs(ActiveDirectorySettingsPDto activeDirectorySettingsPDto, string parentOU) => new OrganizationalUnitListPDto
        {
            OrganizationalUnits = string.IsNullOrEmpty(parentOU)
                ? _organizations.Keys.Select(RootOu).ToList()
                : _directories.Values.SelectMany(d => d.Objects.Values).Where(o => o.Details.ObjectType == OrganizationalUnit && string.Equals(o.OuPath, parentOU, StringComparison.OrdinalIgnoreCase))
                    .Select(o => o.Details.DistinguishedName).ToList()
        };

        /// <summary>The domain of the domain controller's name (dc1.corp.example: DC=corp,DC=example).</summary>
        public OrganizationUnitDnPDto GetADDomainDN(ActiveDirectorySettingsPDto activeDirectorySettingsPDto) => new OrganizationUnitDnPDto
        {
            DistinguishedName = string.Join(",", (activeDirectorySettingsPDto.DomainController ?? "").Split('.').Skip(1).Select(p => "DC=" + p))
        };

        public ADOrganizationListObjectModePDto IsListObjectModeEnabledOnServer(ADOrganizationListObjectModePDto input) =>
            new ADOrganizationListObjectModePDto { IsEnabled = _directories.Values.Any(d => d.ListObjectMode) };

        public DomainControllerListPDto GetDomainControllers(ActiveDirectorySettingsPDto activeDirectorySettingsPDto) =>
            new DomainControllerListPDto { DomainControllers = new List<string> { activeDirectorySettingsPDto.DomainController } };

        public StatusPDto ChangePassword(AdUserPasswordPDto input) => User(input.OrganizationName, input.DistinguishedName, o => o.Password = input.NewPassword);

        public StatusPDto ToggleUserState(AdObjectsPDto input)
        {
            foreach (var dn in input.DistinguishedNames ?? new List<string>())
            {
                var status = User(input.OrganizationName, dn, o => o.Details.IsEnabled = !o.Details.IsEnabled);
                if (!status.IsSucceed)
                    return status;
            }
            return Program.Succeeded();
        }

        StatusPDto User(string organization, string distinguishedName, Action<DirectoryObject> change)
        {
            if (!Of(organization).Objects.TryGetValue(distinguishedName ?? "", out var found) || !string.Equals(found.Details.ObjectType, "user", StringComparison.OrdinalIgnoreCase))
                return Program.Failed("User " + distinguishedName + " does not exist");
            change(found);
            return Program.Succeeded();
        }

        public StatusPDto DeleteMultipleObjects(AdObjectsPDto input)
        {
            var missing = (input.DistinguishedNames ?? new List<string>()).Where(dn => !Remove(input.OrganizationName, dn)).ToList();
            return missing.Count == 0 ? Program.Succeeded() : Program.Failed("Objects " + string.Join("; ", missing) + " do not exist");
        }

        public AdObjectDetailsPDto GetObjectDetails(AdObjectPDto input) => FindObject(input.OrganizationName, input.DistinguishedName).Details;

        public StatusPDto SetObjectDetails(AdObjectPDto input)
        {
            var details = FindObject(input.OrganizationName, input.DistinguishedName).Details;
            details.DisplayName = input.DisplayName ?? details.DisplayName;
            details.FirstName = input.FirstName ?? details.FirstName;
            details.LastName = input.LastName ?? details.LastName;
            details.EmailAddress = input.EmailAddress ?? details.EmailAddress;
            details.Office = input.Office ?? details.Office;
            details.Department = input.Department ?? details.Department;
            details.Company = input.Company ?? details.Company;
            details.JobTitle = input.JobTitle ?? details.JobTitle;
            details.PhoneNumber = input.PhoneNumber ?? details.PhoneNumber;
            details.Description = input.Description ?? details.Description;
            return Program.Succeeded();
        }

        /// <summary>Adds the objects marked IsActive to the group, removes the others.</summary>
        public StatusPDto UpdateGroupMembers(AdObjectsListPDto input)
        {
            var group = FindObject(input.OrganizationName, input.DistinguishedName);
            if (!string.Equals(group.Details.ObjectType, "group", StringComparison.OrdinalIgnoreCase))
                return Program.Failed(input.DistinguishedName + " is not a group");
            foreach (var member in input.Objects ?? new List<AdObjectPDto>())
            {
                FindObject(input.OrganizationName, member.DistinguishedName);
                if (member.IsActive) group.Members.Add(member.DistinguishedName); else group.Members.Remove(member.DistinguishedName);
            }
            return Program.Succeeded();
        }

        public AdObjectsListPDto GetGroupMembers(AdObjectPDto input)
        {
            var directory = Of(input.OrganizationName);
            return new AdObjectsListPDto
            {
                OrganizationName = input.OrganizationName,
                DistinguishedName = input.DistinguishedName,
                Objects = FindObject(input.OrganizationName, input.DistinguishedName).Members.Where(directory.Objects.ContainsKey).Select(m => Public(directory.Objects[m], input.OrganizationName)).ToList()
            };
        }

        public AdObjectsListPDto GetObjectMemberOf(AdObjectPDto input)
        {
            FindObject(input.OrganizationName, input.DistinguishedName);
            return new AdObjectsListPDto
            {
                OrganizationName = input.OrganizationName,
                DistinguishedName = input.DistinguishedName,
                Objects = Of(input.OrganizationName).Objects.Values.Where(g => g.Members.Contains(input.DistinguishedName)).Select(g => Public(g, input.OrganizationName)).ToList()
            };
        }

        /// <summary>Adds the object to the groups marked IsActive, removes it from the others.</summary>
        public StatusPDto UpdateObjectMemberOf(AdObjectsListPDto input)
        {
            FindObject(input.OrganizationName, input.DistinguishedName);
            foreach (var group in input.Objects ?? new List<AdObjectPDto>())
            {
                var status = UpdateGroupMembers(new AdObjectsListPDto
                {
                    OrganizationName = input.OrganizationName,
                    DistinguishedName = group.DistinguishedName,
                    Objects = new List<AdObjectPDto> { new AdObjectPDto { DistinguishedName = input.DistinguishedName, IsActive = group.IsActive } }
                });
                if (!status.IsSucceed)
                    return status;
            }
            return Program.Succeeded();
        }

        public GroupMangaedByPDto GetGroupAdmin(AdObjectPDto input) => new GroupMangaedByPDto
        {
            OrganizationName = input.OrganizationName,
            DistinguishedName = input.DistinguishedName,
            ManagedBy = FindObject(input.OrganizationName, input.DistinguishedName).Details.ManagedBy
        };

        public StatusPDto UpdateGroupAdmin(GroupMangaedByPDto input)
        {
            FindObject(input.OrganizationName, input.DistinguishedName).Details.ManagedBy = input.ManagedBy;
            return Program.Succeeded();
        }

        /// <summary>Moves each object under TargetOu; its group memberships follow it.</summary>
        public StatusPDto MoveObjectToOu(AdObjectsListPDto input)
        {
            var directory = Of(input.OrganizationName);
            if (input.TargetOu != RootOu(input.OrganizationName) && !directory.Objects.ContainsKey(input.TargetOu ?? ""))
                return Program.Failed("OU " + input.TargetOu + " does not exist");
            foreach (var item in input.Objects ?? new List<AdObjectPDto>())
            {
                var moved = FindObject(input.OrganizationName, item.DistinguishedName);
                var dn = "CN=" + moved.Details.Name + "," + input.TargetOu;
                directory.Objects.Remove(item.DistinguishedName);
                moved.OuPath = input.TargetOu;
                moved.Details.DistinguishedName = dn;
                directory.Objects[dn] = moved;
                foreach (var group in directory.Objects.Values.Where(g => g.Members.Remove(item.DistinguishedName)))
                    group.Members.Add(dn);
            }
            return Program.Succeeded();
        }

        public StatusPDto SetAccountExpiryDate(ADUpdateAccountExpiryDatePDto input) => User(input.OrganizationName, input.DistinguishedName, o => o.Account = input);

        public ADUpdateAccountExpiryDatePDto GetAdAccountExpiryDate(AdObjectPDto input)
        {
            var account = FindObject(input.OrganizationName, input.DistinguishedName).Account;
            return new ADUpdateAccountExpiryDatePDto
            {
                OrganizationName = input.OrganizationName, DistinguishedName = input.DistinguishedName, ExpiryDateTime = account.ExpiryDateTime,
                SetToNeverExpire = account.SetToNeverExpire, RequirePasswordOnNextLogon = account.RequirePasswordOnNextLogon
            };
        }

        public StatusPDto CreateOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            foreach (var suffix in input.Suffixes ?? new List<string>())
                Of(input.OrganizationName).Suffixes.Add(suffix);
            return Program.Succeeded();
        }

        public StatusPDto DeleteOrganizationSuffixes(ADOrganizationUpnSuffixesPDto input)
        {
            var missing = (input.Suffixes ?? new List<string>()).Where(s => !Of(input.OrganizationName).Suffixes.Remove(s)).ToList();
            return missing.Count == 0 ? Program.Succeeded() : Program.Failed("Suffix " + string.Join(", ", missing) + " does not exist");
        }

        public OrganizationSuffixesPDto GetUpnSuffixes(OrganizationStatsInputPDto input) =>
            new OrganizationSuffixesPDto { Suffixes = Of(input.OrganizationName).Suffixes.ToList() };

        public StatusPDto ToggleListObjectMode(ADOrganizationListObjectModePDto input)
        {
            Of(input.OrganizationName).ListObjectMode = input.IsEnabled;
            return Program.Succeeded();
        }

        public ADOrganizationListObjectModePDto IsListObjectModeEnabled(ADOrganizationListObjectModePDto input) =>
            new ADOrganizationListObjectModePDto { OrganizationName = input.OrganizationName, IsEnabled = Of(input.OrganizationName).ListObjectMode };

        static AdObjectPDto Public(DirectoryObject o, string organization) => new AdObjectPDto
        {
            OrganizationName = organization, OuPath = o.OuPath, Name = o.Details.Name, ObjectType = o.Details.ObjectType, DistinguishedName = o.Details.DistinguishedName,
            DisplayName = o.Details.DisplayName, FirstName = o.Details.FirstName, LastName = o.Details.LastName, EmailAddress = o.Details.EmailAddress,
            UserPrincipalName = o.Details.UserPrincipalName, IsEnabled = o.Details.IsEnabled
        };
    }
}
