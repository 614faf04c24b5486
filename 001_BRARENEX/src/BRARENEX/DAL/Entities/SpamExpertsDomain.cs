using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class SpamExpertsDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public int MailDomainId { get; set; }
        public int UserId { get; set; }
    }
}
