/*
 * Carries the user name from a password reset form; validation fails when it is missing.
 */
using BRARENEX.Web.Attributes.Validation;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Auth
{
    public class ForgotPasswordModel
    {
        [LocalizedRequired("add-user", "JS1")]
        public string UserName { get; set; }
    }
}
