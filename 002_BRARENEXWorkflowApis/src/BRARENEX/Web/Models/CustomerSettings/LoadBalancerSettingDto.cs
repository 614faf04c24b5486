/*
 * Holds a user's assigned load balancer and the default one, each by id and name, with inherited
 * status fields.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Web.Models.CustomerSettings
{
    public class LoadBalancerSettingDto : StatusDto
    {
        public int UserId { get; set; }
        public int UserLBSId { get; set; }
        public int DefaultLBSId { get; set; }
        public string UserLBSName { get; set; }
        public string DefaultLBSName { get; set; }
    }
}
