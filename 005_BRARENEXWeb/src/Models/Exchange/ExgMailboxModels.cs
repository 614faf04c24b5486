using System;
using System.Collections.Generic;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.QueuedOperation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// A mailbox of an organization as the mailbox pages show and post it (the API's ExgMailboxDto:
    /// ID is its Id, MbxType its MailboxType, IsDisabled the opposite of its MailboxAccountStatus);
    /// the add and archive pages wrap one in ExgMailboxModels and ExgArchiveMailboxModel.
    /// </summary>
    public class ExgMailboxModel
    {
        public int ID { get; set; }
        public int? OrganizationId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string DomainName { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string SecondaryEmail { get; set; }
        public bool CreateArchive { get; set; }
        public bool IsDisabled { get; set; }
        public int MbxType { get; set; }
        public string ErrorDescription { get; set; }
        public int ServerRoleID { get; set; }
        public int ServerID { get; set; }
        public string OrganizationMSOLId { get; set; }
        public string TargetDirPath { get; set; }
        public ExgMailboxListModel ExgMailboxModels { get; set; }
        public ArchiveMailboxModel ExgArchiveMailboxModel { get; set; }
        public QueuedOperationStatusModel QueuedOperationStatus { get; set; }
    }

    public class ExgMailboxListModel
    {
        public ExgMailboxModel Mailboxes { get; set; }
    }

    /// <summary>The organizations a migrated mailbox moved between.</summary>
    public class ExgMailboxFromToOrgModel
    {
        public List<string> ExchangeOrgDetails { get; set; }
    }

    /// <summary>A mailbox's ActiveSync settings (the API's async-policies of the mailbox).</summary>
    public class ExgMailboxASyncModel
    {
        public int MbxId { get; set; }
        public string DisplayName { get; set; }
        public string OrganizationName { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsActivated { get; set; }
        public string ActiveSyncMailboxPolicy { get; set; }
    }

    /// <summary>A mailbox's archive (the API's archive-mailbox of the mailbox).</summary>
    public class ArchiveMailboxModel
    {
        public int MailboxId { get; set; }
        public string ArchiveName { get; set; }
        public string ArchiveQuota { get; set; }
        public string OnlineArchivePolicy { get; set; }
        public bool IsArchiveMailbox { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class ArchiveMailboxesModel
    {
        public List<ArchiveMailboxModel> ArchiveMailboxes { get; set; } = new List<ArchiveMailboxModel>();
    }

    public class ArchiveMailboxSearchModel : PaginationModel
    {
        public int MailboxId { get; set; }
    }

    /// <summary>The page and sorting of a recipients picker and the addresses it posts for a mailbox.</summary>
    public class UserMailboxRecipientsModel : PagedDataModel
    {
        public int? MailBoxId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationMsolId { get; set; }
        public string PrimarySMTPAddress { get; set; }
        public List<string> PrimarySMTPAddressList { get; set; } = new List<string>();
        public RetrieveFilter RetrieveFilter { get; set; }
        public SortCondition SortCondition { get; set; }
        public string formId { get; set; }
        public bool isMultiSelect { get; set; }
        public bool isShortCust { get; set; }
        /// <summary>Which recipients a picker looks for, and the choice it sends back (JSON).</summary>
        public string SearchFlag { get; set; }

        /// <summary>The mailbox whose contacts a picker lists, and the contacts it already holds.</summary>
        public int UserMailboxId { get; set; }

        public List<string> ExistingMailContacts { get; set; } = new List<string>();
        public string ResultJson { get; set; }
        /// <summary>The recipients found or set.</summary>
        public List<ExchangeRecipientsModel> Recipients { get; set; } = new List<ExchangeRecipientsModel>();
        /// <summary>The page asked (from 1), its rows, and the page of recipients listed (the Skype users pages).</summary>
        public int Page { get; set; }
        public int RowCount { get; set; }
        public Shared.PagedList<UserMailboxRecipientsModel> PagedListMailbox { get; set; }
        /// <summary>The distribution-list pickers: the list, the text searched, the recipient type and country asked, a list's name.</summary>
        public int DistributionListId { get; set; }
        public string SearchText { get; set; }
        public string RecipientType { get; set; }
        public string CountryCode { get; set; }
        public string Name { get; set; }

        public UserMailboxRecipientsModel()
        {
        }

        public UserMailboxRecipientsModel(int distributionListId, string formId)
        {
            DistributionListId = distributionListId;
            this.formId = formId;
        }

        public UserMailboxRecipientsModel(int organizationId)
        {
            OrganizationId = organizationId;
        }
    }

    public class RetrieveFilter
    {
        public int CurrentPage { get; set; } = 1;
    }

    public class SortCondition
    {
        public string SortExpression { get; set; }
    }

    public class UserMailboxEmailAddressModel
    {
        public int MailboxId { get; set; }
        public string EmailAddress { get; set; }
    }

    /// <summary>A mailbox's addresses (the API's email-addresses of the mailbox).</summary>
    public class UserMailboxEmailAddressesModel
    {
        public int MailboxId { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public List<string> EmailAddresses { get; set; } = new List<string>();
        /// <summary>The addresses as the addresses list shows them.</summary>
        public List<string> ExgMailboxEmailAddress => EmailAddresses;
    }

    public class UserMailboxAdvancedPropertiesModel
    {
        public int MailboxId { get; set; }
        public int MailboxSize { get; set; }
        public string IssueWarningQuota { get; set; }
        public string ProhibitSendQuota { get; set; }
        public string MaxSendSize { get; set; }
        public string MaxReceiveSize { get; set; }
        public bool HiddenFromAddressLists { get; set; }
    }

    public class UpdateUserMailboxGeneralPropertiesModel
    {
        public int MailboxId { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Alias { get; set; }
    }

    public class UserMailboxPasswordModel
    {
        public int MailboxId { get; set; }
        public string Password { get; set; }
        public bool MustChangePasswordOnNextLogon { get; set; }
    }

    /// <summary>A mailbox's settings page: the mailbox with its forwarding and auto-reply.</summary>
    public class UserMailboxSettingsModel
    {
        public ExgMailboxModel Mailbox { get; set; }
        public ExchangeForwardEmailModel Forwarding { get; set; }
        public ExchangeMailboxOutOfOfficeModel AutoReply { get; set; }
    }

    public class ExgMailboxLitigationHoldModel
    {
        public LitigationHoldModel ExgMailboxLitigationHold { get; set; }
        public LitigationHoldModel LitigationHoldProperties { get; set; }
        public int MailboxId { get; set; }
        public bool LitigationHoldEnabled { get; set; }
        public string LitigationHoldDuration { get; set; }
        public string RetentionComment { get; set; }
        public string RetentionUrl { get; set; }
    }

    /// <summary>A mailbox's litigation hold (the API's litigation-hold of the mailbox).</summary>
    public class LitigationHoldModel
    {
        public int MailboxId { get; set; }
        public bool LitigationHoldEnabled { get; set; }
        public string LitigationHoldDuration { get; set; }
        public string RetentionComment { get; set; }
        public string RetentionUrl { get; set; }
    }

    public class ExchangeMailboxOutOfOfficeModel
    {
        public int MailboxId { get; set; }
        public string AutoReplyState { get; set; }
        public string InternalMessage { get; set; }
        public string ExternalMessage { get; set; }
    }

    public class ExchangeForwardEmailModel
    {
        public int MailboxId { get; set; }
        public string ForwardingAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
    }

    public class ExchangeMailboxStatsModel
    {
        public int MailboxId { get; set; }
        public int ItemCount { get; set; }
        public string TotalItemSize { get; set; }
        public string LastLogonTime { get; set; }
        public int MailboxSize { get; set; }
    }

    /// <summary>The lists a mailbox is a member of.</summary>
    public class ExchangeMemberShipModel
    {
        public int MailboxId { get; set; }
        public List<string> EmailAddresses { get; set; } = new List<string>();
        public List<string> RemovedEmailAddresses { get; set; } = new List<string>();
    }

    public class ExchangeMemberShipSearchModel : PaginationModel
    {
        public int MailboxId { get; set; }
    }

    public class ExgBulkMailboxesModel
    {
        public int OrganizationId { get; set; }
        public string QueuedOperationKeys { get; set; }
        public QueuedOperationStatusModel QueuedOperationStatus { get; set; }
        public ExchangeMailboxesModel ExchangeMailboxes { get; set; }
    }

    public class ExgBulkMailboxModel
    {
        public List<ExgMailboxModel> Mailboxes { get; set; } = new List<ExgMailboxModel>();
    }

    public class ExgEditBulkMailboxModel
    {
        public int OrganizationId { get; set; }
        public ExchangeMailboxesModel ExchangeMailboxes { get; set; }
    }

    public class ExgBulkMailboxPreviewModel
    {
        public int OrganizationId { get; set; }
        public bool showbackButton { get; set; }
        public ExchangeMailboxesModel ExchangeMailboxes { get; set; }
    }

    /// <summary>The mailboxes of a bulk upload.</summary>
    public class ExchangeMailboxesModel
    {
        public string OrganizationMSOLId { get; set; }
        public string QueuedOperationKeys { get; set; }
        public List<ExgMailboxModel> ExchangeMailboxList { get; set; } = new List<ExgMailboxModel>();
    }

    /// <summary>The search of the mail domains picker.</summary>
    public class ExgMailDomainModel
    {
        public string SearchString { get; set; }
        public RetrieveFilter RetriveFilter { get; set; }
        public SortCondition SortCondition { get; set; }
    }

    public class ExgMailDomainListModel
    {
        public int TotalPages { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
        public List<ExgMailDomainItemModel> ExgMailDomains { get; set; } = new List<ExgMailDomainItemModel>();
    }

    public class ExgMailDomainItemModel
    {
        public int ID { get; set; }
        public string MailDomain { get; set; }
    }

    public class ExchangeMailboxSetUserPhotoRequesModel
    {
        public int ID { get; set; }
        public int MailboxServerRoleID { get; set; }
        public string PhotoPath { get; set; }
        public string TargetDirPath { get; set; }
    }

    public class ExchangeMailboxRemoveUserPhotoRequestModel
    {
        public int ID { get; set; }
        public int MailboxServerRoleID { get; set; }
        public string TargetDirPath { get; set; }
    }

    /// <summary>A filter field of the mailbox list: its caption, column and type.</summary>
    public class ExchangeMailboxFilterModel
    {
        public string DisplayText { get; set; }
        public string ColumnName { get; set; }
        public string DataType { get; set; }
    }

    /// <summary>A kind of recipient the pickers offer.</summary>
    public class ExchangeRecipientTypeModel
    {
        public string TagName { get; set; }
        public string TagType { get; set; }
    }

    public class RecipientData
    {
        public string tagName { get; set; }
        public string tagType { get; set; }
        public string tagImageUrl { get; set; }
    }

    public class RecipientCategories
    {
        public List<RecipientData> categories { get; set; }
    }

    public class Categories
    {
        public List<RecipientData> categories { get; set; }
    }

    public class RecipientOptionData
    {
        public Categories selectBranch { get; set; }
        public SubRecipientOptionData selectBranchOptions { get; set; }
    }

    public class SubRecipientOptionData
    {
        public RecipientCategories recipientType { get; set; }
    }

    /// <summary>The Exchange servers that take a kind of request.</summary>
    public class ExgConfigurationModel
    {
        public List<ExchangeServerScheduleModel> ExchangeServers { get; set; }
    }

    public class ExchangeServerScheduleModel
    {
        public int OrganizationId { get; set; }
        public ExchangeServer.ExchangeServerModel Server { get; set; }
    }
}

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>What adding a mailbox answers: whether the API made it, and its message.</summary>
    public class AddMailboxResultModel
    {
        public BRARENEX.Web.Common.Enums.AddMailboxStatus Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>A mailbox's PST export request as the download page reads it.</summary>
    public class ExgMbxPstRequestModel
    {
        public int RequestStatus { get; set; }
        public string ExportPath { get; set; }
        public string ContentType { get; set; }
        public int ServerRoleId { get; set; }
        public string MailboxName { get; set; }
    }

    /// <summary>The organization the session works in.</summary>
    public class CurrentOrganizationModel
    {
        public int ExchangeOrgId { get; set; }
    }
}

namespace BRARENEX.Web.Models.Exchange
{
    using System.Linq;
    using BRARENEX.Web.Models.Fantas;

    /// <summary>The checks of a bulk upload's mailboxes before any is made.</summary>
    public static class ExgValidation
    {
        /// <summary>Each mailbox needs a name and a display name, and no name may come twice.</summary>
        public static OperationResult<bool> ValidateExchangeMailboxList(List<ExgMailboxModel> mailboxes)
        {
            var missing = mailboxes.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.Name) || string.IsNullOrWhiteSpace(x.DisplayName));
            var twice = mailboxes.GroupBy(x => x.Name, StringComparer.OrdinalIgnoreCase).FirstOrDefault(x => x.Count() > 1);
            var error = missing != null ? "A mailbox of the list has no name or display name" : twice != null ? "The name " + twice.Key + " comes twice in the list" : null;
            return new OperationResult<bool> { IsSuccess = error == null, Data = error == null, SystemError = error };
        }
    }
}
