/*
 * Holds the panel's record of one domain as plain values. Status is free text, NameServers is a
 * single string, and the four contact references are strings like RegDomainContacts.Handle.
 * RegistrationDate and ExpirationDate are non-nullable DateTime, so an unset date reads as
 * DateTime.MinValue.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A domain registered through a registrant; the registry holds its live state.
    /// </summary>
    public class RegisteredDomains : BusinessBaseObject
    {
        public int Id { get; set; }

        public string DomainName { get; set; }

        public int DomainTLDsId { get; set; }

        public int DomainRegistrantId { get; set; }

        public int UserId { get; set; }

        public string Status { get; set; }

        public DateTime RegistrationDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public bool IsLocked { get; set; }

        public string NameServers { get; set; }

        public string RegistrantContactId { get; set; }

        public string AdminContactId { get; set; }

        public string TechContactId { get; set; }

        public string BillContactId { get; set; }

        public int CreatedBy { get; set; }
    }
}
