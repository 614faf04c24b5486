/*
 * Models for reporting whether a registrant exists and is configured, and for editing a domain's
 * auth info.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    public class DomainRegistrantExistenceModel : StatusModel
    {
        public string RegistrantName { get; set; }
        public bool Configured { get; set; }
    }

    public class DomainAuthInfoModel : TemplateModel
    {
        public int DomainId { get; set; }

        /// <summary>
        /// RegistrationId stores nothing itself: it reads and writes DomainId.
        /// </summary>
        public int RegistrationId { get => DomainId; set => DomainId = value; }
        public string DomainName { get; set; }

        /// <summary>
        /// Validation fails when AuthInfo is empty.
        /// </summary>
        [LocalizedRequired("auth-info", "JS1")]
        public string AuthInfo { get; set; }
        public DateTime AuthExpirationDate { get; set; }

    }
}
