// The types ExgConfController (the Exchange configuration pages) works with, written from its calls:
// the signed-in user, the journal of its actions, the request parameters of its service clients and
// the models of its pages. Its service clients (ExgConfServiceClient, ExchangeServerServiceClient) call
// the API's exchange/{serverRoleId}/... routes.
using System;
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.ExchangeServer;
using Newtonsoft.Json;

namespace BRARENEX.Web.Authentication
{
    /// <summary>The signed-in user of the session (the API knows the user by the session's token).</summary>
    public class UserIdentity
    {
        /// <summary>
        /// Session keys that Current reads the user id and role name from. The user name comes from
        /// ServiceClientBase.UserNameSessionKey instead, so all three keys must match what sign-in
        /// stores.
        /// </summary>
        public const string UserIdSessionKey = "UserId";
        public const string RoleNameSessionKey = "RoleName";

        public int Id { get; set; }
        public string UserName { get; set; }
        public string RoleName { get; set; }

        /// <summary>
        /// Builds a new snapshot on every read, so two reads give different objects and changes to
        /// the returned object never reach the session. With no HttpContext or no session, Id is 0
        /// and both names are null. Id is also 0 unless the stored value is a boxed int, so a
        /// string "42" under UserId gives 0.
        /// </summary>
        public static UserIdentity Current
        {
            get
            {
                var session = HttpContext.Current?.Session;
                return new UserIdentity
                {
                    Id = session?[UserIdSessionKey] is int id ? id : 0,
                    UserName = session?[ServiceClientBase.UserNameSessionKey] as string,
                    RoleName = session?[RoleNameSessionKey] as string
                };
            }
        }
    }
}

namespace BRARENEX.Web.Common.ExceptionHandling
{
    /// <summary>An entry of the web front end's journal (its log), under the id of the place that writes it.</summary>
    public class Journal
    {
        /// <summary>
        /// Creates an entry without writing it; the caller sets Description and then calls Send.
        /// </summary>
        public Journal(Guid id)
        {
            Id = id;
        }

        /// <summary>Writes the entry at once: the message and the record it is about.</summary>
        public Journal(Guid id, string message, object record) : this(id)
        {
            // Appends the record as JSON after a space. Example: message "Added" with record new {
            // Name = "Db1" } gives Added {"Name":"Db1"}. A null record is written as null.
            Description = message + " " + JsonConvert.SerializeObject(record);
            // Because the constructor sends, constructing with this overload is itself the logging
            // call; calling Send again writes a second entry.
            Send();
        }

        public Guid Id { get; }
        public string Description { get; set; }

        /// <summary>
        /// Writes one info line: the id, a space, then Description. A Description that was never
        /// set leaves just the id and the trailing space.
        /// </summary>
        public void Send() => Logger.Info(Id + " " + Description);
    }
}

namespace BRARENEX.Web.Common
{
    public static class ModelHelper
    {
        /// <summary>A model of type T with the values of the same-named members of source.</summary>
        public static T Clone<T>(object source) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(source));
    }
}

namespace BRARENEX.Web.Common.Data
{
    /// <summary>The Exchange commands the pages name; a command's value is its own name.</summary>
    public static class ExpCommands
    {
        /// <summary>
        /// Each value equals its member's own name, so nameof and the constant give the same
        /// string.
        /// </summary>
        public const string SetOutlookAnywhr = "SetOutlookAnywhr";
        public const string GetUserMailbox = "GetUserMailbox";
    }
}

namespace BRARENEX.Web.Common.Enums
{
    /// <summary>The id of a server role, as the pages pass it; by name, the roles of the Office 365 statistics.</summary>
    public enum ServerRoles
    {
        /// <summary>
        /// No explicit values, so the ids are 0, 1 and 2 in declaration order; inserting or
        /// reordering members changes what every stored or sent number means.
        /// </summary>
        SQLSERVER,
        SPWAW,
        Office365
    }

    /// <summary>The kinds of action the Exchange configuration pages report on.</summary>
    public enum JournalTypes
    {
        /// <summary>
        /// Values count from 0 in declaration order: ExgPfMailBoxAdd is 0 and ExgMailDbAdd is 4.
        /// Inserting a member in the middle shifts every later number.
        /// </summary>
        ExgPfMailBoxAdd,
        ExgPfMailBoxUpdate,
        ExgPfMailBoxDelete,
        ExgPfMailBoxAssign,
        ExgMailDbAdd,
        ExgMailDbUpdate,
        ExgMailDbDelete,
        ExgMailDbAssign,
        ExgMailDbPoolAdd,
        ExgMailDbPoolDelete,
        ExgASyncPolicyAdd,
        ExgASyncPolicyDelete,
        ExgASyncPolicyDefault,
        ExgUpdateOutlookAnywhr,
        ExgOrganizationSync,
        ExgUserPoliciesAssign
    }
}

namespace BRARENEX.Web.Data.RequestParameters.Exchange
{
    public class GetAllMailboxDatabasesRequestParameter
    {
        /// <summary>
        /// Typed as the ServerRoles enum, unlike the int serverRoleId of
        /// ExchangeGetUserPoliciesParameter. Newtonsoft writes enums as their number by default, so
        /// the third role goes out as 2.
        /// </summary>
        public ServerRoles ServerRoleId { get; set; }
    }

    public class GetUserMailboxDatabasesRequestParameter
    {
        public string UserName { get; set; }
        public ServerRoles ServerRoleId { get; set; }
    }

    public class GetUserPfMailBoxRequestParameter
    {
        public string UserName { get; set; }
        public ServerRoles ServerRoleId { get; set; }
    }

    public class ExchangeGetUserPoliciesParameter
    {
        /// <summary>
        /// These lower-case names are serialized as written, so the JSON keys are userName,
        /// serverRoleId, serverName and policiesList.
        /// </summary>
        public string userName { get; set; }
        public int serverRoleId { get; set; }
        public string serverName { get; set; }
        /// <summary>
        /// Not initialized, so it is null until set.
        /// </summary>
        public UserPoliciesModel policiesList { get; set; }
    }

    public class InvokeExpCommandParameter
    {
        public string Command { get; set; }
        public string TargetExchange { get; set; }
        /// <summary>
        /// Get-only and created with the object, so it is never null. Callers add entries instead
        /// of assigning a new dictionary, and adding a key that already exists throws
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, string> Parameters { get; } = new Dictionary<string, string>();
    }
}

namespace BRARENEX.Web.Data.RequestParameters.Servers
{
    public class OrganizationSearchParameter
    {
        public int Id { get; set; }
        public int ServerRoleId { get; set; }
        public bool AD { get; set; }
    }
}

namespace BRARENEX.Web.Models
{
    /// <summary>The outcome of an action of the pages, as its result partial shows it.</summary>
    public class ActionResultModel
    {
        /// <summary>
        /// Declaring the two-argument constructor removes the implicit one, so this keeps new
        /// ActionResultModel() and object initializers compiling.
        /// </summary>
        public ActionResultModel()
        {
        }

        /// <summary>
        /// Leaves IsSuccessful false; a caller reporting success must set it.
        /// </summary>
        public ActionResultModel(string message, JournalTypes journalType)
        {
            ResultMessage = message;
            JournalType = journalType;
        }

        public bool IsSuccessful { get; set; }
        public string ResultMessage { get; set; }
        /// <summary>
        /// Always the same text as ResultMessage, and read-only.
        /// </summary>
        public string ResultMessageForListing => ResultMessage;
        public JournalTypes JournalType { get; set; }
    }

    /// <summary>The data of a service client's answer.</summary>
    public class ServiceResult<T>
    {
        public T Data { get; set; }
    }
}

namespace BRARENEX.Web.Models.Servers
{
    public class ServerMailboxDatabaseModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }
}

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class ActiveSyncPolicyModel
    {
        public string Name { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsDefault { get; set; }
        public bool IsAssigned { get; set; }
        public bool DevicePasswordEnabled { get; set; }
        public bool AlphanumericDevicePasswordRequired { get; set; }
        public string MinDevicePasswordLength { get; set; }
        public string MaxInactivityTimeDeviceLock { get; set; }
        public bool RequireDeviceEncryption { get; set; }
        public bool AllowSimpleDevicePassword { get; set; }
        public bool AttachmentsEnabled { get; set; }
        public bool AllowNonProvisionableDevices { get; set; }
        public bool PasswordRecoveryEnabled { get; set; }
        public string DevicePasswordExpiration { get; set; }
        public string DevicePasswordHistory { get; set; }
        public string DevicePolicyRefreshInterval { get; set; }
    }

    /// <summary>A server that holds the Exchange role.</summary>
    public class ExchangeServerModel
    {
        public int ServerRoleId { get; set; }
        public string ServerName { get; set; }
        public string Ip { get; set; }
        public int ServerID { get; set; }
        /// <summary>
        /// Separate from ServerRoleId above: C# names are case-sensitive, so the two hold
        /// independent values, and this one can be null while ServerRoleId is always a number.
        /// </summary>
        public int? ServerRoleID { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationMsolId { get; set; }
        public bool IsConnected { get; set; }
        public int MailboxCount { get; set; }
        public int PendingOperationsCount { get; set; }
        /// <summary>
        /// Lets one model carry further servers of the same type; null until set.
        /// </summary>
        public ExchangeServerModel[] ExchangeServers { get; set; }
    }

    /// <summary>What a queued Exchange command runs on: the organization and the command.</summary>
    public class ExchangeServerSearchModel
    {
        public ExchangeServerSearchCondition SearchCondition { get; set; }
        public string OrganizationMsolId { get; set; }
        public string IncrementalSearchString { get; set; }
    }

    public class ExchangeServerSearchCondition
    {
        public int? OrganizationId { get; set; }
        public string CommandName { get; set; }
        public string Format { get; set; }
        public bool IsOnlyCommonActions { get; set; }
    }

    public class ExgCASServer
    {
        public string ServerName { get; set; }
        public string IpAddress { get; set; }
    }

    public class OutlookAnywhrModel
    {
        public int ServerRoleId { get; set; }
        public string CASServer { get; set; }
        public string HostName { get; set; }
        public bool Enabled { get; set; }
        public bool ApplyServer { get; set; }
        public string ServerText { get; set; }
        public string Command { get; set; }
        public string IpAddress { get; set; }
        public List<ExgCASServer> ServerDetails { get; set; }
    }

    public class ExpCommandResultModel
    {
        /// <summary>
        /// Starts with an empty results object, so Results.DynamicResult can be read without a null
        /// check on Results.
        /// </summary>
        public ExpCommandResults Results { get; set; } = new ExpCommandResults();
    }

    public class ExpCommandResults
    {
        /// <summary>
        /// Typed object, so any shape that comes back is kept. When Newtonsoft fills it from JSON,
        /// it holds a JToken such as a JObject or JArray, not a typed model.
        /// </summary>
        public object DynamicResult { get; set; }
    }

    public class UserPoliciesModel
    {
        public string Email { get; set; }
        /// <summary>
        /// ExgView and its OrganizationType both start non-null, so
        /// ExgView.OrganizationType.ServerRoleId reads 0 on a new model.
        /// </summary>
        public ExgViewModel ExgView { get; set; } = new ExgViewModel();
        public List<ActiveSyncPolicyModel> AsyncPolicies { get; set; }
    }

    public class ExgViewModel
    {
        public string ExchangeSnapIn { get; set; }
        public ExgOrganizationTypeModel OrganizationType { get; set; } = new ExgOrganizationTypeModel();
    }

    public class ExgOrganizationTypeModel
    {
        public int ServerRoleId { get; set; }
    }
}

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangePfMailboxModel
    {
        public string Name { get; set; }
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public int CrtdBy { get; set; }
    }

    /// <summary>
    /// Adds no members, so it has exactly the base's shape under its own type name.
    /// </summary>
    public class UpdateExchangePfMailboxModel : ExchangePfMailboxModel
    {
    }

    /// <summary>
    /// Same shape as the base, like UpdateExchangePfMailboxModel.
    /// </summary>
    public class AssignExchangePfMailboxModel : ExchangePfMailboxModel
    {
    }

    public class ExgMailboxDatabasesModel
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        public List<string> MailboxDatabaseNames { get; set; }
    }

    public class ExgAddMailboxDatabaseModel
    {
        /// <summary>
        /// Record starts non-null in both the add and update models, so binding can fill its
        /// members directly.
        /// </summary>
        public ExgMailboxDatabaseModel Record { get; set; } = new ExgMailboxDatabaseModel();
        public int DagId { get; set; }
        public int ServerId { get; set; }
    }

    public class ExgUpdateMailboxDatabaseModel
    {
        public ExgMailboxDatabaseModel Record { get; set; } = new ExgMailboxDatabaseModel();
        public int DagId { get; set; }
    }

    public class ExgMailboxDatabasePoolModel
    {
        public int MailboxDatabasePoolId { get; set; }
        public string MailBoxDatabasePoolName { get; set; }
        /// <summary>
        /// A second spelling over the same value: setting either name sets both. When serialized,
        /// both names appear with equal values. When JSON holds both, the one read last wins:
        /// MailBoxDatabasePoolName "A" followed by MailboxDatabasePoolName "B" leaves "B".
        /// </summary>
        public string MailboxDatabasePoolName { get => MailBoxDatabasePoolName; set => MailBoxDatabasePoolName = value; }
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
    }

    public class OrganizationSearchModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string MailboxDatabase { get; set; }
        public string Email { get; set; }
        public bool IsADSync { get; set; }
        public bool IsResourceSync { get; set; }
    }

    public class OrganizationSyncSearchModel
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class ExgUpdateOrganizationSyncModel
    {
        /// <summary>
        /// Record starts non-null, so its members can be set without creating it first.
        /// </summary>
        public OrganizationSearchModel Record { get; set; } = new OrganizationSearchModel();
    }

    public class ExgRemoveMailboxDatabaseModel
    {
        /// <summary>
        /// Not initialized, so ExgOrganization is null until set.
        /// </summary>
        public OrganizationSearchModel ExgOrganization { get; set; }
    }
}
