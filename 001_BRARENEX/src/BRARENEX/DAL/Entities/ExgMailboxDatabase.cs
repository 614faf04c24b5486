using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ExgMailboxDatabase : BusinessBaseObject
    {
        public int Id { get; set; }
        public string MailboxDatabaseName { get; set; }
        public int ServerRoleId { get; set; }
        public string ServerName { get; set; }
        public int UserId { get; set; }
        public string DatabasePath { get; set; }
        public string LogFolderPath { get; set; }
    }
}
