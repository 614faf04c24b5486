/*
 * Plain data holder with no validation attributes, carrying a user's id and name, an organization
 * id and a policy name.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Office365
{
    public class UpdateSkypeUserPolicyModel 
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string PolicyName { get; set; }
        public int OrganizationId { get; set; } 
    }
}
