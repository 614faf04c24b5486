/*
 * Carries a password reset for one directory user: the password entered twice, and whether a
 * change is required at next logon.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdUserPasswordModel : TemplateModel
    {
        public string UserName { get; set; }

        [UIHint("Password")]
        [LocalizedRequired("ad-org-dashboard", "JS2")]
        public string Password { get; set; }

        /// <summary>
        /// EqualTo checks this against Password, and each required field has its own localized
        /// message key.
        /// </summary>
        [UIHint("Password")]
        [EqualTo("Password", "ad-org-dashboard", "JS3")]
        [LocalizedRequired("ad-org-dashboard", "JS4")]
        public string ConfirmPassword { get; set; }

        public bool RequirePasswordOnNextLogon { get; set; }
        public int OrganizationId { get; set; }
        public string UserDn { get; set; }
        public string OuPath { get; set; }
    }
}
