using System;

namespace BRARENEX.Workflow.Apis.Utils
{
    /// <summary>Checks on e-mail addresses that the mail domain routes use.</summary>
    public static class MailAddressUtil
    {
        /// <summary>True when the address is local@domain of exactly that domain, with a local part.</summary>
        public static bool IsInDomain(string emailAddress, string domainName)
        {
            var at = emailAddress?.LastIndexOf('@') ?? -1;
            return at > 0 && string.Equals(emailAddress.Substring(at + 1), domainName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
