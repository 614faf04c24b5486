/*
 * Carries Active Directory object-listing results and the listing setting, each with status fields
 * from StatusDto. ListObjectMode and Objects are JSON-ignored aliases that read and write
 * IsEnabled and OrganizationObjects, so only those two names reach serialized output.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class ListObjectSettingsDto : StatusDto
    {
        public bool IsEnabled { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public bool ListObjectMode { get => IsEnabled; set => IsEnabled = value; }

        public string UserPrincipalNameSuffix { get; set; }
    }

    public class OrganizationObjectsDto : StatusDto
    {
        /// <summary>
        /// This has no initializer, so it and its Objects alias stay null until assigned.
        /// </summary>
        public List<OrganizationObjectDto> OrganizationObjects { get; set; }

        public int NoOfObjectChildExists { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public List<OrganizationObjectDto> Objects { get => OrganizationObjects; set => OrganizationObjects = value; }

        /// <summary>The status itself, under the name the first commit's Active Directory transaction gives it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public new StatusDto Status { get => this; set => CopyStatus(value); }
    }
}
