/*
 * Holds an organization's credentials. The id, user name and password are marked Required for
 * validation. The code, tenant name, email and a string-to-string map of AD properties are
 * optional.
 */
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.Organization
{    
    public class OrganizationCredentialsDto
    {
        [Required]
        public int OrganizationId { set; get; }
        [Required]
        public string UserName { set; get; }
        [Required]
        public string Password { get; set; }
        public string OrganizationCode { get; set; }
        public string TenantName { get; set; }
        public string Email { get; set; }
        public System.Collections.Generic.Dictionary<string, string> AdProperties { get; set; }
    }
}
