using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    /// <summary>
    /// Form model for a registrant contact at the registrar. Only Given, Family, EmailAddress,
    /// Password, Phone, City and Address1 carry LocalizedRequired, each keyed to the
    /// "add-gandi-contact" resource set with its own JS message key, so those seven must be filled
    /// before the model is valid. Every other string may arrive null or empty from binding and must
    /// be tolerated downstream. Several fields overlap in meaning (FName and Given, LName and
    /// Family, Zip and PostalCode, Phone and Telephone, Organization and CompanyName); no
    /// validation ties them together, so a submitted form may fill one of a pair and leave the
    /// other empty. RegistrationId and TldId are plain ints without validation, so they bind to 0
    /// when absent rather than failing.
    /// </summary>
    public class DomainContactModel : TemplateModel
    {
        /// <summary>
        /// Not required; binding leaves it null when the form omits it.
        /// </summary>
        public string RegistrantName { get; set; }

        /// <summary>
        /// Gets or sets Address1
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS7")]
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets Address2
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets City
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS6")]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets ContactType
        /// </summary>
        public string ContactType { get; set; }

        /// <summary>
        /// Gets or sets Country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets CountryAbbrevation
        /// </summary>
        public string CountryAbbrevation { get; set; }

        /// <summary>
        /// Gets or sets EmailAddress
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS2")]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Gets or sets Fax
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// Gets or sets FName
        /// </summary>
        public string FName { get; set; }

        /// <summary>
        /// Gets or sets LName
        /// </summary>
        public string LName { get; set; }

        /// <summary>
        /// Gets or sets Organization
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// Gets or sets Phone
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS5")]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets PostalCode
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        /// Gets or sets StateProvince
        /// </summary>
        public string StateProvince { get; set; }

        /// <summary>
        /// Gets or sets NewState
        /// </summary>
        public string NewState { get; set; }

        /// <summary>
        /// Gets or sets State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets DomainName
        /// </summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Gets or sets RegistrationId
        /// </summary>
        public int RegistrationId { get; set; }

        /// <summary>
        /// Gets or sets ExistingState
        /// </summary>
        public string ExistingState { get; set; }

        /// <summary>
        /// Gets or sets Family
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS4")]
        public string Family { get; set; }

        /// <summary>
        /// Gets or sets Given
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS1")]
        public string Given { get; set; }

        /// <summary>
        /// Gets or sets Lang
        /// </summary>
        public string Lang { get; set; }

        /// <summary>
        /// Gets or sets Mobile
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// Gets or sets SecurityQuestionAnswer
        /// </summary>
        public string SecurityQuestionAnswer { get; set; }

        /// <summary>
        /// Gets or sets VatNumber
        /// </summary>
        public string VatNumber { get; set; }

        /// <summary>
        /// Gets or sets Zip
        /// </summary>
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets Handle
        /// </summary>
        public string Handle { get; set; }

        /// <summary>
        /// Gets or sets Password
        /// </summary>
        [LocalizedRequired("add-gandi-contact", "JS3")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets ContactId
        /// </summary>
        public string ContactId { get; set; }

        /// <summary>
        /// Gets or sets FullName
        /// </summary>
        public string FullName { get; set; }

        public string CultureCode { get; set; }

        public bool IsContactFromRegistrant { get; set; }

        public int DomainRegistrantId { get; set; }

        public int RegistrantId { get; set; }

        /// <summary>The registrant (registrar account) the contact is made at.</summary>
        public string RegistrantAccount { get; set; }

        public System.Collections.Generic.List<BRARENEX.Web.Models.DomainRegistrants.DomainRegistrantModel> DomainRegistrants { get; set; }

        public int Tld { get; set; }

        public bool IsClient { get; set; }

        /// <summary>
        /// Gets or sets Telephone
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// Gets or sets TelephoneExt
        /// </summary>
        public string TelephoneExt { get; set; }

        /// <summary>
        /// Gets or sets CompanyName
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Gets or sets FaxExt
        /// </summary>
        public string FaxExt { get; set; }

        /// <summary>
        /// Gets or sets Address3
        /// </summary>
        public string Address3 { get; set; }

        /// <summary>
        /// Gets or sets PhoneExt
        /// </summary>
        public string PhoneExt { get; set; }

        /// <summary>
        /// Gets or sets TldId
        /// </summary>
        public int TldId { get; set; }
    }
}
