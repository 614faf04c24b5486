/*
 * Carries the request to add a registered domain: its name, related ids, term, languages, TLDs and
 * source, plus the status fields it inherits.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class AddRegisteredDomainDto : StatusDto
    {
        public int RegistrantId { get; set; }

        public int RegistrationId { get; set; }

        /// <summary>
        /// DataAnnotations validation rejects a null, empty or whitespace-only name.
        /// </summary>
        [Required]
        public string DomainName { get; set; }

        /// <summary>
        /// Serializers that honor this attribute leave the value out of serialized data.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        public int UserId { get; set; }

        public List<string> Languages { get; set; }

        /// <summary>
        /// One year applies unless a caller sets another term.
        /// </summary>
        public int NoOfYears { get; set; } = 1;

        public List<string> TLDs { get; set; }

        public string SourceName { get; set; }

        public string RegistrantName { get; set; }

        public int OwnerId { get; set; }
    }
}
