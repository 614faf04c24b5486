using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>A public folder of an Exchange organization; PFName names it in its organization.</summary>
    public class ExchangePublicFolderDto : StatusDto
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        [Required]
        public string PFName { get; set; }
        public string PFAlias { get; set; }
        public string MailEntityAddress { get; set; }
        public bool IsMailEnabled { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime LastModified { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class ExchangePublicFolderSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
        /// <summary>How long (seconds) a listing may be answered from the cache.</summary>
        public int CacheTimeout { get; set; }
        /// <summary>The caller whose organizations are searched (0: all); set from the signed-in user, not the request.</summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        /// <summary>The search for the signed-in user's organizations.</summary>
        public ExchangePublicFolderSearchDto ToSearchCriteria(ApiUserContext user) =>
            new ExchangePublicFolderSearchDto { OrganizationId = OrganizationId, SearchTerm = SearchTerm, CacheTimeout = CacheTimeout, ApiUserId = user?.UserId ?? 0 };
    }

    /// <summary>An address of a recipient; IsPrimary marks its primary one.</summary>
    public class ExchangeRecipientEmailAddressDto
    {
        public string EmailAddress { get; set; }
        public bool? IsPrimary { get; set; }
    }

    /// <summary>A folder with its mail domain, forwarding and addresses.</summary>
    public class ExchangePublicFolderDetailsDto : ExchangePublicFolderDto
    {
        public bool IsHidden { get; set; }
        public bool IsExternalForwardingEnabled { get; set; }
        public int ForwardingType { get; set; }
        public int? ForwardingEmailAddressId { get; set; }
        public string ForwardingEmailAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
        public int ExchangeDomainId { get; set; }
        public ExchangeMailDomainDto ExchangeDomain { get; set; }
        public List<ExchangeRecipientEmailAddressDto> EmailAddresses { get; set; }
        public string PrimaryEmailAddress { get; set; }
        public bool ApplyLitigationHoldSettings { get; set; }
    }

    /// <summary>The mailbox plan a recipient follows.</summary>
    public class ExchangeMailboxPlanDto
    {
        public int Id { get; set; }
        public bool ApplyLitigationHoldSettings { get; set; }
    }

    public class ExchangePublicFoldersDto : StatusDto
    {
        public List<ExchangePublicFolderDto> PublicFolders { get; set; } = new List<ExchangePublicFolderDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// A client permission on a folder: the user and the access right it holds (Owner,
    /// PublishingEditor, Editor, PublishingAuthor, Author, Reviewer or None); the flags name the
    /// right when AccessRights is not given.
    /// </summary>
    public class UpdatePFClientPermission : StatusDto
    {
        public int Id { get; set; }
        public int PublicFolderId { get; set; }
        public int Office365PublicFolderId { get; set; }
        public int? OrganizationId { get; set; }
        public string ClientName { get; set; }
        public string User { get; set; }
        public string AccessRights { get; set; }
        public bool IsRemove { get; set; }
        public bool? FullAccess { get; set; }
        public bool? PublishingEditor { get; set; }
        public bool? Owner { get; set; }
        public bool? PublishingAuthor { get; set; }
        public bool? Editor { get; set; }
        public bool? Author { get; set; }
        public bool? ReadOnly { get; set; }
        public bool? NoPermission { get; set; }
    }

    public class ExchangePFUsersListDto : StatusDto
    {
        public int PublicFolderId { get; set; }
        public List<UpdatePFClientPermission> Users { get; set; } = new List<UpdatePFClientPermission>();
    }

    /// <summary>The folder's name, alias and storage limits.</summary>
    public class ExchangePublicFolderGeneralPropertiesDto : StatusDto
    {
        public int PublicFolderId { get; set; }
        public string PFName { get; set; }
        public string PFAlias { get; set; }
        public string IssueWarningQuota { get; set; }
        public string ProhibitPostQuota { get; set; }
        public string MaxItemSize { get; set; }
    }

    /// <summary>The mail settings of a mail-enabled folder.</summary>
    public class ExchangePublicFolderAdvancedPropertiesDto : StatusDto
    {
        public int PublicFolderId { get; set; }
        public string PFName { get; set; }
        public string PFAlias { get; set; }
        public bool IsHidden { get; set; }
        public bool IsMailEnabled { get; set; }
        public bool IsExternalForwardingEnabled { get; set; }
        public string MaxReceiveSize { get; set; }
    }

    public class ExchangePublicFolderForwardingDto : StatusDto
    {
        public int PublicFolderId { get; set; }
        public string ForwardingAddress { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
    }
}
