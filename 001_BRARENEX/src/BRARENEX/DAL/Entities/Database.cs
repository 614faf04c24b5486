/*
 * A row of the Database table, keyed by its generated Id. Its server, role, owner, website and
 * resource ids are plain int columns with no mapped association.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Database : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DatabaseName { get; set; }
        public string Provider { get; set; }
        public string InstanceName { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int OwnerId { get; set; }
        public int WebsiteId { get; set; }
        public int DataFileSize { get; set; }
        public int LogFileSize { get; set; }
        public int CResourceId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so CreateMissing adds this column as NOT NULL to an older
        /// table.
        /// </summary>
        public DateTime CreatedDate { get; set; }
    }
}
