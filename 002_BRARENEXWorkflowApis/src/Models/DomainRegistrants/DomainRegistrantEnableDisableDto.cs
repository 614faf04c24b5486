using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrants
{
    public class DomainRegistrantEnableDisableDto
    {
        public int DomainRegId { get; set; }
        public int UserId { get; set; }

        /// <summary>
        /// Defaults to true, so a request body that omits Activated enables the registrant rather
        /// than disabling it.
        /// </summary>
        public bool Activated { get; set; } = true;

        /// <summary>The registrant's id under the name the controller reads (DomainRegId).</summary>
        public int RegistrantId { get { return DomainRegId; } set { DomainRegId = value; } }

        /// <summary>Activated under the name the controller reads.</summary>
        public bool Active { get { return Activated; } set { Activated = value; } }
        /// <summary>
        /// Skipped by DataContract serialization, so the caller's identity is set on the server,
        /// not taken from the payload.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
