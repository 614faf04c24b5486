/*
 * Carries a mail contact's advanced settings for editing. The display name and outside address are
 * both required, with localized messages. It also holds the contact's address-list visibility and
 * its limits on recipients and receive size.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeEditMailContactAdvancedPropertiesModel : TemplateModel
    {
        /// <summary>
        /// Also stores MailContactId, so setting either id changes both.
        /// </summary>
        public int ExchangeMailContactId { get; set; }

        /// <summary>The contact's id under the name the contact pages read.</summary>
        public int MailContactId { get => ExchangeMailContactId; set => ExchangeMailContactId = value; }

        [LocalizedRequired("add-mailcontact", "JS6")]
        public string DisplayName { get; set; }

        [LocalizedRequired("add-mailcontact", "JS7")]
        public string ExternalEmailAddress { get; set; }

        public bool HiddenFromAddressLists { get; set; }

        /// <summary>
        /// An int cannot be null, so a limit that is never set reads as 0.
        /// </summary>
        public int MaximumRecipients { get; set; }
        public int MaxReceiveSize { get; set; }
        public string OrganizationMSOLId { get; set; }

        public ExchangeEditMailContactAdvancedPropertiesModel()
        {
        }
    }
}
