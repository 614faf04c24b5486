using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Exchange;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>A public folder of an Office 365 organization (Office365PublicFolder), as added and shown.</summary>
    public class O365PublicFolderDto : Shared.StatusDto
    {
        public int Office365PublicFolderId { get; set; }
        public int OrganizationId { get; set; }
        public int ExchangeMailDomainId { get; set; }
        [Required]
        public string PublicFolderName { get; set; }
        /// <summary>The folder's address: its domain (after the @) must be a mail domain of the organization.</summary>
        [Required]
        public string PublicFolderEmail { get; set; }
        public string DisplayName { get; set; }
        public bool IsMailEnabled { get; set; }
        public DateTime DateCreated { get; set; }
    }

    /// <summary>The public folder that a route of Office365PublicFolderController reads before it changes it.</summary>
    public class PublicFolderDto : O365PublicFolderDto
    {
    }

    public class O365PublicFoldersDto : Shared.StatusDto
    {
        public List<O365PublicFolderDto> O365PublicFolders { get; set; }
        public int RecordsCount { get; set; }
    }

    /// <summary>A page of the public folders that match the search, and their count.</summary>
    public class O365PublicFolderSearchCollectionDto<T>
    {
        public List<T> Items { get; set; }
        public int TotalRecords { get; set; }
    }

    public class O365PublicFolderSearchDto
    {
        public int? OrganizationId { get; set; }
        public int PrincipalId { get; set; }
        public string SearchText { get; set; }
        public string SearchTerm { get; set; }
        public int? DomainId { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public string SortField { get; set; }
        public string SortOrder { get; set; }
    }

    /// <summary>The users that hold client permissions on a public folder, with their access rights.</summary>
    public class O365PFUsersListDto : Shared.StatusDto
    {
        public List<UpdatePFClientPermission> Users { get; set; }
    }
}
