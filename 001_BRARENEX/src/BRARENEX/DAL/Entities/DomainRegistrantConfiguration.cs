using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// One setting (VariableName = Value) of a registrant, e.g. the registry address and login.
    /// </summary>
    public class DomainRegistrantConfiguration : BusinessBaseObject
    {
        public int Id { get; set; }

        public int DomainRegistrantId { get; set; }

        public int UserId { get; set; }

        public string VariableName { get; set; }

        public string Value { get; set; }
    }
}
