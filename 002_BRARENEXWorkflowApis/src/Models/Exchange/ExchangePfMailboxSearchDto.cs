/*
 * Search criteria: a server role, a user, and an AssignedOnly flag that defaults to false.
 */
namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangePfMailboxSearchDto
    {
        public ExchangePfMailboxSearchDto()
        {
        }

        public int ServerRoleId { get; set; }

        public int UserId { get; set; }

        public bool AssignedOnly { get; set; } = false;
    }
}
