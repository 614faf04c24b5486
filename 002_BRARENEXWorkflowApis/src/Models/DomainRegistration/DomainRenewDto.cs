/*
 * Carries renewal input for a registration: lock status, privacy flag, duration and the StatusDto
 * members.
 */
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainRenewDto : StatusDto
    {
        public int RegistrationId { get; set; }

        public string LockStatus { get; set; }

        public bool PrivacyAdded { get; set; }

        public int RegisterDuration { get; set; }

        /// <summary>
        /// IgnoreDataMember leaves this id out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }
}
