using System;

namespace BRARENEX.Provisioning.Endpoints.ProvServiceExceptions
{
    /// <summary>An operation refused because what it needs first does not hold (HTTP 412).</summary>
    public class PreconditionFailed : Exception
    {
        public PreconditionFailed(string message) : base(message)
        {
        }
    }
}
