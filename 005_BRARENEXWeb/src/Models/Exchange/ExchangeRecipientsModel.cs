namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>A recipient of an organization (a user or a group) by its name.</summary>
    public class ExchangeRecipientsModel : ExchangeMailboxModel
    {

        /// <summary>A list of recipients of a mail contact (the API's ExchangeRecipientListDto).</summary>
        public int RecipientId { get; set; }

        public System.Collections.Generic.List<ExchangeRecipientsModel> ExchangeRecipients { get; set; }

        /// <summary>The distribution-list pickers: the recipient's addresses, and the choices of names, types, departments and countries.</summary>
        public string EmailAddresses { get; set; }
        public System.Collections.Generic.List<string> RecipientData { get; set; }
        public System.Collections.Generic.List<string> RecipientTypeData { get; set; }
        public System.Collections.Generic.List<string> RecipientDepartmentData { get; set; }
        public System.Collections.Generic.List<string> RecipientCountryData { get; set; }
    }

    /// <summary>The search of an organization's recipients.</summary>
    public class ExchangeDistributionListSearchModel
    {
        public int OrganizationId { get; set; }

        public string SearchKey { get; set; }

        /// <summary>"true" when the list page's search was asked (the page lists only then).</summary>
        public string SearchBtnClick { get; set; }
    }
}
