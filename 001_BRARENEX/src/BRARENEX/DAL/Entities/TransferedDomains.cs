/*
 * Records one transferred domain for a user through a registrant. Status is free text, and
 * CreatedDate is a non-nullable DateTime that reads DateTime.MinValue when unset.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A domain transferred in from another registrar.
    /// </summary>
    public class TransferedDomains : BusinessBaseObject
    {
        public int Id { get; set; }

        public string DomainName { get; set; }

        public int DomainRegistrantId { get; set; }

        public int UserId { get; set; }

        public string Status { get; set; }

        public DateTime CreatedDate { get; set; }

        public int CreatedBy { get; set; }
    }
}
