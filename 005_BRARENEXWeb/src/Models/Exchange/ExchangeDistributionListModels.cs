using System.Collections.Generic;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A distribution list as the list pages show and post it (the API's ExchangeDistributionListDto).</summary>
    public class ExchangeDistributionListModel
    {
        public int Id { get; set; }
        public int DistributionListId { get => Id; set => Id = value; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        /// <summary>The list's name and its address (the add form posts the part before the @).</summary>
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string TempList { get; set; }
        /// <summary>Its administrators, ';'-separated as the API keeps them, and its members.</summary>
        public string DistributionListAdmin { get; set; }
        public List<string> Members { get; set; } = new List<string>();
        public List<string> MemberOf { get; set; } = new List<string>();
        /// <summary>The other addresses the form adds, '|'-separated.</summary>
        public string EmailAddressesStr { get; set; }
        public string UserPrincipalName { get; set; }
        public string RequireSenderAuthenticationEnabled { get; set; }
        public int MavenMailBoxId { get; set; }
        public string MobileSms { get; set; }
        public bool IsMobileSms { get; set; }
        public int BookmarkedDistributionListId { get; set; }
        public string BookmarkedOrganization { get; set; }
        public string ExternalDirectoryObjectId { get; set; }
        /// <summary>Whether the list already stands on the organization's Exchange server.</summary>
        public bool IsDistributionGroupCreated { get; set; }
        /// <summary>How many lists the search found.</summary>
        public int Count { get; set; }

        /// <summary>The list's addresses as its address page shows them (the dynamic-list page).</summary>
        public string PrimarySmtpAddress { get; set; }
        public string PrimaryAddress { get; set; }
        public string RunspaceId { get; set; }
        public string OrganizationMSOLId { get; set; }
        public bool IsEnabled { get; set; }
        /// <summary>The addresses, comma-separated.</summary>
        public string AddressesInSingleCSV { get; set; }
        public DistributionListEmailAddressModel DistributionListEmailAddress { get; set; }
    }

    /// <summary>The answer of a list operation: whether it succeeded, its message and error code.</summary>
    public class MailCreateQueueResultMode
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public bool GotErrorCode { get; set; }
        public bool IsStaged { get; set; }
        public bool IsLinkedRoom { get; set; }
    }

    /// <summary>The recipients picked for one of a list's rights (members, senders, send on behalf, send as).</summary>
    public class ExchangeDistributionListSendOnBehalfModel
    {
        public int DistributionListId { get; set; }
        public string DistributionListName { get; set; }
        public string ManagedByEmailAddr { get; set; }
        public string[] SelectedList { get; set; }
        public string[] UnassignedList { get; set; }
        public bool IsAccepted { get; set; }
        public List<ExchangeRecipientsModel> Members { get; set; } = new List<ExchangeRecipientsModel>();

        /// <summary>The recipients the dynamic-list form holds, separated by ';'.</summary>
        public string SendOnBehalfRecipients { get; set; }
    }

    public class ExchangeDistributionListAcceptedSenderModel : ExchangeDistributionListSendOnBehalfModel
    {
        /// <summary>The senders the dynamic-list form holds, separated by ';'.</summary>
        public string AcceptedSenders { get; set; }
    }

    public class ExchangeDistributionListRejectedSenderModel : ExchangeDistributionListSendOnBehalfModel
    {
        /// <summary>The senders the dynamic-list form holds, separated by ';'.</summary>
        public string RejectedSenders { get; set; }
    }

    public class ExchangeDistributionListMemberModel : ExchangeDistributionListSendOnBehalfModel
    {
        public int Id { get; set; }
    }

    /// <summary>One member of a list, with the list's other members and the groups it is a member of.</summary>
    public class DistributionListMemberModel
    {
        public string DistributionListMembers { get; set; }
        public List<string> DistributionListMembersALL { get; set; }
        public int DistributionListId { get; set; }
        public int OrganizationId { get; set; }
        public List<string> MemberOf { get; set; }
        public List<string> MemberOfALL { get; set; }
    }

    /// <summary>A list's settings (the API's list properties).</summary>
    public class ExchangeDistributionListAdvancePropertiesModel
    {
        public int DistributionListId { get; set; }
        public int? OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string Alias { get; set; }
        public string SamAccoutName { get; set; }
        public string CountryCode { get; set; }
        public string Notes { get; set; }
        public string Warning { get; set; }
        public bool HiddenFromAddressLists { get; set; }
        public bool HiddenFromAddressListsEnabled { get; set; }
        public string ManagedBy { get; set; }
        public string ManagedByEmpNo { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public int State { get; set; }
        public bool IsMicrosoftEdit { get; set; }
        public string ObjectID { get; set; }
        public string OrganizationMSOLID { get; set; }
    }

    /// <summary>A list's administrator and its general settings.</summary>
    public class ExchangeDistributionListAdminModel
    {
        public int ExchangeObjectId { get; set; }
        public int OrganizationId { get; set; }
        public string Alias { get; set; }
        public string EmailAddress { get; set; }
        public string SamAccoutName { get; set; }
        public string CountryCode { get; set; }
        public string ManagedBy { get; set; }
        public string Notes { get; set; }
        public bool HiddenFromAddressListsEnabled { get; set; }
        public int AuthenticationType { get; set; }
        public string RequireSenderAuthenticationEnabledRadioButton { get; set; }
        public bool IsModuleAdmin { get; set; }

        /// <summary>A list's administrators as the dynamic-list browse form shows them, and where the form sends its choice back.</summary>
        public ExchangeRecipientsModel Administrators { get; set; }
        public string FormId { get; set; }
        public string ContainerId { get; set; }
        public string ReturnProperty { get; set; }

        public static implicit operator ExchangeDistributionListAdminModel(ExchangeRecipientsModel administrators) =>
            new ExchangeDistributionListAdminModel { Administrators = administrators };
    }

    /// <summary>A bulk add of lists read from a CSV file.</summary>
    public class ExchangeBulkDistributionListModel
    {
        public int OrganizationId { get; set; }
        public int MavenMailBoxId { get; set; }
        public int BulkTypeId { get; set; }
        public int StatusId { get; set; }
        public List<ExchangeBulkDistributionModel> ExchangeBulkDistributionModel { get; set; } = new List<ExchangeBulkDistributionModel>();
    }

    /// <summary>One row of the bulk CSV: a list's name and address.</summary>
    public class ExchangeBulkDistributionModel
    {
        public string DistributionListName { get; set; }
        public string DistributionListEmailAddress { get; set; }
        public string AlreadyExist { get; set; }
    }

    /// <summary>One address of a list.</summary>
    public class ExchangeDistributionListEmailAddressModel
    {
        public int DistributionListId { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public string EmailAddresses { get; set; }
        public string SimpleDisplayName { get; set; }

        /// <summary>The address as the API's email-addresses routes take it (the dynamic-list client).</summary>
        public int RecipientId { get; set; }
        public string email { get; set; }
        public bool isPrimaryEmailAddress { get; set; }
    }

    /// <summary>The recipient picker of a list (which list, which form and container it fills).</summary>
    public class ExchangeRecipientType
    {
        public ExchangeRecipientType(int id, string formId, string containerId)
        {
            Id = id;
            FormId = formId;
            ContainerId = containerId;
        }

        public int Id { get; set; }
        public string FormId { get; set; }
        public string ContainerId { get; set; }
        public string RecipientType { get; set; }
        public bool IsActiveDirectory { get; set; }
    }

    /// <summary>The picker of lists already on an Exchange server, to link one to the organization.</summary>
    public class ExchangeDistributionListLinking
    {
        public ExchangeDistributionListLinking(int organizationId, int serverRoleId, string organizationName, string listType, string mailDomainName)
        {
            OrganizationId = organizationId;
            ServerRoleId = serverRoleId;
            OrganizationName = organizationName;
            ListType = listType;
            MailDomainName = mailDomainName;
        }

        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public string OrganizationName { get; set; }
        public string ListType { get; set; }
        public string MailDomainName { get; set; }
    }

    /// <summary>An organization as the list pages read it: its name and mail domain.</summary>
    public class ExchangeListOrganizationModel
    {
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public string DomainName { get; set; }
        public int ServerRoleId { get; set; }
        public string OrganizationMSOLId { get; set; }
    }

    /// <summary>An Exchange server role of an organization, with the country of its server.</summary>
    public class ExchangeListServerRoleModel
    {
        public int ServerRoleId { get; set; }
        public string SelectedServerCountry { get; set; } = "";
    }

    /// <summary>An entry of an organization's Exchange log.</summary>
    public class ExchangeLogModel
    {
        public int UserAccountId { get; set; }
        public int OrganizationId { get; set; }
        public string Message { get; set; }
        public System.DateTime LogDateTime { get; set; }
        public BRARENEX.Web.Common.Enums.AppStatus LogType { get; set; }
    }

    /// <summary>A recipient of an organization (mailbox, group, contact) as the pickers list it.</summary>
    public class ExchangeMailboxModel
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public string DomainName { get; set; }
        public string DepartmentName { get; set; }
        public string PrimarySmtpAddress { get; set; }
        public string RecipientType { get; set; }
        public string CountryCode { get; set; }
    }

    /// <summary>A mailbox that holds a management role (a list's administrator).</summary>
    public class ExchangeManagementRoleAssignmentModel : ExchangeMailboxModel
    {
    }

    /// <summary>A room or equipment mailbox as the pickers list it.</summary>
    public class ExchangeRoomResourceModel : ExchangeMailboxModel
    {
    }
}
