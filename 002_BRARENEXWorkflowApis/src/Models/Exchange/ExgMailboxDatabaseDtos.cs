/*
 * Carries mailbox databases, database pools, Pf mailbox assignments, OutlookAnywhr servers and
 * organization sync flags between the Exchange configuration routes and the workflow layer. Search
 * types share one pattern: an id scope plus Filters and Sorts strings and Page and PageSize ints.
 * Request types that act on one server role mark ServerRoleId with IgnoreDataMember, so it is kept
 * out of data-contract serialization and filled in code rather than read from that input. Several
 * answer types only subclass an existing list type, so a route can return the same shape under its
 * own name.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExgMailboxDatabaseDto
    {
        public int MailboxDatabaseId { get; set; }
        public string MailboxDatabaseName { get; set; }
        public int ServerRoleId { get; set; }
        public string ServerName { get; set; }
        public string ServerIp { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string DatabasePath { get; set; }
        public string LogFolderPath { get; set; }
        /// <summary>
        /// Mounted is a plain flag; ExgUpdateMailboxDatabaseDto changes it for a database picked by
        /// name.
        /// </summary>
        public bool Mounted { get; set; }
    }

    public class ExgMailboxDatabasesDto : StatusDto
    {
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public IList<ExgMailboxDatabaseDto> MailboxDatabases { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>The mailbox databases of a server role as the configuration routes answer them.</summary>
    public class ExgMailBoxesDBDto : ExgMailboxDatabasesDto
    {
    }

    public class ExgMailboxDatabaseSearchDto
    {
        /// <summary>
        /// Page and PageSize default to 0 when absent, and Filters and Sorts pass through as raw
        /// strings.
        /// </summary>
        public int ServerRoleId { get; set; }
        public int UserId { get; set; }
        public int OrganizationId { get; set; }
        public string Filters { get; set; }
        public string Sorts { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class ExgAddMailboxDatabaseDto
    {
        /// <summary>
        /// The database name is required; ServerName and both paths are optional strings.
        /// </summary>
        [Required]
        public string MailboxDatabaseName { get; set; }
        public string ServerName { get; set; }
        public string DatabasePath { get; set; }
        public string LogFolderPath { get; set; }
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
    }

    public class ExgUpdateMailboxDatabaseDto
    {
        [Required]
        public string MailboxDatabaseName { get; set; }
        public bool Mounted { get; set; }
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
    }

    public class AssignExgMailboxDatabasesDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// Databases are named, not numbered, and assigned to the user within one server role. The
        /// name list is null unless sent.
        /// </summary>
        public IList<string> MailboxDatabaseNames { get; set; }
    }

    public class ExgMailboxDatabasePoolSearchDto
    {
        public int ServerRoleId { get; set; }
        public int MailboxDatabasePoolId { get; set; }
        public int OrganizationId { get; set; }
        public string Filters { get; set; }
        public string Sorts { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>The mailbox database pools of a server role as the configuration routes answer them.</summary>
    public class ExgMailBoxesDBPoolsDto : ExgMailboxDatabasePoolsDto
    {
        /// <summary>
        /// Adds a list of database names to the inherited pool list shape.
        /// </summary>
        public IList<string> MailboxDatabaseNames { get; set; }
    }

    public class ExgAssignMailboxDatabaseToPoolDto
    {
        /// <summary>
        /// The pool is picked by a required name, not by id. It receives the listed databases for
        /// UserId, with ServerRoleId filled in code.
        /// </summary>
        [Required]
        public string MailboxDatabasePoolName { get; set; }
        public int UserId { get; set; }
        public IList<string> MailboxDatabaseNames { get; set; }
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
    }

    public class ExgUpdateMailboxDatabasePoolDto
    {
        /// <summary>
        /// Holds only an id, so this request picks a pool but carries no values to change on it.
        /// </summary>
        public int MailboxDatabasePoolId { get; set; }
    }

    public class UpdateExchangePfMailboxDto
    {
        /// <summary>
        /// Name is required only here; AssignExchangePfMailboxDto carries the same two values
        /// without validation.
        /// </summary>
        [Required]
        public string Name { get; set; }
        public int OrganizationId { get; set; }
    }

    public class AssignExchangePfMailboxDto
    {
        public int OrganizationId { get; set; }
        public string Name { get; set; }
    }

    public class OutlookAnywhrDto
    {
        /// <summary>
        /// CasServer, HostName and Enabled describe one server entry; ServerRoleId is excluded like
        /// the other role-scoped requests.
        /// </summary>
        public string CasServer { get; set; }
        public string HostName { get; set; }
        public bool Enabled { get; set; }
        [IgnoreDataMember]
        public int ServerRoleId { get; set; }
    }

    public class OutlookAnywhrListDto : StatusDto
    {
        public IList<OutlookAnywhrDto> Servers { get; set; }
    }

    public class OrganizationSyncSearchDto
    {
        public string Filters { get; set; }
        public string Sorts { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    public class OrganizationSyncDto : StatusDto
    {
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public string MailboxDatabaseName { get; set; }
        /// <summary>
        /// IsADSync and IsResourceSync are independent flags; ExgUpdateOrganizationADSyncDto sets
        /// both, with the database name, for one organization.
        /// </summary>
        public bool IsADSync { get; set; }
        public bool IsResourceSync { get; set; }
    }

    public class OrganizationsSyncDto : StatusDto
    {
        public IList<OrganizationSyncDto> Organizations { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ExgUpdateOrganizationADSyncDto
    {
        public int OrganizationId { get; set; }
        public string MailboxDatabaseName { get; set; }
        public bool IsADSync { get; set; }
        public bool IsResourceSync { get; set; }
    }

    /// <summary>The OWA mailbox policies of a server role as the configuration routes answer them.</summary>
    public class OwaMailboxPolicyDto : OWAMailboxPolicyListDto
    {
    }
}
