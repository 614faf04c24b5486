/*
 * Holds profile defaults for an owner within an organization and server role: a general profile
 * edited through the GeneralProfile template, a public folder mailbox name and a country number.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;
namespace BRARENEX.Web.Models.Skype
{
    public class ProfileDefaultModel : TemplateModel
    {
        [UIHint("GeneralProfile")]
        public ExgUserGeneralProfileModel GeneralProfile { get; set; }
        public string DefaultPublicFolderMailbox { get; set; }
        public int OwnerId { get; set; }

        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int Country { get; set; }

        public ProfileDefaultModel()
        {
        }
    }
}
