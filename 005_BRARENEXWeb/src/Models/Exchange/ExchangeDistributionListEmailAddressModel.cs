namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>One address of a list, as the API's email-addresses routes take it (RecipientId, email).</summary>
    public class ExchangeDistributionListEmailAddressModel
    {
        public int RecipientId { get; set; }

        public string email { get; set; }

        public bool isPrimaryEmailAddress { get; set; }
    }
}
