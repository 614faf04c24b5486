/*
 * A row of the DatabaseTask table, keyed by its generated Id. DatabaseId, SourceServerId and
 * TargetServerId are plain int columns; DatabaseSchema maps no association for them.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class DatabaseTask : BusinessBaseObject
    {
        public int Id { get; set; }
        public int DatabaseId { get; set; }
        public string TaskName { get; set; }
        public string DatabaseFilePath { get; set; }
        public int SourceServerId { get; set; }
        public int TargetServerId { get; set; }
        public string TaskStatus { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime DateModified { get; set; }
        public int RetryCount { get; set; }
        public int AddedBy { get; set; }
        public int ModifiedBy { get; set; }
    }
}
