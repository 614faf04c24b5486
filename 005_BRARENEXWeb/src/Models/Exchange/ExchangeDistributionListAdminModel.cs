namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A list's administrators as the browse form shows them, and where the form sends its choice back.</summary>
    public class ExchangeDistributionListAdminModel
    {
        public ExchangeRecipientsModel Administrators { get; set; }

        public string FormId { get; set; }

        public string ContainerId { get; set; }

        public string ReturnProperty { get; set; }

        public static implicit operator ExchangeDistributionListAdminModel(ExchangeRecipientsModel administrators) =>
            new ExchangeDistributionListAdminModel { Administrators = administrators };
    }
}
