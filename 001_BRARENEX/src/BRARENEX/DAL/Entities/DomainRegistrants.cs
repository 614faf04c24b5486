using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A registrar account (registrant) through which domains are registered; Name names the registrar.
    /// </summary>
    public class DomainRegistrants : BusinessBaseObject
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public bool UseHostSettings { get; set; }

        public int UserId { get; set; }

        public int CreatedBy { get; set; }

        public DateTime CreatedDate { get; set; }
    }
}
