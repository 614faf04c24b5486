using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>The photo of a mailbox's user as ExchangeUserPhotoTransaction stores it, one per mailbox and server role.</summary>
    public class UserPhoto : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ExgMailboxId { get; set; }
        public int ServerRoleId { get; set; }
        public string EmailAddress { get; set; }
        public byte[] Picture { get; set; }
        public DateTime LastVisitDate { get; set; }
        public int LastVisitAdUserId { get; set; }
    }
}
