using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExgMailboxDatabaseToDatabasePool : BusinessBaseObject
    {
        public int Id { get; set; }
        public int MailboxDatabasePoolId { get; set; }
        public int MailboxDatabaseId { get; set; }
    }
}
