using System.Collections.Generic;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Models.Office365
{
    /// <summary>An Office 365 mail contact of an organization, as the API's office365/mail-contacts routes hold it.</summary>
    public class Office365MailContactModel
    {
        public int MailContactId { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string ExternalEmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
        public bool HideFromAddressList { get; set; }
        public bool RequireSenderAuthentication { get; set; }
        public bool IsActive { get; set; }
        public string Message { get; set; }
    }

    /// <summary>The contacts a search finds.</summary>
    public class Office365MailContactsModel
    {
        public List<Office365MailContactModel> MailContacts { get; set; } = new List<Office365MailContactModel>();
        public int TotalRecords { get; set; }
    }

    /// <summary>The search of an organization's mail contacts.</summary>
    public class Office365MailContactSearchModel
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }

    public class Office365EditMailContactGeneralPropertiesModel
    {
        public int MailContactId { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
    }

    public class Office365EditMailContactAdvancedPropertiesModel
    {
        public int MailContactId { get; set; }
        public bool HideFromAddressList { get; set; }
        public bool RequireSenderAuthentication { get; set; }
    }

    /// <summary>The senders a form adds to or removes from a contact's rejected list (one address a line).</summary>
    public class Office365MailContactRejectedSenderModel
    {
        public int MailContactId { get; set; }
        public string AddSenders { get; set; }
        public string RemoveSenders { get; set; }
    }

    /// <summary>The senders a form adds to or removes from a contact's accepted list (one address a line).</summary>
    public class Office365MailContactAcceptedSenderModel
    {
        public int MailContactId { get; set; }
        public string AddSenders { get; set; }
        public string RemoveSenders { get; set; }
    }

    /// <summary>A contact's addresses (RecipientEmailAddressesDto).</summary>
    public class Office365MailContactEmailAddressesModel
    {
        public string PrimaryEmailAddress { get; set; }
        public List<string> EmailAddresses { get; set; } = new List<string>();
    }

    /// <summary>One address of a contact, as the API's email-addresses routes take it.</summary>
    public class Office365MailContactEmailAddressModel
    {
        public int RecipientId { get; set; }
        public string email { get; set; }
        public bool isPrimaryEmailAddress { get; set; }
    }

    public class Office365BulkMailContactModel
    {
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string EmailAddress { get; set; }
        public bool IsSuccessful { get; set; }
        public string Message { get; set; }
    }

    public class Office365BulkMailContactListModel
    {
        public int OrganizationId { get; set; }
        public string FileName { get; set; }
        public string ErrorMessage { get; set; }
        public List<Office365BulkMailContactModel> ValidMailContacts { get; set; } = new List<Office365BulkMailContactModel>();
        public List<Office365BulkMailContactModel> InvalidMailContacts { get; set; } = new List<Office365BulkMailContactModel>();
    }
}
