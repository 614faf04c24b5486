using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: a mail contact of an Exchange
    /// organization (its Exchange server keeps it by its alias), with its addresses and settings.
    /// </summary>
    public class ExchangeMailContact : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string Alias { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        /// <summary>The outside address mail to the contact goes to.</summary>
        public string ExternalEmailAddress { get; set; }
        /// <summary>The contact's address in the organization, and its other addresses (';' between them).</summary>
        public string PrimaryAddress { get; set; }
        public string EmailAddresses { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>The other settings the routes change, by column name, as JSON.</summary>
        public string Settings { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
