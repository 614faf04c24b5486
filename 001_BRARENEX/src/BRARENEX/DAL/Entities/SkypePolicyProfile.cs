/*
 * Groups one policy of each kind under a profile name for a server role and owner. Each policy
 * member is a string, so it names a policy rather than pointing to a policy row's Id. Nothing here
 * checks that a named policy exists or that a member is set.
 */
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class SkypePolicyProfile : BusinessBaseObject
    {
        public int Id { get; set; }
        public string ProfileName { get; set; }
        public int ServerRoleId { get; set; }
        public int OwnerId { get; set; }
        public string VoicePolicy { get; set; }
        public string ConferencingPolicy { get; set; }
        public string DialInPolicy { get; set; }
        public string MobilityPolicy { get; set; }
        public string LocationPolicy { get; set; }
        public string ArchivingPolicy { get; set; }
        public string ExternalAccessPolicy { get; set; }
        public string PinPolicy { get; set; }
        public string PersistentChatPolicy { get; set; }
    }
}
