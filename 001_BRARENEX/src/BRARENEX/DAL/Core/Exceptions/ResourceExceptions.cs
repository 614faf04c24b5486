using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BRARENEX.DAL.Core.Exceptions
{
    /// <summary>A resource that is asked for and not found.</summary>
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException(string message) : base(message)
        {
        }
    }

    /// <summary>A request the business rules refuse.</summary>
    public class BusinessRuleViolationException : Exception
    {
        public BusinessRuleViolationException(string message) : base(message)
        {
        }
    }

    /// <summary>Quantities past a quota: one element a violation (quantity, available quantity, component type, violation type; its affected resources).</summary>
    public class QuotaViolationException : Exception
    {
        public QuotaViolationException(IEnumerable<XElement> violationReports) : base("The quota is exceeded.")
        {
            ViolationReports = violationReports.ToList();
        }

        public IReadOnlyList<XElement> ViolationReports { get; }
    }
}
