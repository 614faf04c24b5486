using System.ComponentModel;

namespace BRARENEX.Web.Common.Enums
{
    /// <summary>How a message of a page is shown.</summary>
    public enum AlertType
    {
        Success,
        Error,
        Warning,
        Info
    }

    /// <summary>The resources an organization's dashboard counts.</summary>
    public enum QuotaResource
    {
        [Description("Users")]
        Users,
        [Description("Disabled users")]
        DisabledUsers,
        [Description("Groups")]
        Groups,
        [Description("Dynamic distribution groups")]
        DynamicDistributionGroups,
        [Description("Contacts")]
        Contacts,
        [Description("Administrators")]
        AdminCount,
        [Description("Disabled")]
        Disabled,
        [Description("Room mailboxes")]
        Room,
        [Description("Equipment mailboxes")]
        Equipment,
        [Description("Shared mailboxes")]
        Shared
    }

    /// <summary>The roles of an Exchange server (the flags of its msExchCurrentServerRoles attribute).</summary>
    public enum ServerRolesFlag
    {
        Mailbox = 2,
        ClientAccess = 4,
        UnifiedMessaging = 16,
        HubTransport = 32,
        EdgeTransport = 64
    }
}
