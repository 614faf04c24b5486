namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>The recipients a list's send-on-behalf (or send-as) form holds, separated by ';'.</summary>
    public class ExchangeDistributionListSendOnBehalfModel
    {
        public int DistributionListId { get; set; }

        public string SendOnBehalfRecipients { get; set; }
    }
}
