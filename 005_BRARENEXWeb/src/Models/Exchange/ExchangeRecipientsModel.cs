namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A recipient of an organization (a user or a group) by its name.</summary>
    public class ExchangeRecipientsModel
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string EmailAddress { get; set; }

        /// <summary>A list of recipients of a mail contact (the API's ExchangeRecipientListDto).</summary>
        public int RecipientId { get; set; }

        public System.Collections.Generic.List<ExchangeRecipientsModel> ExchangeRecipients { get; set; }
    }

    /// <summary>The search of an organization's recipients.</summary>
    public class ExchangeDistributionListSearchModel
    {
        public int OrganizationId { get; set; }

        public string SearchKey { get; set; }
    }
}
