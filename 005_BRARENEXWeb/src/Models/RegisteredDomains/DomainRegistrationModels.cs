/*
 * Holds the models of the registered-domain pages: searches and pages of domains, a domain's
 * registrar state, and the forms to register, check, renew, lock, change the EPP code, name
 * servers and contacts. DomainRegistrationModel keeps its name servers as a list and also exposes
 * them as thirteen fixed read-only properties. Views can bind to NameServer1 through NameServer13
 * while the data stays a list. DomainNameServerModel goes the other way and holds the thirteen as
 * separate settable fields.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.RegisteredDomains
{
    public class RegisteredDomainSearchModel : PaginationModel
    {
        public string DomainName { get; set; }

        public int OwnerId { get; set; }
    }

    /// <summary>A registered domain as the API's domain-registration routes give it, and the register form.</summary>
    public class RegisteredDomainModel : TemplateModel
    {
        public int Id { get; set; }

        public string DomainName { get; set; }

        public string TLDName { get; set; }

        public string RegistrantName { get; set; }

        public string Status { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool IsLocked { get; set; }

        /// <summary>
        /// No initializer here, unlike DomainRegistrationModel's list, so it is null until set.
        /// </summary>
        public List<string> NameServers { get; set; }

        /// <summary>
        /// Separate from Id, and nothing here ties the two together, unlike the Id alias of
        /// DomainRegistrationModel.
        /// </summary>
        public int DomainRegId { get; set; }

        public int TLDId { get; set; }

        public int BillRegistrantId { get; set; }

        public string TopLevelDomain { get; set; }

        public string SecondLevelDomain { get; set; }

        public int RegistrationPeriod { get; set; }

        public string CultureCode { get; set; }

        public string EPPCode { get; set; }

        public string RegistrantContactId { get; set; }
    }

    public class RegisteredDomainsModel : PaginationModel
    {
        public List<RegisteredDomainModel> RegisteredDomains { get; set; }

        public int TotalCount { get; set; }

        public List<string> ValidationResult { get; set; }

        public int Page { get; set; }

        public int Pages { get; set; }
    }

    /// <summary>A domain's state at its registrar, and the answer of the availability check.</summary>
    public class DomainRegistrationModel
    {
        public int Id { get; set; }

        /// <summary>
        /// Alias of Id: both read and write the same field, so setting either changes both. When
        /// input carries both, the one set last wins.
        /// </summary>
        public int DomainRegistrationId { get => Id; set => Id = value; }

        public string DomainName { get; set; }

        public bool DomailAvailability { get; set; }

        public string Message { get; set; }

        public string EPPCode { get; set; }

        /// <summary>
        /// Defaults to 1, as DomainRenewModel's Period does.
        /// </summary>
        public int Period { get; set; } = 1;

        public bool IsLocked { get; set; }

        public DateTime ExpirationDate { get; set; }

        public List<string> NameServers { get; set; } = new List<string>();

        /// <summary>
        /// Each reads one position of NameServers through NameServer, so NameServer1 is the first
        /// entry.
        /// </summary>
        public string NameServer1 => NameServer(0);
        public string NameServer2 => NameServer(1);
        public string NameServer3 => NameServer(2);
        public string NameServer4 => NameServer(3);
        public string NameServer5 => NameServer(4);
        public string NameServer6 => NameServer(5);
        public string NameServer7 => NameServer(6);
        public string NameServer8 => NameServer(7);
        public string NameServer9 => NameServer(8);
        public string NameServer10 => NameServer(9);
        public string NameServer11 => NameServer(10);
        public string NameServer12 => NameServer(11);
        public string NameServer13 => NameServer(12);

        /// <summary>
        /// Returns null when NameServers is null or too short. For example, with two servers, index
        /// 2 (NameServer3) is null. The callers pass only 0 to 12.
        /// </summary>
        private string NameServer(int index)
        {
            return NameServers != null && NameServers.Count > index ? NameServers[index] : null;
        }
    }

    public class DomainRegisterModel
    {
        public int DomainRegistrationId { get; set; }

        public string Domain { get; set; }

        public string NewEppCode { get; set; }

        public string LockStatus { get; set; }

        public string CultureCode { get; set; }
    }

    public class DomainRegisterCheckModel
    {
        public string Domain { get; set; }
    }

    public class DomainRegistrationContactModel
    {
        public int DomainRegistrationId { get; set; }

        public string AuthInfo { get; set; }
    }

    public class DomainAvailabilityReturnModel : StatusModel
    {
        public string DomainName { get; set; }

        /// <summary>
        /// Same name as the flag on DomainRegistrationModel, so the two bind to the same JSON
        /// field.
        /// </summary>
        public bool DomailAvailability { get; set; }
    }

    public class DomainChangePasswordModel : TemplateModel
    {
        public int RegistrationId { get; set; }

        public string DomainName { get; set; }

        public string CurrentEppCode { get; set; }

        public string NewEppCode { get; set; }
    }

    public class DomainNameServerModel : TemplateModel
    {
        public int RegistrationId { get; set; }

        public string DomainName { get; set; }

        public string CultureCode { get; set; }

        /// <summary>
        /// Thirteen separate fields, one per name server. Nothing here gathers them into a list, so
        /// a caller that needs a list must read each one.
        /// </summary>
        public string NameServer1 { get; set; }
        public string NameServer2 { get; set; }
        public string NameServer3 { get; set; }
        public string NameServer4 { get; set; }
        public string NameServer5 { get; set; }
        public string NameServer6 { get; set; }
        public string NameServer7 { get; set; }
        public string NameServer8 { get; set; }
        public string NameServer9 { get; set; }
        public string NameServer10 { get; set; }
        public string NameServer11 { get; set; }
        public string NameServer12 { get; set; }
        public string NameServer13 { get; set; }
    }

    public class DomainLockStatusModel
    {
        public int RegistrationId { get; set; }

        /// <summary>
        /// A string, not a bool like IsLocked on the domain models.
        /// </summary>
        public string LockStatus { get; set; }
    }

    public class DomainRenewModel : TemplateModel
    {
        public int RegistrationId { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// Defaults to 1 when the form doesn't set it.
        /// </summary>
        public int Period { get; set; } = 1;

        public string CultureCode { get; set; }
    }

    /// <summary>The contacts of a domain (WHOIS), and a page of contacts of a registrant.</summary>
    public class DomainContactsModel : PaginationModel
    {
        public string DomainName { get; set; }

        public int RegistrationId { get; set; }

        public DomainContactModel RegistrantContact { get; set; }

        public DomainContactModel AdministrativeContact { get; set; }

        public DomainContactModel TechnicalContact { get; set; }

        public DomainContactModel BillContact { get; set; }

        public string PNameServer { get; set; }

        public string SNameServer { get; set; }

        /// <summary>
        /// A string here, unlike the DateTime ExpirationDate of the other domain models, so its
        /// format is whatever the code filling it writes.
        /// </summary>
        public string ExpirationDate { get; set; }

        /// <summary>
        /// The page of contacts, which like ValidationResult is null until set.
        /// </summary>
        public List<DomainContactModel> DomainContacts { get; set; }

        public int TotalCount { get; set; }

        public List<string> ValidationResult { get; set; }

        public int Page { get; set; }

        public int Pages { get; set; }
    }

    /// <summary>
    /// Adds nothing: it carries exactly the members of DomainContactsModel.
    /// </summary>
    public class DomainRegisterContactsModel : DomainContactsModel
    {
    }

    public class DomainChangeContactModel : TemplateModel
    {
        public int DomainRegistrationId { get; set; }

        public string DomainName { get; set; }

        public int TLDId { get; set; }
    }
}
