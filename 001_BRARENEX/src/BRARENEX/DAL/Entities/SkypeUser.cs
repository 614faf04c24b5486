using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A user enabled for Skype for Business: its SIP address in a SIP domain of its organization, the
    /// registrar pool and location it is homed on, its state (0 enabled, 1 disabled, 7 deleted) and
    /// settings.
    /// </summary>
    public class SkypeUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public int SipDomainId { get; set; }
        public string SipAddress { get; set; }
        public int? AdUserId { get; set; }
        public int PoolId { get; set; }
        public int LocationId { get; set; }
        public int State { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Title { get; set; }
        public string Department { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public int? VoiceType { get; set; }
        public int? LineUriId { get; set; }
        public int? VoicePolicyId { get; set; }
        public int? ForwardingType { get; set; }
        public string ForwardingNumber { get; set; }
        public bool? HasCustomPin { get; set; }
        public string Pin { get; set; }
    }

    /// <summary>A delegate (SkypeUserAssignedId) of a Skype user (SkypeUserId), or a team member when IsTeamMember.</summary>
    public class SkypeUserDelegate : BusinessBaseObject
    {
        public int Id { get; set; }
        public int SkypeUserId { get; set; }
        public int SkypeUserAssignedId { get; set; }
        public bool IsTeamMember { get; set; }
        public bool IsAccepted { get; set; }
        public string DeclineMessage { get; set; }
    }
}
