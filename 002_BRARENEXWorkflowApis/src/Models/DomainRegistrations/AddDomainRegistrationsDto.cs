/*
 * Carries what is needed to add a registrant named after a domain: the domains, the registration
 * dates and the lock flag. It spells out three contacts field by field, each with its own contact
 * id and country id. The search type below only derives from the registrants' search and adds
 * nothing, so both take the same fields.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrations
{
    /// <summary>A registrant to add, named after a domain (its registrations' contacts and dates).</summary>
    public class AddDomainRegistrationsDto
    {
        /// <summary>
        /// A plain int with no validation; unlike most types here this class does not inherit
        /// StatusDto.
        /// </summary>
        public int StatusId { get; set; }
        /// <summary>
        /// No initializer, so it is null unless set.
        /// </summary>
        public List<string> Domains { get; set; }
        public string RegistrantContactId { get; set; }
        public string RegistrantOrganization { get; set; }
        public string RegistrantFirstName { get; set; }
        public string RegistrantLastName { get; set; }
        public string RegistrantEmail { get; set; }
        public string RegistrantPhone { get; set; }
        public string RegistrantAddress { get; set; }
        public string RegistrantCity { get; set; }
        public string RegistrantSuburb { get; set; }
        public string RegistrantPostcode { get; set; }
        public string RegistrantState { get; set; }
        /// <summary>
        /// Country is an int id here, where RegistrantContactDto holds a CountryDto with Id and
        /// Code.
        /// </summary>
        public int RegistrantCountryId { get; set; }
        public string TechContactId { get; set; }
        public string TechOrganization { get; set; }
        public string TechFirstName { get; set; }
        public string TechLastName { get; set; }
        public string TechEmail { get; set; }
        public string TechPhone { get; set; }
        public string TechAddress { get; set; }
        public string TechCity { get; set; }
        public string TechSuburb { get; set; }
        public string TechPostcode { get; set; }
        public string TechState { get; set; }
        public int TechCountryId { get; set; }
        public string AdminContactId { get; set; }
        public string AdminOrganization { get; set; }
        public string AdminFirstName { get; set; }
        public string AdminLastName { get; set; }
        public string AdminEmail { get; set; }
        public string AdminPhone { get; set; }
        public string AdminAddress { get; set; }
        public string AdminCity { get; set; }
        public string AdminSuburb { get; set; }
        public string AdminPostcode { get; set; }
        public string AdminState { get; set; }
        public int AdminCountryId { get; set; }
        /// <summary>
        /// The three dates are nullable, so a domain without them keeps null rather than
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? RenewalDate { get; set; }
        public DateTime? ExtensionDate { get; set; }
        public DateTime? DateRetired { get; set; }
        public bool RegistrarLockedYN { get; set; }
    }

    /// <summary>The registrants' search under the name the TLD migration uses.</summary>
    public class DomainRegistrantSearchDto : DomainRegistrants.DomainRegistrantSearchDto
    {
    }
}
