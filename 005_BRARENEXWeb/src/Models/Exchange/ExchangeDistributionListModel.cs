namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A distribution list as its address pages show it: its addresses and the primary one.</summary>
    public class ExchangeDistributionListModel
    {
        public int DistributionListId { get; set; }

        public string PrimarySmtpAddress { get; set; }

        public string PrimaryAddress { get; set; }

        public string RunspaceId { get; set; }

        public string OrganizationMSOLId { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>The addresses, comma-separated.</summary>
        public string AddressesInSingleCSV { get; set; }

        public DistributionListEmailAddressModel DistributionListEmailAddress { get; set; }
    }
}
