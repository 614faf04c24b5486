/*
 * A mailbox row of an organization, keyed by its generated Id; its sizes, status flag and ids are
 * plain columns with no mapped association.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExgMailbox : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        public string PrimarySmtpAddress { get; set; }
        public string MailboxType { get; set; }
        public bool MailboxAccountStatus { get; set; }
        public int MailboxSize { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// A string here, so it is stored as text; being neither Id nor ExgMailboxId, it is never
        /// taken as the key.
        /// </summary>
        public string ResourceId { get; set; }
        public string MailboxDatabaseName { get; set; }
        public int CreatedBy { get; set; }
    }
}
