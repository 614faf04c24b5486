namespace BRARENEX.Workflow.Apis.Attributes.Validation
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// A text that must be an IP address (v4 dotted quad or v6); an empty value is left to
    /// <see cref="RequiredAttribute"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IPAddressAttribute : ValidationAttribute
    {
        public override bool IsValid(object value)
        {
            var text = value as string;
            if (string.IsNullOrEmpty(text)) return true;
            System.Net.IPAddress address;
            return System.Net.IPAddress.TryParse(text, out address)
                && (address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork || text.Split('.').Length == 4);
        }
    }
}
