/*
 * Carries a mail contact's general properties for editing: its id, a country held as a number, and
 * the shared user profile shown through the GeneralProfile template.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Common.Helpers;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeEditMailContactGeneralPropertiesModel : TemplateModel 
    {
        public int ExchangeMailContactId { get; set; }

        /// <summary>The contact's id under the name the contact pages read.</summary>
        public int MailContactId { get => ExchangeMailContactId; set => ExchangeMailContactId = value; }

        [LocalizedRequired("add-mailcontact", "JS6")]
        public int Country { get; set; }
        /// <summary>
        /// UIHint makes the editor draw this property with the GeneralProfile template.
        /// </summary>
        [UIHint("GeneralProfile")]
        public ExgUserGeneralProfileModel GeneralProfile { get; set; }
        public string OrganizationMSOLId { get; set; }
    }
}
