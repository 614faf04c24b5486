/*
 * Gathers a registration's four role contacts, the P, S and T name servers, string dates, the
 * domain name and a separate contacts list into one StatusDto-derived object.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainContactsDto : StatusDto
    {
        public DomainContactDto RegistrantContact { get; set; }

        public DomainContactDto AdministrativeContact { get; set; }

        public DomainContactDto TechnicalContact { get; set; }

        public DomainContactDto BillContact { get; set; }

        public int RegistrationId { get; set; }

        public string PNameServer { get; set; }

        public string SNameServer { get; set; }

        public string TNameServer { get; set; }

        public string RegistrationDate { get; set; }

        public string ExpirationDate { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps this year out of data-contract serialization, so only the string
        /// RegistrationDate goes out.
        /// </summary>
        [IgnoreDataMember]
        public int RegistrationYear { get; set; }

        /// <summary>
        /// Likewise kept out of data-contract output, unlike the string ExpirationDate.
        /// </summary>
        [IgnoreDataMember]
        public int ExpirationYear { get; set; }

        public string RegistrantName { get; set; }

        public IList<DomainContactDto> Contacts { get; set; }
    }
}
