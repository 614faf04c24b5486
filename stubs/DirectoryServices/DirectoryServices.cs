// The members of System.DirectoryServices (DirectoryEntry) and System.DirectoryServices.AccountManagement
// (PrincipalContext, UserPrincipal, GroupPrincipal) that the API's Active Directory transactions call.
// Mono lacks AccountManagement, its DirectoryEntry binds over LDAP, and no directory server can be had
// here: this stand-in, compiled into the API, does the work on the Active Directory agent of the server
// that the LDAP path or the context names (by address or name; else of the organization whose OU holds
// the object). An object is named by its distinguished name in the directory of the top organization
// whose OU path it ends with (the agent keeps a sub-OU's objects there). Its objectGUID is the
// name-based GUID of its distinguished name (the agent keeps none); an account is never locked there,
// so unlocking changes nothing. Every object found is an account (AuthenticablePrincipal), a group
// too, whose state the agent answers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace System.DirectoryServices
{
    /// <summary>The directory of an object: the agent of the server named, else of the object's organization.</summary>
    internal static class Directory
    {
        public static Organization OrganizationOf(string dn) =>
            new UnitOfWork().Repository<Organization>().Where(x => x.OuPath != null && x.OuPath != "" && x.ParentId == 0).ToList()
                .Where(x => (dn ?? "").EndsWith(x.OuPath, StringComparison.OrdinalIgnoreCase)).OrderByDescending(x => x.OuPath.Length).FirstOrDefault();

        /// <summary>The operation on the agent, told the organization of the object (null for one outside any organization).</summary>
        public static T Call<T>(string server, string dn, Func<IActiveDirectoryEndpoint, string, T> operation)
        {
            var organization = OrganizationOf(dn);
            var ip = new UnitOfWork().Repository<Server>().ToList().FirstOrDefault(x => server != null && (x.Ip == server || string.Equals(x.Name, server, StringComparison.OrdinalIgnoreCase)
                || string.Equals(x.Name + "." + x.Domain, server, StringComparison.OrdinalIgnoreCase)))?.Ip ?? (organization == null ? null : OrganizationDirectory.ServerIp(organization.ServerRoleId))
                ?? throw new InvalidOperationException("The server is not operational: " + (server ?? dn));
            using (var agent = Autofac.ResolutionExtensions.Resolve<IEndpointsTransaction>(AutofacWebApiConfig.Container).GetActiveDirectoryEndpoint(ip))
            {
                return operation(agent, organization?.SystemName);
            }
        }

        public static void Check(StatusPDto status)
        {
            if (status == null || !status.IsSucceed)
                throw new InvalidOperationException(string.Join("; ", status?.Errors ?? new List<string>()));
        }

        public static Guid GuidOf(string dn) => new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes((dn ?? "").ToLowerInvariant())));
    }

    [Flags]
    public enum AuthenticationTypes
    {
        None = 0,
        Secure = 1,
        SecureSocketsLayer = 2
    }

    public class DirectoryEntry : IDisposable
    {
        private PropertyCollection _properties;

        public DirectoryEntry(string path) : this(path, null, null)
        {
        }

        public DirectoryEntry(string path, string username, string password)
        {
            Path = path;
            Username = username;
            Password = password;
        }

        public DirectoryEntry(string path, string username, string password, AuthenticationTypes authenticationType) : this(path, username, password)
        {
            AuthenticationType = authenticationType;
        }

        public string Path { get; set; }

        /// <summary>How the entry binds (SecureSocketsLayer: over SSL); the agent is reached the same way whatever it asks.</summary>
        public AuthenticationTypes AuthenticationType { get; set; } = AuthenticationTypes.Secure;

        public string Username { get; set; }

        public string Password { get; set; }

        /// <summary>The server of the path ("LDAP://server/DN"; null for "LDAP://DN").</summary>
        internal string Server
        {
            get
            {
                var rest = Path.Contains("://") ? Path.Substring(Path.IndexOf("://", StringComparison.Ordinal) + 3) : Path;
                var slash = rest.IndexOf('/');
                return slash < 0 || rest.Substring(0, slash).Contains("=") ? null : rest.Substring(0, slash);
            }
        }

        internal string Dn => Server == null ? (Path.Contains("://") ? Path.Substring(Path.IndexOf("://", StringComparison.Ordinal) + 3) : Path) : Path.Substring(Path.IndexOf(Server, StringComparison.Ordinal) + Server.Length + 1);

        public string Name => Dn.Split(',')[0];

        public string SchemaClassName => (string)Properties["objectClass"].Value;

        /// <summary>The objects right below this one (an organization's OU or sub-OU).</summary>
        public IEnumerable Children => Call((agent, organization) => agent.GetOrganizationObjects(new OrganizationObjectSearchPDto { OrganizationName = organization, OuPath = Dn }))
            .Objects.Where(x => string.Equals(x.DistinguishedName.Substring(x.DistinguishedName.IndexOf(',') + 1), Dn, StringComparison.OrdinalIgnoreCase))
            .Select(x => new DirectoryEntry(Path.Substring(0, Path.Length - Dn.Length) + x.DistinguishedName, Username, Password)).ToList();

        /// <summary>
        /// Close does nothing here, unlike the .NET class, which closes the entry and releases the
        /// system resources bound to it.
        /// </summary>
        public void Close()
        {
        }

        public DirectoryEntry Parent => Dn.Contains(",") ? new DirectoryEntry(Path.Substring(0, Path.Length - Dn.Length) + Dn.Substring(Dn.IndexOf(',') + 1), Username, Password) : null;

        public PropertyCollection Properties => _properties ?? (_properties = new PropertyCollection(this));

        internal T Call<T>(Func<IActiveDirectoryEndpoint, string, T> operation) => Directory.Call(Server, Dn, operation);

        /// <summary>Deletes the object and all below it.</summary>
        public void DeleteTree() =>
            Directory.Check(Call((agent, organization) => agent.DeleteActiveDirectoryObject(new ActiveDirectoryObjectPDto { OrganizationName = organization, DistinguishedName = Dn })));

        /// <summary>Moves the object under the parent (an OU).</summary>
        public void MoveTo(DirectoryEntry newParent) =>
            Directory.Check(Call((agent, organization) => agent.MoveObjectToOu(new AdObjectsListPDto
            {
                OrganizationName = organization, TargetOu = newParent.Dn, Objects = new List<AdObjectPDto> { new AdObjectPDto { DistinguishedName = Dn } }
            })));

        /// <summary>Writes the attributes changed since the object was read.</summary>
        public void CommitChanges() => Properties.Commit();

        public void Dispose()
        {
        }
    }

    /// <summary>The attributes of an object, read from the agent at first use (the distinguished name and name come from the path).</summary>
    public class PropertyCollection
    {
        private readonly DirectoryEntry _entry;
        private readonly Dictionary<string, PropertyValueCollection> _values = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);
        private AdObjectDetailsPDto _details;

        internal PropertyCollection(DirectoryEntry entry)
        {
            _entry = entry;
        }

        private AdObjectDetailsPDto Details => _details ?? (_details = _entry.Call((agent, organization) => agent.GetObjectDetails(new AdObjectPDto { OrganizationName = organization, DistinguishedName = _entry.Dn })));

        private IEnumerable<string> Read(string name)
        {
            switch (name.ToLowerInvariant())
            {
                case "distinguishedname": return new[] { _entry.Dn };
                // These names come from the first part of the distinguished name, after its '=',
                // here; Active Directory keeps sAMAccountName as an attribute of its own, which
                // may differ from cn.
                case "name": case "cn": case "ou": case "samaccountname": return new[] { _entry.Name.Substring(_entry.Name.IndexOf('=') + 1) };
                case "displayname": return new[] { Details.DisplayName };
                case "givenname": return new[] { Details.FirstName };
                case "sn": return new[] { Details.LastName };
                case "mail": return new[] { Details.EmailAddress };
                case "userprincipalname": return new[] { Details.UserPrincipalName };
                case "description": return new[] { Details.Description };
                case "title": return new[] { Details.JobTitle };
                case "company": return new[] { Details.Company };
                case "department": return new[] { Details.Department };
                case "physicaldeliveryofficename": return new[] { Details.Office };
                case "telephonenumber": return new[] { Details.PhoneNumber };
                case "managedby": return new[] { Details.ManagedBy };
                // objectClass holds one value here, the agent's object type, so Value gives a
                // string; Active Directory holds the whole class chain, for which the .NET Value
                // gives an array.
                case "objectclass": return new[] { Details.ObjectType };
                // objectGUID is the GUID's string form here, where the .NET class gives a byte
                // array.
                case "objectguid": return new[] { Directory.GuidOf(_entry.Dn).ToString() };
                case "accountdisabled": return new[] { (!Details.IsEnabled).ToString() };
                case "member": return List((agent, organization) => agent.GetGroupMembers(new AdObjectPDto { OrganizationName = organization, DistinguishedName = _entry.Dn }));
                case "memberof": return List((agent, organization) => agent.GetObjectMemberOf(new AdObjectPDto { OrganizationName = organization, DistinguishedName = _entry.Dn }));
                default: return new string[0];
            }
        }

        private IEnumerable<string> List(Func<IActiveDirectoryEndpoint, string, AdObjectsListPDto> read) =>
            (_entry.Call(read).Objects ?? new List<AdObjectPDto>()).Select(x => x.DistinguishedName).ToList();

        /// <summary>The names of the attributes the object holds.</summary>
        public ICollection PropertyNames => new[] { "distinguishedName", "name", "cn", "sAMAccountName", "displayName", "givenName", "sn", "mail", "userPrincipalName", "description", "title",
            "company", "department", "physicalDeliveryOfficeName", "telephoneNumber", "managedBy", "objectClass", "objectGUID" }.Where(Contains).ToList();

        public bool Contains(string name) => Read(name).Any(x => !string.IsNullOrEmpty(x));

        public PropertyValueCollection this[string name]
        {
            get
            {
                if (!_values.TryGetValue(name, out var values))
                    _values[name] = values = new PropertyValueCollection(Read(name).Where(x => x != null));
                return values;
            }
        }

        internal void Commit()
        {
            string Changed(string name) => _values.TryGetValue(name, out var v) && v.Changed ? (v.Value as string ?? "") : null;
            var dn = _entry.Dn;
            if (_values.TryGetValue("member", out var members) && members.Changed)
            {
                var before = Read("member").ToList();
                var after = members.Cast<string>().ToList();
                var changes = after.Except(before, StringComparer.OrdinalIgnoreCase).Select(m => new AdObjectPDto { DistinguishedName = m, IsActive = true })
                    .Concat(before.Except(after, StringComparer.OrdinalIgnoreCase).Select(m => new AdObjectPDto { DistinguishedName = m, IsActive = false })).ToList();
                Directory.Check(_entry.Call((agent, organization) => agent.UpdateGroupMembers(new AdObjectsListPDto { OrganizationName = organization, DistinguishedName = dn, Objects = changes })));
            }
            if (Changed("managedBy") != null)
                Directory.Check(_entry.Call((agent, organization) => agent.UpdateGroupAdmin(new GroupMangaedByPDto { OrganizationName = organization, DistinguishedName = dn, ManagedBy = Changed("managedBy") })));
            var details = new AdObjectPDto
            {
                DistinguishedName = dn, DisplayName = Changed("displayName"), FirstName = Changed("givenName"), LastName = Changed("sn"), EmailAddress = Changed("mail"),
                Description = Changed("description"), JobTitle = Changed("title"), Company = Changed("company"), Department = Changed("department"),
                Office = Changed("physicalDeliveryOfficeName"), PhoneNumber = Changed("telephoneNumber")
            };
            Directory.Check(_entry.Call((agent, organization) => { details.OrganizationName = organization; return agent.SetObjectDetails(details); }));
            foreach (var value in _values.Values)
                value.Changed = false;
            _details = null;
        }
    }

    public class PropertyValueCollection : IEnumerable
    {
        private readonly List<object> _values;

        internal PropertyValueCollection(IEnumerable<string> values)
        {
            _values = values.Cast<object>().ToList();
        }

        internal bool Changed { get; set; }

        public int Count => _values.Count;

        /// <summary>The single value (null when there is none); setting it replaces every value.</summary>
        public object Value
        {
            get => _values.Count == 0 ? null : _values.Count == 1 ? _values[0] : _values.ToArray();
            set
            {
                _values.Clear();
                if (value != null) _values.Add(value);
                Changed = true;
            }
        }

        public int Add(object value)
        {
            _values.Add(value);
            Changed = true;
            return _values.Count - 1;
        }

        public void Remove(object value)
        {
            // Every value whose string form matches, case ignored, is dropped here; the .NET class
            // removes only the first value equal to the argument.
            _values.RemoveAll(x => string.Equals(Convert.ToString(x), Convert.ToString(value), StringComparison.OrdinalIgnoreCase));
            Changed = true;
        }

        public IEnumerator GetEnumerator() => _values.GetEnumerator();
    }
}

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine,
        Domain,
        ApplicationDirectory
    }

    public enum IdentityType
    {
        SamAccountName,
        Name,
        UserPrincipalName,
        DistinguishedName,
        Sid,
        Guid
    }

    /// <summary>The domain of a server: objects are found on its agent by their distinguished names.</summary>
    public class PrincipalContext : IDisposable
    {
        public PrincipalContext(ContextType contextType, string name) : this(contextType, name, null)
        {
        }

        public PrincipalContext(ContextType contextType, string name, string container)
        {
            ContextType = contextType;
            ConnectedServer = name;
            Container = container;
        }

        public ContextType ContextType { get; }

        public string ConnectedServer { get; }

        /// <summary>The domain of the server (dc1.corp.example: DC=corp,DC=example).</summary>
        public string BaseDn => Directory.Call(ConnectedServer, null, (agent, organization) => agent.GetADDomainDN(new ActiveDirectorySettingsPDto { DomainController = ConnectedServer }).DistinguishedName);

        public string Container { get; }

        public void Dispose()
        {
        }
    }

    public class Principal : IDisposable
    {
        private readonly DirectoryEntry _entry;

        internal Principal(PrincipalContext context, DirectoryEntry entry)
        {
            Context = context;
            _entry = entry;
        }

        public PrincipalContext Context { get; }

        public string DistinguishedName => _entry.Dn;

        public string Name => (string)_entry.Properties["name"].Value;

        public string SamAccountName => (string)_entry.Properties["sAMAccountName"].Value;

        public string UserPrincipalName => (string)_entry.Properties["userPrincipalName"].Value;

        public string DisplayName => (string)_entry.Properties["displayName"].Value;

        public object GetUnderlyingObject() => _entry;

        internal T Call<T>(Func<IActiveDirectoryEndpoint, string, T> operation) => _entry.Call(operation);

        /// <summary>The object of the identity (a distinguished name) on the context's server; null when it holds none.</summary>
        public static Principal FindByIdentity(PrincipalContext context, string identityValue) => Find(context, identityValue, (c, e) => new Principal(c, e));

        /// <summary>
        /// The identity type is ignored here, and the value must be a distinguished name under an
        /// organization's OU; the .NET method also resolves sAMAccountName, user principal name,
        /// SID, GUID and the other identity types.
        /// </summary>
        public static Principal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue) => FindByIdentity(context, identityValue);

        internal static T Find<T>(PrincipalContext context, string dn, Func<PrincipalContext, DirectoryEntry, T> make) where T : Principal
        {
            if (string.IsNullOrEmpty(dn) || Directory.OrganizationOf(dn) == null)
                return null;
            var entry = new DirectoryEntry("LDAP://" + context.ConnectedServer + "/" + dn);
            try
            {
                var objectClass = (string)entry.Properties["objectClass"].Value;
                // When T is a subclass, make builds it whatever the object's class, so
                // UserPrincipal.FindByIdentity gives a group as a UserPrincipal; the .NET method
                // gives null for an object of another class.
                return objectClass == null ? null : typeof(T) != typeof(Principal) ? make(context, entry)
                    : (T)(Principal)(objectClass == "group" ? new GroupPrincipal(context, entry) : objectClass == "user" ? new UserPrincipal(context, entry) : new AuthenticablePrincipal(context, entry));
            }
            catch (Exception)
            {
                // Any failure, an unreachable server included, gives null here, where the .NET
                // class throws, for instance PrincipalServerDownException.
                return null;
            }
        }

        /// <summary>
        /// Save on a plain Principal writes nothing here, where the .NET class writes the
        /// principal's changes to the store.
        /// </summary>
        public virtual void Save()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An account: its state and password are written by Save.</summary>
    public class AuthenticablePrincipal : Principal
    {
        private bool? _enabled;
        private string _password;
        private bool _expire;

        internal AuthenticablePrincipal(PrincipalContext context, DirectoryEntry entry) : base(context, entry)
        {
        }

        public bool? Enabled
        {
            get => _enabled ?? !bool.Parse((string)((DirectoryEntry)GetUnderlyingObject()).Properties["AccountDisabled"].Value);
            set => _enabled = value;
        }

        /// <summary>
        /// The password is held until Save here, where the .NET method sets it on the store at once
        /// for a saved account.
        /// </summary>
        public void SetPassword(string newPassword) => _password = newPassword;

        public void ExpirePasswordNow() => _expire = true;

        public void UnlockAccount()
        {
        }

        public override void Save()
        {
            var dn = DistinguishedName;
            if (_password != null)
                Directory.Check(Call((agent, organization) => agent.ChangePassword(new AdUserPasswordPDto { OrganizationName = organization, DistinguishedName = dn, NewPassword = _password })));
            if (_expire)
            {
                var account = Call((agent, organization) => agent.GetAdAccountExpiryDate(new AdObjectPDto { OrganizationName = organization, DistinguishedName = dn }));
                account.RequirePasswordOnNextLogon = true;
                Directory.Check(Call((agent, organization) => { account.OrganizationName = organization; return agent.SetAccountExpiryDate(account); }));
            }
            var wanted = _enabled;
            _enabled = null;
            if (wanted.HasValue && wanted != Enabled)
                Directory.Check(Call((agent, organization) => agent.ToggleUserState(new AdObjectsPDto { OrganizationName = organization, DistinguishedNames = new List<string> { dn } })));
            _password = null;
            _expire = false;
        }
    }

    public class UserPrincipal : AuthenticablePrincipal
    {
        internal UserPrincipal(PrincipalContext context, DirectoryEntry entry) : base(context, entry)
        {
        }

        public static new UserPrincipal FindByIdentity(PrincipalContext context, string identityValue) => Find(context, identityValue, (c, e) => new UserPrincipal(c, e));

        public static new UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue) => FindByIdentity(context, identityValue);
    }

    /// <summary>
    /// Deriving from AuthenticablePrincipal gives groups Enabled, SetPassword and Save's account
    /// writes here; the .NET GroupPrincipal derives from Principal.
    /// </summary>
    public class GroupPrincipal : AuthenticablePrincipal
    {
        internal GroupPrincipal(PrincipalContext context, DirectoryEntry entry) : base(context, entry)
        {
        }

        public static new GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue) => Find(context, identityValue, (c, e) => new GroupPrincipal(c, e));

        public static new GroupPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue) => FindByIdentity(context, identityValue);

        /// <summary>The members; recursive: with the members of the member groups.</summary>
        public IEnumerable<Principal> GetMembers(bool recursive = false)
        {
            var found = new List<Principal>();
            foreach (string dn in ((DirectoryEntry)GetUnderlyingObject()).Properties["member"])
            {
                var member = Find(Context, dn, (c, e) => new Principal(c, e));
                if (member == null || found.Any(x => x.DistinguishedName == dn))
                    continue;
                found.Add(member);
                // With recursive set, member groups are returned along with their members here;
                // the .NET method returns only the non-group principals it reaches.
                if (recursive && (string)((DirectoryEntry)member.GetUnderlyingObject()).Properties["objectClass"].Value == "group")
                    found.AddRange(Find(Context, dn, (c, e) => new GroupPrincipal(c, e)).GetMembers(true).Where(x => found.All(y => y.DistinguishedName != x.DistinguishedName)));
            }
            return found;
        }
    }
}
