/*
 * Holds the request and response shapes for Exchange server, Active Directory, policy search and
 * domain controller data. Several types carry extra properties marked JsonIgnore that read and
 * write an existing property under a second name, so code can use either name while JSON carries
 * only the first. ExchangeServerDto extends DomainControllerDto, so server entries also carry the
 * controller's fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes;
using BRARENEX.Workflow.Apis.Models.Shared;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class DefaultExchangePolicyDto
    {
        /// <summary>
        /// Serializers that honor IgnoreDataMember neither read nor write this, so it has to be set
        /// in code.
        /// </summary>
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
        /// <summary>
        /// Model validation rejects null, empty and whitespace-only names, because
        /// RequiredAttribute disallows empty strings by default.
        /// </summary>
        [Required]
        public string Name { get; set; }
    }

    public class PolicySearchDto
    {
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public bool SyncPolicies { get; set; }
        public string Filters { get; set; }
        public string Sorts { get; set; }
        /// <summary>
        /// Page and PageSize default to 0 when a request omits them; no range check is made here.
        /// </summary>
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class ExchangeSettingsDto
    {
        public string ExchangeServerType { get; set; }
        public string ServerIp { get; set; }
        public string User { get; set; }
        /// <summary>
        /// Password and ADPassword carry the project's Encrypt attribute.
        /// </summary>
        [Encrypt]
        public string Password { get; set; }
        public string Host { get; set; }
        public string DomainController { get; set; }
        public string ADAdmin { get; set; }
        [Encrypt]
        public string ADPassword { get; set; }
        public string ParentOU { get; set; }
        public bool WebRole { get; set; }

        /// <summary>The directory's fields under the names the first commit's Active Directory transaction uses.</summary>
        [JsonIgnore]
        public string AdOUPath { get => ParentOU; set => ParentOU = value; }
        /// <summary>
        /// Each alias below stores into its paired property, so setting ADDomainController to "dc1"
        /// makes DomainController "dc1"; JsonIgnore keeps the JSON free of duplicate keys.
        /// </summary>
        [JsonIgnore]
        public string ADDomainController { get => DomainController; set => DomainController = value; }
        [JsonIgnore]
        public string ADAdministrator { get => ADAdmin; set => ADAdmin = value; }
        [JsonIgnore]
        public string ADAdministratorPassword { get => ADPassword; set => ADPassword = value; }
    }

    public class ActiveDirectorySettingsDto
    {
        /// <summary>
        /// ServerIp, ADAdmin and ADAdminPassword must be present for model validation to pass; the
        /// other fields are optional.
        /// </summary>
        [Required]
        public string ServerIp { get; set; }
        [Required]
        public string ADAdmin { get; set; }
        [Required]
        [Encrypt]
        public string ADAdminPassword { get; set; }
        public string DomainController { get; set; }
        public string RootOrganizationalUnitPath { get; set; }

        /// <summary>ServerIp and DomainController under the names the Active Directory jobs use.</summary>
        [JsonIgnore]
        public string ServerIPAddress { get => ServerIp; set => ServerIp = value; }
        [JsonIgnore]
        public string ControllerFQDN { get => DomainController; set => DomainController = value; }

        /// <summary>The settings under the names the first commit's Active Directory transaction uses; DomainControllers are those it checks.</summary>
        [JsonIgnore]
        public string RootOuPath { get => RootOrganizationalUnitPath; set => RootOrganizationalUnitPath = value; }
        [JsonIgnore]
        public string AdminUserName { get => ADAdmin; set => ADAdmin = value; }
        [JsonIgnore]
        public string AdminUserPassword { get => ADAdminPassword; set => ADAdminPassword = value; }
        /// <summary>
        /// Starts as an empty list, so callers can add entries without a null check unless
        /// something assigns null.
        /// </summary>
        public List<string> DomainControllers { get; set; } = new List<string>();
        /// <summary>
        /// The lower-case name is used as the JSON key under default Newtonsoft naming.
        /// </summary>
        public bool retrieveSsl { get; set; }
        public int ActiveDirectoryTrustId { get; set; }
        public int GroupPolicyConfigurationId { get; set; }
    }

    public class DomainControllerListDto:StatusDto
    {
        public IList<DomainControllerDto> DomainControllers { get; set; }

        /// <summary>
        /// Reading this has a side effect: when DomainControllers is null, an empty list is stored
        /// into it. A later serialization then writes [] instead of null.
        /// </summary>
        [JsonIgnore]
        public IList<DomainControllerDto> DomainControllerList => DomainControllers ?? (DomainControllers = new List<DomainControllerDto>());
        public int TrustedActiveDirectoryId { get; set; }
        public int GroupPolicyObjId { get; set; }
    }

    public class DomainControllerDto
    {
        public string Name { get; set; }
        public string Fqdn { get; set; }
        public bool Connectivity { get; set; }
        /// <summary>
        /// DomainControllerPath and IsDomainControllerAccessible are alternate names for Fqdn and
        /// Connectivity.
        /// </summary>
        [JsonIgnore]
        public string DomainControllerPath { get => Fqdn; set => Fqdn = value; }
        [JsonIgnore]
        public bool IsDomainControllerAccessible { get => Connectivity; set => Connectivity = value; }
        /// <summary>
        /// The admin credentials are never written to or read from JSON and exist only in code.
        /// </summary>
        [JsonIgnore]
        public string AdminUserName { get; set; }
        [JsonIgnore]
        public string AdminUserPassword { get; set; }
        /// <summary>
        /// Omitted from the JSON when null.
        /// </summary>
        [JsonProperty(NullValueHandling=NullValueHandling.Ignore)]
        public string IpAddress { get; set; }
    }

    public class ExchangeServerListDto: StatusDto
    {
        public IList<ExchangeServerDto>ExchangeServers { get; set; }
    }
    public class ExchangeServerDto:DomainControllerDto
    {
        public string Domain { get; set; }
        /// <summary>
        /// These role flags are strings, not booleans, so their values pass through unchanged.
        /// </summary>
        public string IsClientAccessServer { get; set; }
        public string IsMailboxServer { get; set; }
        public string IsPublicFolderServer { get; set; }
        public string AdminDisplayVersion { get; set; }
        public string Edition { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string HostName { get; set; }
        /// <summary>
        /// A bool is never null, so this setting never omits the field; false is written like any
        /// other value.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool OutLookAnywhereEnabled { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ExchangeVersion { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DataPath { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string DataPathEx { get; set; }

    }

}
