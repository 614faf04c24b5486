/*
 * A message row keyed by its generated Id, holding owner details, subject, body and read and
 * delete flags as plain columns.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Message : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public string OwnerEmail { get; set; }
        public string MessageSubject { get; set; }
        public string MessageDescription { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, like DeletedDate, so these columns accept NULL, while DateCreated is NOT NULL.
        /// </summary>
        public DateTime? IsActiveDate { get; set; }
        public bool IsRead { get; set; }
        public bool IsDeletedByOwner { get; set; }
        public bool IsDeletedByReceiver { get; set; }
        public DateTime? DeletedDate { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime DateCreated { get; set; }
    }
}
