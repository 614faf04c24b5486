namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>The senders a list refuses mail from, separated by ';'.</summary>
    public class ExchangeDistributionListRejectedSenderModel
    {
        public int DistributionListId { get; set; }

        public string RejectedSenders { get; set; }
    }
}
