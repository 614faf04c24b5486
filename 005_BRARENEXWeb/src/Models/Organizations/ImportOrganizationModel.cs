/*
 * Holds the form values for importing one Exchange organization: the organization, mailbox
 * database, owner and server role ids, plus the names the user types in, with localized validation
 * keyed to import-organizations resources.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class ImportOrganizationModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public int MailboxDatabaseId { get; set; }
        public int OwnerId { get; set; }
        public int ServerRoleId { get; set; }
        public string RoleName { get; set; }

        [LocalizedRequired("import-organizations", "JS2")]
        public string SystemName { get; set; }

        /// <summary>
        /// Whether OwnerName is required is tied through RequiredIf to the ExchangeAddForMe
        /// property and the value "0".
        /// </summary>
        [RequiredIf("ExchangeAddForMe", "0", "import-organizations", "JS6")]
        public string OwnerName { get; set; }

        [LocalizedRequired("import-organizations", "JS3")]
        public string MailDomainName { get; set; }

        public bool ExchangeAddForMe { get; set; }
    }
}
