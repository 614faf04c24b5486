namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>The senders a list accepts mail from, separated by ';'.</summary>
    public class ExchangeDistributionListAcceptedSenderModel
    {
        public int DistributionListId { get; set; }

        public string AcceptedSenders { get; set; }
    }
}
