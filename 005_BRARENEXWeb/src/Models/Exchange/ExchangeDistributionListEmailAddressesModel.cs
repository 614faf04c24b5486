using System.Collections.Generic;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A list's addresses as the API answers them (RecipientEmailAddressesDto).</summary>
    public class ExchangeDistributionListEmailAddressesModel
    {
        public string PrimaryEmailAddress { get; set; }

        public List<string> EmailAddresses { get; set; } = new List<string>();
    }
}
