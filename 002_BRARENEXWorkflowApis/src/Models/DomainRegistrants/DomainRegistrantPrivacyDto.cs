/*
 * Carries privacy registration and renewal prices for one domain registrant, keyed by
 * RegistrantPrivacyId and DomainRegId, alongside inherited StatusDto fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrants
{
    public class DomainRegistrantPrivacyDto : StatusDto
    {
        public int RegistrantPrivacyId { get; set; }
        public int UserId { get; set; }
        [Required]
        public int DomainRegId { get; set; }
        public double RegistrationPrice { get; set; }
        public double RenewalPrice { get; set; }
        /// <summary>
        /// Serializers that honor IgnoreDataMember skip this, so clients cannot set or read it.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
