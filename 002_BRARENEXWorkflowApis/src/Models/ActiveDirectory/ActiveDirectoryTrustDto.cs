/*
 * Holds the Active Directory trust's linked organizations, each carrying status fields from
 * StatusDto. The list DTO keeps the organizations, the trust id and a record count, and its
 * JsonIgnore properties are aliases over the same two backing fields. Writing any alias therefore
 * changes the serialized Organizations or ActiveDirectoryTrustId.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ActiveDirectoryTrustOrganizationDto : StatusDto
    {
        [Required]
        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int GroupPolicyDefinitionId { get; set; }
    }

    public class ActiveDirectoryTrustOrganizationListDto : StatusDto
    {
        public IList<ActiveDirectoryTrustOrganizationDto> Organizations { get; set; }

        /// <summary>Organizations under the name the trust job posts.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public IList<ActiveDirectoryTrustOrganizationDto> ActiveDirectoryTrustOrganizationDtos { get => Organizations; set => Organizations = value; }

        public int ActiveDirectoryTrustId { get; set; }

        public int TotalRecords { get; set; }

        /// <summary>
        /// On first read this getter replaces a null Organizations with an empty list, so callers
        /// can add at once. The ActiveDirectoryTrustOrganizationDtos alias does not do this and can
        /// return null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IList<ActiveDirectoryTrustOrganizationDto> ActiveDirectoryTrustOrganizationList { get => Organizations ?? (Organizations = new List<ActiveDirectoryTrustOrganizationDto>()); set => Organizations = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int TrustedActiveDirectoryId { get => ActiveDirectoryTrustId; set => ActiveDirectoryTrustId = value; }

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
    }
}
