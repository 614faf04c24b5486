using Newtonsoft.Json;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    /// <summary>
    /// Directory server record; [Required] fields are enforced only where the API validates model
    /// state, and Required on a non-nullable int never fails, so a missing ServerRoleId binds as 0.
    /// </summary>
    public class ActiveDirectoryDto : StatusDto
    {
        /// <summary>ActiveDirectoryTrustId, OrganizationId and DomainController under the names the trust jobs use.</summary>
        [JsonIgnore]
        public int Id { get => ActiveDirectoryTrustId; set => ActiveDirectoryTrustId = value; }
        [JsonIgnore]
        public int DefaultOrgId { get => OrganizationId; set => OrganizationId = value; }
        [JsonIgnore]
        public string ActiveDirectoryServerFQDN { get => DomainController; set => DomainController = value; }
        [Required]
        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int ActiveDirectoryTrustId { get; set; }

        public string DisplayName { get; set; }

        [Required]
        public string DomainController { get; set; }

        [Required]
        public string ADAdmin { get; set; }

        [Required]
        public string ADAdminPassword { get; set; }

        [Required]
        public string RootOU { get; set; }

        public string ServerIp { get; set; }

        public string ServerName { get; set; }

        /// <summary>
        /// [IgnoreDataMember] keeps this out of data-contract serialization, so callers cannot set
        /// it through the request body.
        /// </summary>
        [IgnoreDataMember]
        public int AddedBy { get; set; }

        public int OrganizationCount { get; set; }

        public bool IsDeleted { get; set; }

        /// <summary>The trust's fields under the names the first commit's Active Directory transaction uses.</summary>
        [JsonIgnore]
        public int TrustedActiveDirectoryId { get => ActiveDirectoryTrustId; set => ActiveDirectoryTrustId = value; }
        [JsonIgnore]
        public string ActiveDirectoryAdmin { get => ADAdmin; set => ADAdmin = value; }
        [JsonIgnore]
        public string ActiveDirectoryPassword { get => ADAdminPassword; set => ADAdminPassword = value; }
        [JsonIgnore]
        public string RootOuPath { get => RootOU; set => RootOU = value; }
        /// <summary>The domain of the domain controller (what follows its host name).</summary>
        [JsonIgnore]
        public string DomainName => (DomainController ?? "").Contains(".") ? DomainController.Substring(DomainController.IndexOf('.') + 1) : DomainController;
        public int GroupPolicyObjId { get; set; }
        /// <summary>The trusted directories a lookup found (this one).</summary>
        [JsonIgnore]
        public List<ActiveDirectoryDto> TrustedActiveDirectoryList { get; set; } = new List<ActiveDirectoryDto>();
        /// <summary>The objects a directory lookup found.</summary>
        [JsonIgnore]
        public List<OrganizationObjectDto> AdObjectsList { get; set; } = new List<OrganizationObjectDto>();

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
    }

    public class ActiveDirectoryListDto : StatusDto
    {
        /// <summary>
        /// TotalRecords may exceed the list count when the list holds one page.
        /// </summary>
        public IList<ActiveDirectoryDto> ActiveDirectoryList { get; set; }


        [JsonIgnore]
        public IList<ActiveDirectoryDto> TrustedActiveDirectoryList { get => ActiveDirectoryList ?? (ActiveDirectoryList = new List<ActiveDirectoryDto>()); set => ActiveDirectoryList = value; }

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Zero in ServerRoleId or OrganizationId is what an omitted filter binds to.
    /// </summary>
    public class ActiveDirectorySearchDto : PaginationDto
    {
        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int DefaultOrgId { get; set; }
    }
}
