// Requests of the Exchange configuration jobs (mailbox databases and public-folder mailboxes) as the
// API's ExgConfsController maps them from its DTOs.
using System.Collections.Generic;

namespace BRARENEX.Provisioning.Endpoints.InfraApi.Request.ExgMailBoxesDB
{
    public class AssignExchangeDatabases
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        public List<string> MailboxDatabaseNames { get; set; }
    }

    public class UpdateMailBoxDb
    {
        public string MailboxDatabaseName { get; set; }
        public bool Mounted { get; set; }
    }

    public class AssignPfMailBoxUsers
    {
        public int OrganizationId { get; set; }
        public string Name { get; set; }
    }
}
