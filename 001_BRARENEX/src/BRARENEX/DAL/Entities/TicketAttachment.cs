using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class TicketAttachment : BusinessBaseObject
    {
        public int Id { get; set; }
        public int TicketId { get; set; }
        public int UserId { get; set; }
        public string FileName { get; set; }
        public string Content { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
