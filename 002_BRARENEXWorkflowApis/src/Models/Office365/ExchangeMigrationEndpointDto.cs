/*
 * Carries the settings of an Exchange migration endpoint and extends the shared
 * MigrationOrganizationDto. Validation attributes mark which fields a request must supply. The
 * serialization attributes keep the computed EndpointName and the two audit ids out of the wire
 * format.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class ExchangeMigrationEndpointDto : MigrationOrganizationDto
    {
        /// <summary>MigrationEndpointName under the name the endpoint route reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string EndpointName => MigrationEndpointName;
        public int EndpointId { get; set; }

        /// <summary>
        /// Required fails DataAnnotations validation for a null, empty or whitespace-only name.
        /// </summary>
        [Required]
        public string MigrationEndpointName { get; set; }
        public string RemoteServer { get; set; }
        public string EmailAddress { get; set; }
        public string PrivilegedUserLogin { get; set; }
        [Required]
        public int O365OrganizationId { get; set; }
        [Required]
        public int ExchangeOrganizationId { get; set; }
        public string PrivilegedUserPassword { get; set; }
        [NonZero]
        public int MaxConcurrentIncrementalSyncs { get; set; }
        [NonZero]
        public int MaxConcurrentMigrations { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps AddedBy and OwnerId out of data read or written by serializers
        /// that honor it.
        /// </summary>
        [IgnoreDataMember]
        public int AddedBy { get; set; }

        [IgnoreDataMember]
        public int OwnerId { get; set; }

        [Required]
        public int ExchangeServerRoleId { get; set; }
        public string Office365OrganizationName { get; set; }
        public string OnPremisesOrganizationName { get; set; }
        public string UserMailbox { get; set; }
        public int Office365OrganizationId { get; set; }
        public int OnPremisesOrganizationId { get; set; }
    }
}
