using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A staged Exchange mailbox operation of an organization (ExgStagingTypeId), such as a migration
    /// batch (Name) started for the user whose address is Source.
    /// </summary>
    public class ExgMailboxStaging : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int ExgStagingTypeId { get; set; }
        public string Name { get; set; }
        public string Source { get; set; }
        public int OwnerId { get; set; }
        public int User { get; set; }
        public int MailboxServerRolesId { get; set; }
        public string Notes { get; set; }
        public DateTime? ExgScheduledTime { get; set; }
        public int TotalUsersinBatch { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
