/*
 * Carries an organization's Office 365 sign-in details and provisioning data between views and
 * controllers, with user name and password checked as required using localized messages.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Web.Models.Office365
{
    public class OrganizationCredentials  : TemplateModel
    {
        public int OrganizationId { get; set; }
        public string NewDomainName { get; set; }
        public System.Collections.Generic.List<Office365SubscriptionModel> CSPSubscriptionsModel { get; set; }
        public string FilePath { get; set; }
        public string ServiceAdmin { get; set; }
        [LocalizedRequired("enable-office365-provisioning", "JS1")]
        public string UserName { get; set; }
        /// <summary>
        /// This UI hint makes MVC render the property with the Password editor template rather than
        /// a plain text box.
        /// </summary>
        [UIHint("Password")]
        [LocalizedRequired("enable-office365-provisioning", "JS2")]
        public string Password { get; set; }
    }
}
