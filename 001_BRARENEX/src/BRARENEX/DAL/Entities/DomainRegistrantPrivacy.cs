using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The privacy (WHOIS protection) prices of a registrant for a user.
    /// </summary>
    public class DomainRegistrantPrivacy : BusinessBaseObject
    {
        public int Id { get; set; }

        public int DomainRegistrantId { get; set; }

        public int UserId { get; set; }

        public double RegistrationPrice { get; set; }

        public double RenewalPrice { get; set; }
    }
}
