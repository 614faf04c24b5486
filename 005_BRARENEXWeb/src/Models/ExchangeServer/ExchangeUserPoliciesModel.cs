/*
 * Holds a user's id, name and server role id beside TemplateModel's members; only UserName carries
 * a validation attribute.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.ExchangeServer
{
    public class ExchangeUserPoliciesModel : TemplateModel
    {
        public int UserId { get; set; }

        [LocalizedRequired("validation-messages", "JS2")]
        public string UserName { get; set; }

        public int ServerRoleId { get; set; }
    }
}
