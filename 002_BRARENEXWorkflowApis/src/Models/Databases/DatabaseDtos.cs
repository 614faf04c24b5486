/*
 * Request and reply shapes for databases and database users: searches and pages, records, updates,
 * the two grant lists, connection details for a connectivity test, and a restore request. Records
 * and updates carry an ApiUserId marked IgnoreDataMember, so data-contract serialization neither
 * reads nor writes it. Required and NonZero mark what a record must supply.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    // The databases job's DTOs, written from DatabasesController, IDatabasesTransaction and the
    // web front end's database models (the same field names).

    public class DatabaseSearchDto : PaginationDto
    {
        /// <summary>
        /// The filters have no defaults, so an omitted one binds to 0 or null.
        /// </summary>
        public int OwnerId { get; set; }
        public int DatabaseUserId { get; set; }
        public int WebsiteId { get; set; }
        public string DatabaseName { get; set; }
        public string Provider { get; set; }
    }

    public class DatabaseDto : StatusDto
    {
        public int DatabaseId { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        [Required]
        public string DatabaseName { get; set; }
        [Required]
        public string Provider { get; set; }
        public string DatabasePath { get; set; }
        public int WebsiteId { get; set; }
        public string WebsiteName { get; set; }
        [Required]
        public string InstanceName { get; set; }
        [NonZero]
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int DataFileSize { get; set; }
        public int LogFileSize { get; set; }
        public int CResourceId { get; set; }
        /// <summary>
        /// Names of the users on the database, as strings, unlike AssignUserstoDatabaseDto, which
        /// sends ids.
        /// </summary>
        public List<string> DatabaseUserList { get; set; }
        /// <summary>
        /// Ignored by data-contract serialization, so such a serializer neither reads it from a
        /// request body nor writes it to a reply.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DatabasesDto : StatusDto
    {
        public IList<DatabaseDto> Databases { get; set; }
        public int TotalRecords { get; set; }
    }

    public class UpdateDatabaseDto : StatusDto
    {
        /// <summary>
        /// Carries only the sizes and CResourceId that change, with the database and owner ids to
        /// find the record.
        /// </summary>
        public int DatabaseId { get; set; }
        public int OwnerId { get; set; }
        public int DataFileSize { get; set; }
        public int LogFileSize { get; set; }
        public int CResourceId { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DatabaseUserSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public int DatabaseId { get; set; }
        public string DatabaseUserName { get; set; }
        public string Provider { get; set; }
    }

    public class DatabaseUserDto : StatusDto
    {
        public int DatabaseUserId { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        [Required]
        public string DatabaseUserName { get; set; }
        /// <summary>
        /// Required, so a DatabaseUserDto without a password fails validation.
        /// </summary>
        [Required]
        public string Password { get; set; }
        [Required]
        public string Provider { get; set; }
        [Required]
        public string InstanceName { get; set; }
        [NonZero]
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        /// <summary>
        /// Database names as strings, the counterpart of DatabaseUserList on DatabaseDto.
        /// </summary>
        public List<string> DatabaseList { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DatabaseUsersDto : StatusDto
    {
        public IList<DatabaseUserDto> DatabaseUsers { get; set; }
        public int TotalRecords { get; set; }
    }

    public class UpdateDatabaseUserDto : StatusDto
    {
        public int DatabaseId { get; set; }
        [Required]
        public string Password { get; set; }
    }

    /// <summary>The database users a database grants: the ids listed, no others.</summary>
    public class AssignUserstoDatabaseDto : StatusDto
    {
        public int DatabaseId { get; set; }
        /// <summary>
        /// Ids, not names, and per the summary only these are granted, so an empty list grants
        /// none.
        /// </summary>
        public List<int> DatabaseUserIds { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    /// <summary>The databases a database user is granted: the ids listed, no others.</summary>
    public class AssignDatabasestoUserDto : StatusDto
    {
        public int DatabaseUserId { get; set; }
        public List<int> DatabaseIds { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    /// <summary>
    /// Connection details for a database server: its address, a port kept as a string, the database
    /// to open and the admin login to reach it.
    /// </summary>
    public class DatabaseBaseDto : StatusDto
    {
        public int ServerId { get; set; }
        public string Provider { get; set; }
        public string ServerName { get; set; }
        public string IpAddress { get; set; }
        public string Port { get; set; }
        public string DatabaseName { get; set; }
        public string AdminName { get; set; }
        public string AdminPassword { get; set; }
    }

    /// <summary>
    /// Adds nothing to DatabaseBaseDto; it is the request shape of a connectivity check, whose
    /// answer is ConnectivityDto.
    /// </summary>
    public class DatabaseConnectivityDto : DatabaseBaseDto
    {
    }

    public class ConnectivityDto : StatusDto
    {
        public bool IsConnected { get; set; }
    }

    public class RestoreDatabaseDto : StatusDto
    {
        /// <summary>
        /// Required, so a restore without a backup path fails validation.
        /// </summary>
        [Required]
        public string BackupFilePath { get; set; }
    }

    public class DatabaseServerCustomDto
    {
    }
}
