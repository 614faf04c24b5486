/*
 * Stores one contact's details as plain strings, with no format checks. Handle is the identifier,
 * and DomainRegistrantId says which registrant holds it. UserId and CreatedBy are separate ids, so
 * they may differ. RegisteredDomains refers to contacts by strings, the same type as Handle.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A contact (handle) created at a registrant by a user.
    /// </summary>
    public class RegDomainContacts : BusinessBaseObject
    {
        public int Id { get; set; }

        public int DomainRegistrantId { get; set; }

        public string Handle { get; set; }

        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Organization { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Address { get; set; }

        public string City { get; set; }

        public string PostCode { get; set; }

        public string State { get; set; }

        public string CountryCode { get; set; }

        public int CreatedBy { get; set; }
    }
}
