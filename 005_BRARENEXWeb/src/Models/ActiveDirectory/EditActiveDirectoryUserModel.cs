/*
 * Carries the edited user's id and name and its organization, plus a nested general-profile model
 * that MVC renders through the ActiveDirectoryGeneralProfile template named by UIHint.
 */
namespace BRARENEX.Web.Models.ActiveDirectory
{
    using Attributes.Validation;
    using Attributes.Validation.Enums;
    using Shared;
    using System.ComponentModel.DataAnnotations;
    using System.Web.Mvc;

    public class EditActiveDirectoryUserModel : TemplateModel
    {
        public int UserId { get; set; }
        
        public int OrganizationId { get; set; }

        public string UserName { get; set; }

        [UIHint("ActiveDirectoryGeneralProfile")]
        public ActiveDirectoryGeneralProfileModel GeneralProfile { get; set; }
    }
}
