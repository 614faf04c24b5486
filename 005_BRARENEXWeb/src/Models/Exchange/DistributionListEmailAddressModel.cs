/*
 * Holds one distribution list's addresses and its primary SMTP address; EmailAddressList starts
 * empty, so it can be enumerated or added to without a null check.
 */
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A list's addresses (the API's RecipientEmailAddressesDto) and the primary one.</summary>
    public class DistributionListEmailAddressModel
    {
        public int DistributionListId { get; set; }

        public string PrimarySmtpAddress { get; set; }

        public List<string> EmailAddressList { get; set; } = new List<string>();

        public string RunspaceId { get; set; }

        public string OrganizationMSOLId { get; set; }

        public bool IsEnabled { get; set; }
    }
}
