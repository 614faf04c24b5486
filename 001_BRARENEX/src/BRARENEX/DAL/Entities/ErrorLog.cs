using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ErrorLog : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Source { get; set; }
        public string Message { get; set; }
        public string Details { get; set; }
        public int UserId { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
