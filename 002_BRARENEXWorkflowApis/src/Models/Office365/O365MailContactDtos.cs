using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365MailContactDto : StatusDto
    {
        public int MailContactId { get; set; }
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string ExternalEmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class O365MailContactsDto : StatusDto
    {
        public List<O365MailContactDto> MailContacts { get; set; }
        public int TotalRecords { get; set; }
    }

    public class O365MailContactSearchDto
    {
        public int OrganizationId { get; set; }
        public string SearchTerm { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailContactGeneralPropertiesDto : StatusDto
    {
        public int MailContactId { get; set; }
        public string DisplayName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Company { get; set; }
    }

    public class ExchangeMailContactAdvancedPropertiesDto : StatusDto
    {
        public int MailContactId { get; set; }
        public bool HideFromAddressList { get; set; }
        public bool RequireSenderAuthentication { get; set; }
    }
}
