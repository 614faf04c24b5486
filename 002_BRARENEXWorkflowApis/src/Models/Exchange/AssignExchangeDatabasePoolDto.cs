/*
 * Holds one mailbox database pool name and server role ID to assign.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class AssignExchangeDatabasePoolDto
    {
        public string MailBoxDatabasePoolName { get; set; }
        public int ServerRoleId { get; set; }
    }
}
