using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    /// <summary>One page of an organization's directory objects, as the API's active-directory list routes take it.</summary>
    public class ActiveDirectoryObjectSearchModel
    {
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string SearchTerm { get; set; }
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 50;
    }

    /// <summary>An Active Directory contact: the add form's fields and the API's answer.</summary>
    public class ActiveDirectoryContactModel
    {
        public int ActiveDirectoryObjectId { get; set; }
        public int OrganizationId { get; set; }
        public string OU { get; set; }
        public string SystemName { get; set; }
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string Email { get; set; }
        public string DistinguishedName { get; set; }
        public string OuPath { get; set; }
    }

    public class ActiveDirectoryContactListModel
    {
        public List<ActiveDirectoryContactModel> Items { get; set; } = new List<ActiveDirectoryContactModel>();
        public int TotalCount { get; set; }
    }

    /// <summary>A contact's general profile, as the API's objects/general-profile route takes it.</summary>
    public class EditActiveDirectoryContactModel
    {
        public int ContactId { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
    }
}
