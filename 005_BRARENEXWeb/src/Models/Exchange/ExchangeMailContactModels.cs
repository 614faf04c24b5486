using System.Collections.Generic;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// An Exchange mail contact (the API's ExchangeMailContactDto: alias, names, outside address), and
    /// the contact pages' model: the contact in MailContact, its organization and the list's search.
    /// </summary>
    public class ExchangeMailContactModel
    {
        public int MailContactId { get; set; }

        public int OrganizationId { get; set; }

        /// <summary>The organization's name, as the pages name it.</summary>
        public string OrganizationMSOLId { get; set; }

        /// <summary>The contact's alias.</summary>
        public string ContactName { get; set; }

        public string DisplayName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        /// <summary>The outside address that mail to the contact goes to.</summary>
        public string ExternalEmailAddress { get; set; }

        /// <summary>The contact's address in the organization.</summary>
        public string PrimaryAddress { get; set; }

        public bool IsActive { get; set; } = true;

        public int CreatedBy { get; set; }

        /// <summary>A contact kept on the organization's Exchange server (its addresses can be changed).</summary>
        public bool IsExchangeContact { get; set; } = true;

        public ExchangeMailContactModel MailContact { get; set; }

        public ExchangeMailContactSearchModel MailContactSearch { get; set; }
    }

    /// <summary>The search of an organization's mail contacts, one page of them.</summary>
    public class ExchangeMailContactSearchModel
    {
        public int OrganizationId { get; set; }

        public string SearchTerm { get; set; }

        public string SortingField { get; set; }

        public int SortingOrder { get; set; }

        public int PageSize { get; set; }

        public int Skip { get; set; }
    }

    /// <summary>One address of a contact, as the address actions send it.</summary>
    public class ExchangeMailContactEmailAddressModel
    {
        public int EntityId { get; set; }

        public string EmailAddress { get; set; }

        public string OrganizationMSOLId { get; set; }
    }

    /// <summary>A contact's addresses and its primary one (the API's RecipientEmailAddressesDto).</summary>
    public class ExchangeMailContactEmailAddressesModel
    {
        public int MailContactId { get; set; }

        public string PrimaryEmailAddress { get; set; }

        public List<string> EmailAddresses { get; set; } = new List<string>();
    }

    /// <summary>The senders a form adds to and removes from those a contact refuses mail from (separated by ';' or a line each).</summary>
    public class MailContactRejectedSenderModel
    {
        public int MailContactId { get; set; }

        public string AddSenders { get; set; }

        public string RemoveSenders { get; set; }
    }

    /// <summary>The senders a form adds to and removes from those a contact accepts mail from (separated by ';' or a line each).</summary>
    public class MailContactAcceptedSenderModel
    {
        public int MailContactId { get; set; }

        public string AddSenders { get; set; }

        public string RemoveSenders { get; set; }
    }

    /// <summary>The bulk form of an organization's contacts (a CSV file).</summary>
    public class ExchangeBulkMailContact
    {
        public int OrganizationId { get; set; }

        public string FileName { get; set; }
    }
}
