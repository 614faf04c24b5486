/*
 * Carries login form input; validation fails unless LoginName and Password are both present, with
 * messages taken from the add-user keys.
 */
using BRARENEX.Web.Attributes.Validation;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Auth
{
    public class AuthModel
    {
        [LocalizedRequired("add-user", "JS1")]
        public string LoginName { get; set; }

        [LocalizedRequired("add-user", "JS2")]
        [UIHint("Password")]
        public string Password { get; set; }
        public string Language { get; set; }
        public string ApplicationName { get; set; }
    }
}
