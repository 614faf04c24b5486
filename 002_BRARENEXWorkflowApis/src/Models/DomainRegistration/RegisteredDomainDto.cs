using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    /// <summary>A domain registered (or to register) through a registrant, for one of its TLDs.</summary>
    public class RegisteredDomainDto : StatusDto
    {
        public int Id { get; set; }

        /// <summary>The full name (shop.co.za), or the name before the TLD when TLDId is given.</summary>
        [Required]
        public string DomainName { get; set; }

        public string Name => DomainName;

        public int TLDId { get; set; }

        public string TLDName { get; set; }

        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        public int UserId { get; set; }

        [Range(1, 10)]
        public int Years { get; set; } = 1;

        public List<string> NameServers { get; set; }

        public string RegistrantContactId { get; set; }

        public string AdminContactId { get; set; }

        public string TechContactId { get; set; }

        public string BillContactId { get; set; }

        /// <summary>The registrant's contact, for a registrar that creates it with the domain (Gandi).</summary>
        public DomainContactDto Contact { get; set; }

        public string Status { get; set; }

        public DateTime RegistrationDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool IsLocked { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    /// <summary>The outcome of a registrar process: its result, or the registrar's message in Exception.</summary>
    public class ProcessResultDto
    {
        public bool IsSucceed { get; set; }

        public object Result { get; set; }

        public string Exception { get; set; }

        public string NewStatus { get; set; }
    }

    public class DomainAvailabilityDto
    {
        public string Name { get; set; }

        public int TLDId { get; set; }
    }

    public class DomainAvailabilityReturnDto : StatusDto
    {
        public string DomainName { get; set; }

        public bool DomailAvailability { get; set; }
    }

    /// <summary>A domain as a registrar operation takes it.</summary>
    public class DomainDto : StatusDto
    {
        public string Name { get; set; }

        public int Period { get; set; }

        public bool AutoRenew { get; set; }

        public bool Lock { get; set; }

        public string Password { get; set; }

        public List<string> NameServers { get; set; }

        public DomainContactsDto Contacts { get; set; }
    }

    /// <summary>A registrant's settings (its configuration rows by VariableName).</summary>
    public class DomainRegistrationSettingsDto
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string ZACoZAHost { get; set; }

        public int ZACoZAPort { get; set; }

        public string ZACoZAUsername { get; set; }

        public string ZACoZAPassword { get; set; }

        /// <summary>The XML-RPC address of the Gandi registrar.</summary>
        public string GandiUrl { get; set; }
    }

    public class DomainContactSearchDto : PaginationDto
    {
        public int TldId { get; set; }
    }

    /// <summary>Copies a contact (Handle) to a new handle of the same registrant.</summary>
    public class CopyContactDto
    {
        public int ExistingTldId { get; set; }

        [Required]
        public string Handle { get; set; }

        [Required]
        public string NewHandle { get; set; }
    }

    /// <summary>The registry login to try: a registrant's stored settings, or those given here.</summary>
    public class ConnectivityDto
    {
        public int RegistrantId { get; set; }

        public string Host { get; set; }

        public int Port { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }

    public class ContactCreationResultDto : StatusDto
    {
        public string Handle { get; set; }
    }

    public class DomainRegistrationDto
    {
        public string DomainName { get; set; }

        public string NewStatus { get; set; }
    }

    public class ErroredDomainRegistrationDto : DomainRegistrationDto
    {
        public string Exception { get; set; }

        public string OldStatus { get; set; }
    }

    public class DomainRegistrationHookDto
    {
        public string Type { get; set; }

        public string Action { get; set; }

        public object Data { get; set; }

        public object Control { get; set; }
    }

    public class MigrateDomainRegistrationContactsInputDto
    {
        public int RegistrantId { get; set; }

        public int DomainTldId { get; set; }

        public int OwnerId { get; set; }

        public List<string> Contacts { get; set; }

        public int AddedBy { get; set; }
    }
}
