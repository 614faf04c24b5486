using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Authentication
{
    /// <summary>The credentials POST auth-tokens takes.</summary>
    public class AuthenticationDto
    {
        [Required]
        public string UserName { get; set; }

        [Required]
        public string Password { get; set; }

        public string ApplicationId { get; set; }

        public string BrowserId { get; set; }

        /// <summary>Set by the API from the request, not taken from the body.</summary>
        public string ipAddress { get; set; }
    }
}
