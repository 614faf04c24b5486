/*
 * A message and contact pair row, keyed by its generated Id. MessageId and ContactId are plain int
 * columns, and no association to Message is mapped.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class MessageUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public int MessageId { get; set; }
        public int ContactId { get; set; }
        /// <summary>
        /// A string, so it is stored as an unbounded text column.
        /// </summary>
        public string Flag { get; set; }
        public bool IsActive { get; set; }
        public DateTime? IsActiveDate { get; set; }
        public bool IsRead { get; set; }
        public bool IsDeletedByOwner { get; set; }
        public bool IsDeletedByReceiver { get; set; }
        public DateTime? DeletedDate { get; set; }
        public int CreatedBy { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
    }
}
