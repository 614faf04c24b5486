/*
 * Registrar accounts with their contacts and a page of their registered domains, a generic page
 * wrapper, and the registrant search. It also holds per-registrant settings and what still depends
 * on a registrant. PagedResultDto<T> holds Results with TotalRecords, Page and PageSize, and
 * DomainRegistrantsDto is that page typed to registrants. Lists start empty rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.DomainRegistration;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistrants
{
    /// <summary>A registrar account (registrant): its name names the registrar it reaches.</summary>
    public class DomainRegistrantDto : StatusDto
    {
        public int Id { get; set; }

        /// <summary>
        /// Read-only mirror of Id, computed on each read: with Id 7, Identity is 7, and setting Id
        /// is the only way to change it.
        /// </summary>
        public int Identity => Id;

        public string Name { get; set; }

        /// <summary>
        /// Likewise mirrors Name, so UserName always reads the same text as Name.
        /// </summary>
        public string UserName => Name;

        public bool IsActive { get; set; }

        public bool UseHostSettings { get; set; }

        public int UserId { get; set; }

        public PagedResultDto<RegisteredDomainRowDto> DomainRegistrations { get; set; }

        public int TotalDomainRegistrations { get; set; }

        /// <summary>
        /// The three contacts are separate objects and each may be null.
        /// </summary>
        public RegistrantContactDto DomainRegistlrantPrimaryContact { get; set; }

        public RegistrantContactDto TechnicalContact { get; set; }

        public RegistrantContactDto AdministratorContact { get; set; }
    }

    /// <summary>A registered domain as the registrant's list shows it.</summary>
    public class RegisteredDomainRowDto
    {
        public int Id { get; set; }

        public string Domain { get; set; }

        public DateTime? RenewalDate { get; set; }

        public DateTime? ExtensionDate { get; set; }

        public DateTime? DateRetired { get; set; }

        /// <summary>
        /// A string here, while AddDomainRegistrationsDto keeps RegistrarLockedYN as a bool, so
        /// moving a value between them needs a conversion.
        /// </summary>
        public string RegistrarLockedYN { get; set; }
    }

    /// <summary>A contact kept locally for a registrant.</summary>
    public class RegistrantContactDto
    {
        public string Id { get; set; }

        public string Organization { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string Suburb { get; set; }

        public string PostCode { get; set; }

        public string State { get; set; }

        public CountryDto Country { get; set; }
    }

    public class CountryDto
    {
        public int Id { get; set; }

        public string Code { get; set; }
    }

    public class PagedResultDto<T>
    {
        /// <summary>
        /// Starts as an empty list, so a page with no rows still has Results.
        /// </summary>
        public List<T> Results { get; set; } = new List<T>();

        public int TotalRecords { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }
    }

    public class DomainRegistrantsDto : PagedResultDto<DomainRegistrantDto>
    {
    }

    public class DomainRegistrantSearchDto : PaginationDto
    {
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        public int UserId { get; set; }

        /// <summary>The registrant's name (a registrar, or the domain a migrated registrant is named after).</summary>
        public string DomainName { get; set; }

        /// <summary>
        /// Defaults to true, so a search that omits the flag includes inactive registrants.
        /// </summary>
        public bool IncludeInactive { get; set; } = true;
    }

    /// <summary>One setting of a registrant. A RegistrantId of 0 adds the registrant named RegistrantName.</summary>
    public class DomainRegistrantConfigurationDto : StatusDto
    {
        public int Id { get; set; }

        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// Required, so a setting without a variable name fails validation; Value may be null.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public string VariableName { get; set; }

        public string Value { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class DomainRegistrantConfigurationsDto : StatusDto
    {
        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        public List<DomainRegistrantConfigurationDto> Configurations { get; set; } = new List<DomainRegistrantConfigurationDto>();
    }

    /// <summary>What still uses a registrant: its TLDs and registered domains.</summary>
    public class DomainRegistrantDependenciesDto : StatusDto
    {
        public int RegistrantId { get; set; }

        /// <summary>
        /// Both lists start empty, so a registrant with nothing depending on it reports two empty
        /// lists.
        /// </summary>
        public List<string> Tlds { get; set; } = new List<string>();

        public List<string> RegisteredDomains { get; set; } = new List<string>();
    }
}
