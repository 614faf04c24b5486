/*
 * Holds a SIP domain's name with its organization, server role and owner ids; nothing here checks
 * the name's form.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A SIP domain of a Skype organization.</summary>
    public class SipDomain : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
    }
}
