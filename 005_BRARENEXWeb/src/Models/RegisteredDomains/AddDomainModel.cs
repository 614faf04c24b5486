using System.Collections.Generic;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    /// <summary>
    /// Form model for adding a registered domain. DomainName is always required. OwnerName is
    /// required only when AddForMe is false, through RequiredIf, so adding for oneself needs no
    /// owner. AddForMe starts as true, so a form that never posts it is treated as adding for the
    /// current user.
    /// </summary>
    public class AddDomainModel : TemplateModel
    {
        /// <summary>
        /// Gets or sets RegistrantId
        /// </summary>
        public int RegistrantId { get; set; }

        /// <summary>
        /// Gets or sets RegistrationId
        /// </summary>
        public int RegistrationId { get; set; }

        /// <summary>
        /// Gets or sets UserId
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets OwnerId
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// Gets or sets DomainName
        /// </summary>
        [LocalizedRequired("add-registereddomain", "JS1")]
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets OwnerName
        /// </summary>
        [RequiredIf("AddForMe", Operator.EqualTo, false, "add-registereddomain", "JS2")]
        public string OwnerName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether AddForMe
        /// </summary>
        public bool AddForMe { get; set; } = true;

        public List<BRARENEX.Web.Models.DomainTLDs.DomainTLDModel> Tlds { get; set; }

        public bool IsContactFromRegistrant { get; set; }

        public int DomainRegistrantId { get; set; }

        public string CultureCode { get; set; }
    }
}
