using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class O365Mailbox : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int O365UserId { get; set; }
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        /// <summary>Room or Equipment for a resource mailbox (of no user); null for a user's mailbox.</summary>
        public string ResourceType { get; set; }
    }
}
