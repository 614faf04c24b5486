/*
 * Holds one user's load balancer setting name together with a default name.
 */
using System.Web;
using System.Web.Mvc;

using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.CustomerSettings
{
    public class LoadBalancerSettingModel : TemplateModel
    {
        public int UserId { get; set; }
        public int UserLBSId { get; set; }

        /// <summary>
        /// Validation rejects a missing name, and its message is looked up by these two keys.
        /// </summary>
        [Web.Attributes.Validation.LocalizedRequired("customer-settings", "JS2")]
        public string UserLBSName { get; set; }

        public string DefaultLBSName { get; set; }
    }
}
