// Stand-in for the Gandi client library, which no registry serves: the contact types that the API's
// Gandi registrar fills and reads (Gandi.cs), as plain data. The XML-RPC proxy maps them by member name.
using System;

namespace Gandi.Api.Domain
{
    public class Contact
    {
        public int Id { get; set; }
        public int Handle { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Fax { get; set; }
        public string Zip { get; set; }
        public string OrganizationName { get; set; }
        public string Region { get; set; }
        public string State { get; set; }
        public ContactOwner Owner { get; set; }
    }

    public class ContactOwner
    {
        public string Country { get; set; }
        public DateTime BirthDate { get; set; }
        public string BirthCity { get; set; }
        public string BirthDepartment { get; set; }
        public string BirthCountry { get; set; }
    }
}
